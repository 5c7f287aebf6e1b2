/*
 * Maps indicator definitions to and from the database. AddParameters copies an indicator's
 * properties into named command parameters for a write. FillEntity reads one record back by column
 * position into an Indicator. It then recomputes a hash over the key, type and unit and compares
 * it with the stored checksum. The result goes into IsValid rather than rejecting the record.
 * Loading from a DataRow is not supported.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VPModel;
using GaldaZa;


namespace Holders
{
    /// <summary>
    /// One shared instance; the private constructor forces every caller through Instance.
    /// </summary>
    internal sealed class IndicatorMapper : EntityDataAccess
    {
        #region Singleton

        private IndicatorMapper() { }
        private readonly static IndicatorMapper _Instance = new IndicatorMapper();
        public static IndicatorMapper Instance { get { return _Instance; } }

        #endregion

        #region Factory Members

        protected override void AddParameters(Entity entry, SqlParameterCollection comm)
        {
            var iObj = entry as Indicator;
            // Null or any non-Indicator entity is rejected before any parameter is set.
            if (null == iObj) throw new VPException(LocalizedStrings.VPADOInvalidEntity);

            // Parameters are found by name, so their order here is free, but the collection must
            // already contain every one of these names.
            comm[Params.UniqueKey].Value = iObj.UniqueKey;
            comm[Params.GroupKey].Value = iObj.GroupKey;
            comm[Params.Name].Value = iObj.Name;
            comm[Params.Symbol].Value = iObj.Symbol;
            comm[Params.Description].Value = iObj.Description;
            comm[Params.BAI].Value = iObj.BasicAdverseIndicator;
            comm[Params.DAI].Value = iObj.DerivedAdverseIndicator;
            comm[Params.Display].Value = iObj.Display;
            comm[Params.Multiplier].Value = iObj.Multiplier;
            comm[Params.Type].Value = iObj.IndicatorType;
            comm[Params.Unit].Value = iObj.Unit;
            comm[Params.GroupIndex].Value = iObj.GroupIndex;
            comm[Params.GroupType].Value = iObj.GroupType;
            comm[Params.Function].Value = iObj.Function;
            comm[Params.LineType].Value = iObj.LineType;
            comm[Params.Checksum].Value = iObj.Checksum;
        }

        protected internal override void FillEntity(Entity entry)
        {
            var iObj = entry as Indicator;
            if (null == iObj) throw new VPException(LocalizedStrings.VPADOInvalidEntity);

            // Columns are read strictly by position and i advances once per read, so reordering or
            // inserting a read shifts every later field. The key at column 0 goes through Init
            // rather than a setter.
            int i = 0;
            iObj.Init(GetGuid(i++));

            iObj.IndicatorType = (EIndicatorType)GetInt(i++);
            iObj.Name = GetString(i++);
            iObj.Symbol = GetString(i++);
            iObj.Description = GetString(i++);
            iObj.BasicAdverseIndicator = GetInt(i++);
            iObj.DerivedAdverseIndicator = GetInt(i++);
            iObj.Display = GetInt(i++);
            iObj.Multiplier = GetDouble(i++);
            iObj.GroupIndex = GetInt(i++);
            iObj.GroupType = (EIndicatorGroupType)GetInt(i++);
            iObj.GroupKey = GetGuid(i++);
            iObj.Unit = (EIndicatorUnit)GetInt(i++);
            iObj.Function = GetString(i++);
            iObj.LineType = (LineType)GetInt(i++);
            iObj.Checksum = GetULong(i++);
            var chkSum = iObj.Checksum;
            // The type is appended as its integer value, while the unit is appended by its enum
            // ToString form, so renaming a unit member changes the hashed text.
            var code = iObj.UniqueKey.ToString() + ((int)iObj.IndicatorType).ToString() + iObj.Unit.ToString();
            // A mismatch throws nothing: the entity is fully loaded but flagged invalid for
            // callers to check.
            iObj.IsValid = chkSum == Crypt.Hash(code);
        }

        protected override void FillEntityFromRow(DataRow row, Entity entry)
        {
            // Row-based loading always throws for indicators; only the record-based path is
            // supported.
            throw new NotSupportedException();
        }

        #endregion
    }
}
