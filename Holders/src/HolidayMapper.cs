/*
 * Maps Holiday objects to and from the database through one shared instance. AddParameters turns
 * an entity into six named SQL parameters, and FillEntity copies six columns of the current result
 * row back into an entity. Both reject any other type with the same localized exception. Building
 * from a DataRow is not supported and throws.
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
    internal sealed class HolidayMapper
        : EntityDataAccess //VPModel.Holiday
    {
        HolidayMapper()
        {
        }
        private static readonly HolidayMapper instance = new HolidayMapper();
        public static HolidayMapper Instance
        {
            get
            {
                return instance;
            }
        }

        protected override void AddParameters(Entity entity, SqlParameterCollection parms)
        {
            // as yields null for both a null entity and a different type, so one check covers both
            // cases.
            var convEntity = entity as Holiday;
            if (convEntity == null)
            {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            // Each line sets the parameter named by StringTable at a fixed offset to the entity's
            // value.
            parms[StringTable.ReadString(1921)].Value = convEntity.Id;
            parms[StringTable.ReadString(5836)].Value = convEntity.ExchangeId;
            parms[StringTable.ReadString(3533)].Value = convEntity.Name;
            parms[StringTable.ReadString(5859)].Value = convEntity.Celebrated;
            parms[StringTable.ReadString(2013)].Value = convEntity.Created;
            parms[StringTable.ReadString(2030)].Value = convEntity.Updated;
        }
        protected internal override void FillEntity(Entity entity)
        {
            var convEntity = entity as Holiday;
            if (!(entity is Holiday))
            {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            // Columns are read by position, two longs, one string, then three DateTime values, so
            // the query must return them in that order.
            var column = 0;
            convEntity.Id = GetLong(column++);
            convEntity.ExchangeId = GetLong(column++);
            convEntity.Name = GetString(column++);
            convEntity.Celebrated = GetDateTime(column++);
            convEntity.Created = GetDateTime(column++);
            convEntity.Updated = GetDateTime(column++);
        }
        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw new NotSupportedException();
        }
    }
}
