/*
 * Copies one DataRow column into an entity property chosen by a lambda, skipping database nulls.
 */
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
using Utility.Helpers;

namespace DataModel
{
    public static class EntityHelper
    {
        public static bool AssignFromRow<T, TProp>(this T entity, Expression<System.Func<T, TProp>> propExpression, DataRow row, string fieldName = null)
            where T : Entity
        {
            // The lambda must be a plain member access such as e => e.ID; the column name defaults
            // to that property's name.
            var pinfo = ((propExpression.Body as MemberExpression).Member as PropertyInfo);

            if (fieldName == null)
                fieldName = pinfo.Name;

            if (row.IsNull(fieldName))
                return false;

            // The unboxing cast needs the column's exact type, and the setter runs, so tracking
            // applies.
            pinfo.SetValue(entity, (TProp)row[fieldName], null);

            return true;
        }
    }
}
