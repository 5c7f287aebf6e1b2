/*
 * Maps CategoryType entities for a data-access base class. One shared instance copies an entity's
 * id, name and sort order into named query parameters, and fills those three fields from the
 * current result in column order. Any other entity type is rejected with an exception, and filling
 * from a DataRow is not supported.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VPModel;

namespace Holders
{
    internal sealed class CategoryTypeMapper : EntityDataAccess
    {
        /// <summary>
        /// Created once when the type is initialized; the private constructor prevents other
        /// instances.
        /// </summary>
        private static readonly CategoryTypeMapper instance = new CategoryTypeMapper();

        private CategoryTypeMapper()
        {
        }

        public static CategoryTypeMapper Instance
        {
            get { return instance; }
        }

        protected override void AddParameters(Entity entity, SqlParameterCollection parameters)
        {
            var categoryType = entity as CategoryType;
            if (categoryType == null)
            {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }

            parameters[StringTable.ReadString(1921)].Value = categoryType.Id;
            parameters[StringTable.ReadString(3533)].Value = categoryType.Name;
            parameters[StringTable.ReadString(3575)].Value = categoryType.Ordinal;
        }

        protected internal override void FillEntity(Entity entity)
        {
            var categoryType = entity as CategoryType;
            if (!(entity is CategoryType))
            {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }

            // Columns are read by position 0, 1 and 2 as id, name and sort order, so the query
            // must select them in that order.
            int index = 0;
            categoryType.Id = GetLong(index++);
            categoryType.Name = GetString(index++);
            categoryType.Ordinal = GetInt(index++);
        }

        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw new NotSupportedException();
        }
    }
}
