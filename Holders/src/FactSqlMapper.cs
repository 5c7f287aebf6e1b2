/*
 * Moves ten values of a Fact between the model and ADO.NET. AddParameters pairs each of ten names
 * read from StringTable with a value taken from the fact. FillEntity reads ten columns by position
 * from CurrentReader, and FillEntityFromRow reads ten named columns of a DataRow. All three cast
 * the Entity to Fact first and throw the same localized error when it is not one. The class
 * declares no instance fields and is reached only through its single shared Instance.
 */
using System.Data;
using VPModel;
using GaldaZa;

namespace Holders
{
    internal sealed class FactSqlMapper : EntityDataAccess
    {
        /// <summary>
        /// The private constructor makes the static field below the only way to obtain an instance.
        /// </summary>
        private FactSqlMapper() { }
        /// <summary>
        /// Static readonly initialization runs once, so Instance always returns this same object.
        /// </summary>
        private static readonly FactSqlMapper instance = new FactSqlMapper();
        public static FactSqlMapper Instance
        {
            get
            {
                return instance;
            }
        }
        protected override void AddParameters(Entity entity, System.Data.SqlClient.SqlParameterCollection parameters)
        {
            // The as cast yields null both for a null entity and for any other Entity type, so one
            // check rejects both.
            Fact fact = entity as Fact;

            if (fact == null)
                throw ValueHolder042.Call(LocalizedStrings.VPADOInvalidEntity);

            // Each line reads a name from StringTable, passes it with the collection to
            // ValueHolder058, and hands that result to Holder025 together with one value read from
            // the fact.
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(1921)), Sentinel29.Invoke(fact));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(6079)), Marker67.Invoke(fact));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(6094)), Marker82.Invoke(fact));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(6121)), SingletonHolder143.Invoke(fact));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(6150)), InstanceHolder0342.Invoke(fact));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(6179)), Holder011.Invoke(fact));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(6198)), SingletonHolder123.Invoke(fact));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(6219)), SingletonHolder004.Invoke(fact));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(6232)), InstanceHolder0752.Invoke(fact));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(6018)), Marker11.Invoke(fact));
        }

        protected override internal void FillEntity(Entity entity)
        {
            Fact fact = entity as Fact;
            // The is test is false for null, so a null entity throws here as well.
            if (!(entity is Fact))
                throw ValueHolder042.Call(LocalizedStrings.VPADOInvalidEntity);

            // Columns are read by position. index starts at 0 and each index++ advances it, so the
            // value cast to ENormalization comes from column 3. The setters must therefore stay in
            // the reader's column order.
            int index = 0;
            InstanceHolder0162.Invoke(fact, VioletSlot.Invoke(CurrentReader, index++));
            InstanceHolder0732.Invoke(fact, GetLong(index++));
            GoldenStore.Invoke(fact, GetLong(index++));
            // An int cast to an enum is not range-checked, so an undefined number still becomes an
            // ENormalization, and likewise an EScope below.
            SingletonHolder007.Invoke(fact, (ENormalization)GetInt(index++));
            VioletCache.Invoke(fact, GetInt(index++));
            ValueHolder020.Invoke(fact, GetBool(index++));
            Holder131.Invoke(fact, GetBool(index++));
            Sentinel36.Invoke(fact, (EScope)GetInt(index++));
            Holder029.Invoke(fact, GetBool(index++));
            SilverStore.Invoke(fact, GetInt(index++));
        }

        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            Fact fact = entity as Fact;

            if (!(entity is Fact))
            {
                throw ValueHolder042.Call(LocalizedStrings.VPADOInvalidEntity);
            }

            // The three long values are converted as they are read. The other seven stay as text
            // until they are assigned below.
            long id = InstanceHolder0052.Call(InstanceHolder080.Invoke(InstanceHolder086.Invoke(row, StringTable.ReadString(2068))));
            long firstReference = InstanceHolder0052.Call(InstanceHolder080.Invoke(InstanceHolder086.Invoke(row, StringTable.ReadString(6255))));
            long secondReference = InstanceHolder0052.Call(InstanceHolder080.Invoke(InstanceHolder086.Invoke(row, StringTable.ReadString(6268))));
            string normalizationText = InstanceHolder080.Invoke(InstanceHolder086.Invoke(row, StringTable.ReadString(6293)));
            string firstNumberText = InstanceHolder080.Invoke(InstanceHolder086.Invoke(row, StringTable.ReadString(6320)));
            string firstFlagText = InstanceHolder080.Invoke(InstanceHolder086.Invoke(row, StringTable.ReadString(6347)));
            string secondFlagText = InstanceHolder080.Invoke(InstanceHolder086.Invoke(row, StringTable.ReadString(6364)));
            string scopeText = InstanceHolder080.Invoke(InstanceHolder086.Invoke(row, StringTable.ReadString(6383)));
            string thirdFlagText = InstanceHolder080.Invoke(InstanceHolder086.Invoke(row, StringTable.ReadString(6394)));
            string secondNumberText = InstanceHolder080.Invoke(InstanceHolder086.Invoke(row, StringTable.ReadString(6046)));

            // The setters run in the same order as in FillEntity.
            InstanceHolder0162.Invoke(fact, id);
            InstanceHolder0732.Invoke(fact, firstReference);
            GoldenStore.Invoke(fact, secondReference);
            // The text values pass through GreenArchive or Holder061 where FillEntity uses GetInt
            // or GetBool, and the enum casts here are unchecked there too.
            SingletonHolder007.Invoke(fact, (ENormalization)GreenArchive.Call(normalizationText));
            VioletCache.Invoke(fact, GreenArchive.Call(firstNumberText));
            ValueHolder020.Invoke(fact, Holder061.Call(firstFlagText));
            Holder131.Invoke(fact, Holder061.Call(secondFlagText));
            Sentinel36.Invoke(fact, (EScope)GreenArchive.Call(scopeText));
            Holder029.Invoke(fact, Holder061.Call(thirdFlagText));
            SilverStore.Invoke(fact, GreenArchive.Call(secondNumberText));
        }
    }
}
