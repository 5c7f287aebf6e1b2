/*
 * Reads Market rows into MarketVP8 entities. FillEntity walks the current result row by ordinal,
 * stores each value through a MarketVP8Factory setter and then marks the entity loaded. Both the
 * parameter path and the DataRow path always throw, so this mapper can only read.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Linq.Mapping;
using VPModel;

namespace Holders
{
    /// <summary>
    /// The LINQ to SQL Table attribute names Market as the table mapped to this class.
    /// </summary>
    [Table(Name = "Market")]
    sealed class MarketVP8Mapper : EntityDataAccess
    {
        private MarketVP8Mapper()
        {
        }

        private static readonly MarketVP8Mapper instance = new MarketVP8Mapper();

        /// <summary>
        /// This hides the base Instance with new, so only a reference typed as MarketVP8Mapper
        /// reaches this singleton.
        /// </summary>
        public static new MarketVP8Mapper Instance
        {
            get { return instance; }
        }

        protected override void AddParameters(Entity entity, SqlParameterCollection param)
        {
            // Writing a MarketVP8 through command parameters is not supported; every call throws
            // ADOException.
            throw new ADOException();
        }

        protected internal override void FillEntity(Entity entity)
        {
            MarketVP8 obj = entity as MarketVP8;
            if (obj == null)
                throw new System.ArgumentException(LocalizedStrings.VPADOInvalidEntity);
            // The reads must follow the SELECT column order: MarketID is column 0, DisplayFactor
            // column 4 and LOCtoCashAndInKind column 24, with 25 columns in total.
            int i = 0;
            MarketVP8Factory.Set_MarketID(obj, GetGuid(i++));
            MarketVP8Factory.Set_Name(obj, GetGuid(i++));
            MarketVP8Factory.Set_ParentMarketId(obj, GetString(i++));
            MarketVP8Factory.Set_Descr(obj, GetString(i++));
            // The result of GetInt is cast straight to DisplayFactor, and a C# enum cast does no
            // range check, so a number outside the defined members is stored unchanged.
            MarketVP8Factory.Set_DisplayFactor(obj, (DisplayFactor)GetInt(i++));
            MarketVP8Factory.Set_UseCustomUnitConfiguration(obj, GetString(i++));
            MarketVP8Factory.Set_DefaultContractUnit(obj, GetGuid(i++));
            MarketVP8Factory.Set_MarketGroupID(obj, GetString(i++));
            MarketVP8Factory.Set_MarketSubGroupID(obj, GetString(i++));
            MarketVP8Factory.Set_I210_PortfolioCoverageID(obj, GetDouble(i++));
            MarketVP8Factory.Set_IsContractsEnumerated(obj, GetDouble(i++));
            MarketVP8Factory.Set_AreUnitsParity(obj, GetDouble(i++));
            MarketVP8Factory.Set_DefaultUnitSize(obj, GetString(i++));
            MarketVP8Factory.Set_EquityAccountNumber(obj, GetString(i++));
            MarketVP8Factory.Set_MultiFamilyAccountNumber(obj, GetString(i++));
            MarketVP8Factory.Set_AccountingType(obj, GetDouble(i++));
            MarketVP8Factory.Set_AppAcctId(obj, GetDouble(i++));
            MarketVP8Factory.Set_AppOraAcctId(obj, GetDouble(i++));
            MarketVP8Factory.Set_IsActive(obj, GetDouble(i++));
            MarketVP8Factory.Set_State(obj, GetBool(i++));
            MarketVP8Factory.Set_LOCtoBlendOneDimensionAccrual(obj, GetBool(i++));
            MarketVP8Factory.Set_LOCIDtoBlendOneDimensionAccrual(obj, GetBool(i++));
            MarketVP8Factory.Set_LOCtoMultiDimensionAccrual(obj, (ContractUnit)GetInt(i++));
            MarketVP8Factory.Set_LOCIDtoMultiDimensionAccrual(obj, GetDouble(i++));
            MarketVP8Factory.Set_LOCtoCashAndInKind(obj, GetString(i++));
            obj.IsDirty = false;
        }

        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw new ADOException();
        }
    }
}
