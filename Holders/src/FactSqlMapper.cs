/*
 * Moves ten values of a Fact between the model and ADO.NET. AddParameters pairs each of ten names
 * read from StringTable with a value taken from the fact. FillEntity reads ten columns by position
 * from CurrentReader, and FillEntityFromRow reads ten named columns of a DataRow. All three cast
 * the Entity to Fact first and throw the same localized error when it is not one. The class
 * declares no instance fields and is reached only through its single shared Instance.
 */
using System;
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
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);

            // Each line reads a name from StringTable and sets that parameter of the collection to
            // one value read from the fact.
            parameters[StringTable.ReadString(1921)].Value = fact.Id;
            parameters[StringTable.ReadString(6079)].Value = fact.FannId;
            parameters[StringTable.ReadString(6094)].Value = fact.ExpressionId;
            parameters[StringTable.ReadString(6121)].Value = fact.Normalization;
            parameters[StringTable.ReadString(6150)].Value = fact.OutlierStdDev;
            parameters[StringTable.ReadString(6179)].Value = fact.IsOutput;
            parameters[StringTable.ReadString(6198)].Value = fact.IsChecked;
            parameters[StringTable.ReadString(6219)].Value = fact.Scope;
            parameters[StringTable.ReadString(6232)].Value = fact.IsPCAInput;
            parameters[StringTable.ReadString(6018)].Value = fact.Picks;
        }

        protected override internal void FillEntity(Entity entity)
        {
            Fact fact = entity as Fact;
            // The is test is false for null, so a null entity throws here as well.
            if (!(entity is Fact))
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);

            // Columns are read by position. index starts at 0 and each index++ advances it, so the
            // value cast to ENormalization comes from column 3. The setters must therefore stay in
            // the reader's column order.
            int index = 0;
            fact.Id = Convert.ToInt64(CurrentReader.GetValue(index++));
            fact.FannId = GetLong(index++);
            fact.ExpressionId = GetLong(index++);
            // An int cast to an enum is not range-checked, so an undefined number still becomes an
            // ENormalization, and likewise an EScope below.
            fact.Normalization = (ENormalization)GetInt(index++);
            fact.OutlierStdDev = GetInt(index++);
            fact.IsOutput = GetBool(index++);
            fact.IsChecked = GetBool(index++);
            fact.Scope = (EScope)GetInt(index++);
            fact.IsPCAInput = GetBool(index++);
            fact.Picks = GetInt(index++);
        }

        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            Fact fact = entity as Fact;

            if (!(entity is Fact))
            {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }

            // The three long values are converted as they are read. The other seven stay as text
            // until they are assigned below.
            long id = long.Parse(Convert.ToString(row[StringTable.ReadString(2068)]));
            long firstReference = long.Parse(Convert.ToString(row[StringTable.ReadString(6255)]));
            long secondReference = long.Parse(Convert.ToString(row[StringTable.ReadString(6268)]));
            string normalizationText = Convert.ToString(row[StringTable.ReadString(6293)]);
            string firstNumberText = Convert.ToString(row[StringTable.ReadString(6320)]);
            string firstFlagText = Convert.ToString(row[StringTable.ReadString(6347)]);
            string secondFlagText = Convert.ToString(row[StringTable.ReadString(6364)]);
            string scopeText = Convert.ToString(row[StringTable.ReadString(6383)]);
            string thirdFlagText = Convert.ToString(row[StringTable.ReadString(6394)]);
            string secondNumberText = Convert.ToString(row[StringTable.ReadString(6046)]);

            // The setters run in the same order as in FillEntity.
            fact.Id = id;
            fact.FannId = firstReference;
            fact.ExpressionId = secondReference;
            // The text values pass through int.Parse or bool.Parse where FillEntity uses GetInt
            // or GetBool, and the enum casts here are unchecked there too.
            fact.Normalization = (ENormalization)int.Parse(normalizationText);
            fact.OutlierStdDev = int.Parse(firstNumberText);
            fact.IsOutput = bool.Parse(firstFlagText);
            fact.IsChecked = bool.Parse(secondFlagText);
            fact.Scope = (EScope)int.Parse(scopeText);
            fact.IsPCAInput = bool.Parse(thirdFlagText);
            fact.Picks = int.Parse(secondNumberText);
        }
    }
}
