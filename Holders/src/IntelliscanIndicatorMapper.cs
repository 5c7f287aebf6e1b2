/*
 * Maps IntelliscanIndicator objects to and from the database through one shared instance.
 * AddParameters builds ten named parameters. FillEntity reads eleven columns by position, then
 * recomputes a hash from three of the entity's values and compares it with the stored one. It
 * passes the result to InstanceHolder007. The DataRow path throws.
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
    internal sealed class IntelliscanIndicatorMapper
        : EntityDataAccess //VPModel.IntelliscanIndicator
    {
        IntelliscanIndicatorMapper()
        {
        }
        private static readonly IntelliscanIndicatorMapper instance = new IntelliscanIndicatorMapper();
        public static IntelliscanIndicatorMapper Instance
        {
            get
            {
                return instance;
            }
        }

        protected override void AddParameters(Entity entity, SqlParameterCollection parms)
        {
            var convEntity = entity as IntelliscanIndicator;
            if (convEntity == null)
            {
                throw ValueHolder042.Call(LocalizedStrings.VPADOInvalidEntity);
            }
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(1921)), ValueHolder082.Invoke(convEntity));
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(3533)), SilverVault.Invoke(convEntity));
		    // The value from InstanceHolder017 is sent as an int. This matches the int that
		    // FillEntity reads back and casts to EIndicatorGroupType.
		    Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(5884)), (int)InstanceHolder017.Invoke(convEntity));
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(5905)), Sentinel43.Invoke(convEntity));
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(3575)), InstanceHolder072.Invoke(convEntity));
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(5924)), Holder079.Invoke(convEntity));
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(5943)), Sentinel08.Invoke(convEntity));
           	Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(5954)), GreenLedger.Invoke(convEntity));
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(5975)), ValueHolder068.Invoke(convEntity));
            // The stored hash goes out as the last parameter. FillEntity reads it back from column
            // 10 with GetULong.
            Holder025.Invoke(ValueHolder058.Invoke(parms, StringTable.ReadString(3592)), Holder035.Invoke(convEntity));
        }
        protected internal override void FillEntity(Entity entity)
        {
            var convEntity = entity as IntelliscanIndicator;
            if (convEntity == null)
            {
                throw ValueHolder042.Call(LocalizedStrings.VPADOInvalidEntity);
            }
            var column = 0;
            InstanceHolder1012.Invoke(convEntity, GetGuid(column++));
            InstanceHolder0802.Invoke(convEntity, GetString(column++));
            GreenSlot.Invoke(convEntity, (EIndicatorGroupType)GetInt(column++));
            Sentinel01.Invoke(convEntity, GetInt(column++));
            CopperBucket.Invoke(convEntity, GetInt(column++));
            Holder105.Invoke(convEntity, GetString(column++));
            InstanceHolder0852.Invoke(convEntity, GetString(column++));
            RedArchive.Invoke(convEntity, GetString(column++));
            InstanceHolder069.Invoke(convEntity, GetBool(column++));
            Marker37.Invoke(convEntity, GetString(column++));
            ValueHolder044.Invoke(convEntity, GetULong(column++));

            {
                // This block runs last, so it reads the entity only after all eleven columns are
                // copied in. It passes the key's string form, the result of Holder047.Call on
                // number, and InstanceHolder017's string form to InstanceHolder0892.Call. It
                // hashes that with GaldaZa.Crypt.Hash and gives InstanceHolder007 true only when
                // the hash equals storedHash.
                var target = convEntity;        //VPModel.IntelliscanIndicator
                var storedHash = Holder035.Invoke(convEntity);    //System.UInt64
                var key = ValueHolder082.Invoke(convEntity).ToString();  //System.String
                // number is a local Int32 copy, so anything Holder047.Call does through ref
                // changes only this local, not the entity.
                var number = InstanceHolder072.Invoke(convEntity);           //System.Int32
                InstanceHolder007.Invoke(target, storedHash == GaldaZa.Crypt.Hash(InstanceHolder0892.Call(key, Holder047.Call(ref number), InstanceHolder017.Invoke(convEntity).ToString())));
            }
        }
        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw ValueHolder002.Call();
        }
    }
}
