/*
 * Maps Exchange objects through one shared instance. AddParameters sends three named values,
 * FillEntity copies a long and two strings from the current row, and the DataRow path throws.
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
    internal sealed class ExchangeMapper
        : EntityDataAccess //VPModel.Exchange
    {
        ExchangeMapper()
        {
        }
        private static readonly ExchangeMapper instance = new ExchangeMapper();
        public static ExchangeMapper Instance
        {
            get
            {
                return instance;
            }
        }

        protected override void AddParameters(Entity entity, SqlParameterCollection parms)
        {
            var convEntity = entity as Exchange;
            if (convEntity == null)
            {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            // Parameter names come from StringTable offsets. Offsets 1921 and 3533 are also used
            // by the other mappers, so those parameters share their names.
            parms[StringTable.ReadString(1921)].Value = convEntity.Id;
            parms[StringTable.ReadString(3533)].Value = convEntity.Name;
            parms[StringTable.ReadString(5992)].Value = convEntity.FullName;
        }
        protected internal override void FillEntity(Entity entity)
        {
            var convEntity = entity as Exchange;
            // Unlike the as result, the is test also rejects null, so a null entity throws here
            // before any setter runs.
            if (!(entity is Exchange))
            {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            // Reading is by position from 0: the long, then the two strings, in the order the
            // query must return them.
            var column = 0;		
            convEntity.Id = GetLong(column++);
            convEntity.Name = GetString(column++);
            convEntity.FullName = GetString(column++);
        }
        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw new NotSupportedException();
        }
    }
}
