/*
 * Maps Market entities to and from SQL. AddParameters reads each field through a MarketFactory
 * getter and puts it into an already declared named parameter. FillEntity reads the current result
 * row by column ordinal, using the base class's typed getters, and stores each value through
 * MarketFactory setters. Callers reach the mapper only through the one shared instance that
 * Instance returns. The DataRow path is not supported.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VPModel;

namespace Holders
{
    sealed class MarketMapper : EntityDataAccess
    {
        /// <summary>
        /// The private constructor and the static readonly instance below keep exactly one
        /// MarketMapper, and other code can't create another.
        /// </summary>
        private MarketMapper()
        {
        }

        private static readonly MarketMapper instance = new MarketMapper();

        /// <summary>
        /// This is declared with new, so it hides the base class's Instance; a reference typed as
        /// EntityDataAccess reaches the base member, not this singleton.
        /// </summary>
        public static new MarketMapper Instance
        {
            get { return instance; }
        }

        protected override void AddParameters(Entity entity, SqlParameterCollection param)
        {
            // The as cast gives null for anything that isn't a Market, and the check turns that
            // into an ArgumentException before any getter runs or any parameter is written.
            Market obj = entity as Market;
            if (obj == null)
                throw new System.ArgumentException(LocalizedStrings.VPADOInvalidEntity);
            // The indexer finds parameters by name and throws IndexOutOfRangeException when the
            // command lacks one, so every name used here must be declared on the command before
            // this runs.
            param["@MarketId"].Value = MarketFactory.Get_MarketId(obj);
            param["@Name"].Value = MarketFactory.Get_Name(obj);
            param["@IsContractsEnumerated"].Value = MarketFactory.Get_IsContractsEnumerated(obj);
            param["@AppOraAcctId"].Value = MarketFactory.Get_AppOraAcctId(obj);
            // The enum is cast to int so the parameter carries its underlying number; FillEntity
            // reverses this by casting the result of GetInt.
            param["@IsEnableLoD"].Value = (int)MarketFactory.Get_IsEnableLoD(obj);
            param["@MarketLevel"].Value = MarketFactory.Get_MarketLevel(obj);
            param["@MarketGroupID"].Value = MarketFactory.Get_MarketGroupID(obj);
            param["@MarketSubGroupID"].Value = MarketFactory.Get_MarketSubGroupID(obj);
            param["@State"].Value = MarketFactory.Get_State(obj);
            param["@I210_PortfolioCoverageID"].Value = MarketFactory.Get_I210_PortfolioCoverageID(obj);
            param["@AppAcctId"].Value = MarketFactory.Get_AppAcctId(obj);
            param["@EquityAccountNumber"].Value = MarketFactory.Get_EquityAccountNumber(obj);
            param["@MultiFamilyAccountNumber"].Value = MarketFactory.Get_MultiFamilyAccountNumber(obj);
            param["@AccountingType"].Value = MarketFactory.Get_AccountingType(obj);
            param["@IsActive"].Value = MarketFactory.Get_IsActive(obj);
            param["@LOCtoBlendOneDimensionAccrual"].Value = MarketFactory.Get_LOCtoBlendOneDimensionAccrual(obj);
            param["@LOCIDtoBlendOneDimensionAccrual"].Value = MarketFactory.Get_LOCIDtoBlendOneDimensionAccrual(obj);
            param["@LOCtoMultiDimensionAccrual"].Value = MarketFactory.Get_LOCtoMultiDimensionAccrual(obj);
            param["@LOCIDtoMultiDimensionAccrual"].Value = MarketFactory.Get_LOCIDtoMultiDimensionAccrual(obj);
            param["@LOCtoCashAndInKind"].Value = MarketFactory.Get_LOCtoCashAndInKind(obj);
            param["@LOCIDtoCashAndInKind"].Value = MarketFactory.Get_LOCIDtoCashAndInKind(obj);
            param["@IsLinkedMultiFamilyMarket"].Value = MarketFactory.Get_IsLinkedMultiFamilyMarket(obj);
            param["@IsEscrowBased"].Value = (int)MarketFactory.Get_IsEscrowBased(obj);
            param["@ParentMarketId"].Value = MarketFactory.Get_ParentMarketId(obj);
            param["@UseCustomUnitConfiguration"].Value = MarketFactory.Get_UseCustomUnitConfiguration(obj);
            param["@Descr"].Value = MarketFactory.Get_Descr(obj);
        }

        protected internal override void FillEntity(Entity entity)
        {
            Market obj = entity as Market;
            if (obj == null)
                throw new System.ArgumentException(LocalizedStrings.VPADOInvalidEntity);
            // Columns are read strictly by ordinal, so these calls must follow the SELECT column
            // order: MarketId is column 0, IsEnableLoD column 4 and IsEscrowBased column 22, with
            // 25 columns in all. Inserting or moving one column shifts every later read.
            int i = 0;
            MarketFactory.Set_MarketId(obj, GetLong(i++));
            MarketFactory.Set_Name(obj, GetLong(i++));
            MarketFactory.Set_IsContractsEnumerated(obj, GetString(i++));
            MarketFactory.Set_AppOraAcctId(obj, GetString(i++));
            MarketFactory.Set_IsEnableLoD(obj, (DisplayFactor)GetInt(i++));
            MarketFactory.Set_MarketLevel(obj, GetString(i++));
            MarketFactory.Set_MarketGroupID(obj, GetLong(i++));
            MarketFactory.Set_MarketSubGroupID(obj, GetString(i++));
            MarketFactory.Set_State(obj, GetString(i++));
            MarketFactory.Set_I210_PortfolioCoverageID(obj, GetDouble(i++));
            MarketFactory.Set_AppAcctId(obj, GetDouble(i++));
            MarketFactory.Set_EquityAccountNumber(obj, GetDouble(i++));
            MarketFactory.Set_MultiFamilyAccountNumber(obj, GetString(i++));
            MarketFactory.Set_AccountingType(obj, GetString(i++));
            MarketFactory.Set_IsActive(obj, GetString(i++));
            MarketFactory.Set_LOCtoBlendOneDimensionAccrual(obj, GetDouble(i++));
            MarketFactory.Set_LOCIDtoBlendOneDimensionAccrual(obj, GetDouble(i++));
            MarketFactory.Set_LOCtoMultiDimensionAccrual(obj, GetDouble(i++));
            MarketFactory.Set_LOCIDtoMultiDimensionAccrual(obj, GetDouble(i++));
            MarketFactory.Set_LOCtoCashAndInKind(obj, GetBool(i++));
            MarketFactory.Set_LOCIDtoCashAndInKind(obj, GetBool(i++));
            MarketFactory.Set_IsLinkedMultiFamilyMarket(obj, GetBool(i++));
            MarketFactory.Set_IsEscrowBased(obj, (ContractUnit)GetInt(i++));
            MarketFactory.Set_ParentMarketId(obj, GetDouble(i++));
            MarketFactory.Set_UseCustomUnitConfiguration(obj, GetString(i++));
            // This runs only after all 25 reads succeed; if any getter throws, the entity is left
            // partly filled and is not marked loaded.
            obj.IsDirty = false;
        }

        /// <summary>
        /// Filling from a DataRow is not supported for this entity: every call throws ADOException.
        /// </summary>
        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw new ADOException();
        }
    }
}
