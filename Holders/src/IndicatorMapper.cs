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
            comm[Params.UniqueKey].Value = iObj.Id;
            comm[Params.GroupKey].Value = iObj.ParentIndicatorId;
            comm[Params.Name].Value = iObj.Name;
            comm[Params.Symbol].Value = iObj.Abbreviation;
            comm[Params.Description].Value = iObj.Formula;
            comm[Params.BAI].Value = iObj.Color;
            comm[Params.DAI].Value = iObj.LineWidth;
            comm[Params.Display].Value = iObj.ColumnWidth;
            comm[Params.Multiplier].Value = iObj.Threshold;
            comm[Params.Type].Value = iObj.IndicatorType;
            comm[Params.Unit].Value = iObj.IndicatorUnit;
            comm[Params.GroupIndex].Value = iObj.Ordinal;
            comm[Params.GroupType].Value = iObj.GroupType;
            comm[Params.Function].Value = iObj.Heading;
            comm[Params.LineType].Value = iObj.LineType;
            comm[Params.Checksum].Value = iObj.Hash;
        }

        protected internal override void FillEntity(Entity entry)
        {
            var iObj = entry as Indicator;
            if (null == iObj) throw new VPException(LocalizedStrings.VPADOInvalidEntity);

            // Columns are read strictly by position and i advances once per read, so reordering or
            // inserting a read shifts every later field. The key at column 0 goes through Init
            // rather than a setter.
            int i = 0;
            iObj.Id = GetGuid(i++);

            iObj.IndicatorType = (EIndicatorType)GetInt(i++);
            iObj.Name = GetString(i++);
            iObj.Abbreviation = GetString(i++);
            iObj.Formula = GetString(i++);
            iObj.Color = GetInt(i++);
            iObj.LineWidth = GetInt(i++);
            iObj.ColumnWidth = GetInt(i++);
            iObj.Threshold = GetDouble(i++);
            iObj.Ordinal = GetInt(i++);
            iObj.GroupType = (EIndicatorGroupType)GetInt(i++);
            iObj.ParentIndicatorId = GetGuid(i++);
            iObj.IndicatorUnit = (EIndicatorUnit)GetInt(i++);
            iObj.Heading = GetString(i++);
            iObj.LineType = (LineType)GetInt(i++);
            iObj.Hash = GetULong(i++);
            var chkSum = iObj.Hash;
            // The type is appended as its integer value, while the unit is appended by its enum
            // ToString form, so renaming a unit member changes the hashed text.
            var code = iObj.Id.ToString() + ((int)iObj.IndicatorType).ToString() + iObj.IndicatorUnit.ToString();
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
