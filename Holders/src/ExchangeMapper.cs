/*
 * Maps Exchange objects through one shared instance. AddParameters sends three named values,
 * FillEntity copies a long and two strings from the current row, and the DataRow path throws.
 */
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
                throw ValueHolder042.Call(LocalizedStrings.VPADOInvalidEntity);
            }
            // Parameter names come from StringTable offsets. Offsets 1921 and 3533 are also used
            // by the other mappers, so those parameters share their names.
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(1921)), Sentinel29.Invoke(convEntity));
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(3533)), ValueHolder080.Invoke(convEntity));
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(5992)), InstanceHolder068.Invoke(convEntity));
        }
        protected internal override void FillEntity(Entity entity)
        {
            var convEntity = entity as Exchange;
            // Unlike the as result, the is test also rejects null, so a null entity throws here
            // before any setter runs.
            if (!(entity is Exchange))
            {
                throw ValueHolder042.Call(LocalizedStrings.VPADOInvalidEntity);
            }
            // Reading is by position from 0: the long, then the two strings, in the order the
            // query must return them.
            var column = 0;		
            InstanceHolder0162.Invoke(convEntity, GetLong(column++));
            Marker52.Invoke(convEntity, GetString(column++));
            SingletonHolder041.Invoke(convEntity, GetString(column++));
        }
        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw ValueHolder002.Call();
        }
    }
}
