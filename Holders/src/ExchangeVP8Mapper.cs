/*
 * Reads Exchange rows into ExchangeVP8 objects through one shared instance. It only fills
 * entities; its parameter and DataRow paths throw instead.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using VPModel;
using GaldaZa;

namespace Holders
{
    [Table (Name="Exchange")]
    internal sealed class ExchangeVP8Mapper
        : EntityDataAccess //VPModel.ExchangeVP8
    {
        /// <summary>
        /// The private constructor and the static field keep a single instance behind Instance.
        /// </summary>
        ExchangeVP8Mapper()
        {
        }
        private static readonly ExchangeVP8Mapper instance = new ExchangeVP8Mapper();
        public static ExchangeVP8Mapper Instance
        {
            get
            {
                return instance;
            }
        }

        protected override void AddParameters(Entity entity, SqlParameterCollection parms)
        {
            throw new NotSupportedException();
        }
        protected internal override void FillEntity(Entity entity)
        {
            var convEntity = entity as ExchangeVP8;
            // The is test also fails for null, so a null or wrong entity raises an
            // InvalidOperationException with LocalizedStrings.VPADOInvalidEntity.
            if (!(entity is ExchangeVP8))
            {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            // column counts up from 0, so the query must return the Guid and then the two strings
            // as its first three columns, in this order.
            var column = 0;
            convEntity.Id = GetGuid(column++);
            convEntity.Name = GetString(column++);
            convEntity.Url = GetString(column++);
        }
        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw new NotSupportedException();
        }
    }
}
