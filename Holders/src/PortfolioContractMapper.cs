/*
 * Maps PortfolioContract entities to SQL parameters and back. AddParameters writes MarketId,
 * ProjectAttributeId and Descr into named parameters. FillEntity reads the first three columns of
 * the current row in that same order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VPModel;

namespace Holders
{
    sealed class PortfolioContractMapper : EntityDataAccess
    {
        private PortfolioContractMapper()
        {
        }

        private static readonly PortfolioContractMapper instance = new PortfolioContractMapper();

        public static new PortfolioContractMapper Instance
        {
            get { return instance; }
        }

        protected override void AddParameters(Entity entity, SqlParameterCollection param)
        {
            // Any entity that isn't a PortfolioContract is rejected before a parameter is touched,
            // so the collection is never left half written.
            PortfolioContract obj = entity as PortfolioContract;
            if (obj == null)
                throw new System.ArgumentException(LocalizedStrings.VPADOInvalidEntity);
            param["@MarketId"].Value = PortfolioContractFactory.Get_MarketId(obj);
            param["@ProjectAttributeId"].Value = PortfolioContractFactory.Get_ProjectAttributeId(obj);
            param["@Descr"].Value = PortfolioContractFactory.Get_Descr(obj);
        }

        protected internal override void FillEntity(Entity entity)
        {
            PortfolioContract obj = entity as PortfolioContract;
            if (obj == null)
                throw new System.ArgumentException(LocalizedStrings.VPADOInvalidEntity);
            int i = 0;
            // Column 0 is read straight from CurrentReader's GetGuid, while columns 1 and 2 go
            // through the base class getters; the three setter calls must stay in column order.
            PortfolioContractFactory.Set_MarketId(obj, CurrentReader.GetGuid(i++));
            PortfolioContractFactory.Set_ProjectAttributeId(obj, GetGuid(i++));
            PortfolioContractFactory.Set_Descr(obj, GetLong(i++));
        }

        /// <summary>
        /// This entity can't be filled from a DataRow; every call throws ADOException.
        /// </summary>
        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw new ADOException();
        }
    }
}
