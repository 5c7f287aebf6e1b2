using System;
using VPModel;

namespace Holders
{
	/// <summary>
	/// One-call setters of MarketVP8 for its mapper. The mapper's column names stand for the model's
	/// members of the same types in the same order (MarketID for Id, Name for CategoryId,
	/// ParentMarketId for Name ... LOCtoMultiDimensionAccrual for ContractUnit,
	/// LOCIDtoMultiDimensionAccrual for QuotationFactor, LOCtoCashAndInKind for Hash).
	/// </summary>
	internal static class MarketVP8Factory
	{
		internal static void Set_MarketID(MarketVP8 obj, Guid value)
		{
			obj.Id = value;
		}

		internal static void Set_Name(MarketVP8 obj, Guid value)
		{
			obj.CategoryId = value;
		}

		internal static void Set_ParentMarketId(MarketVP8 obj, string value)
		{
			obj.Name = value;
		}

		internal static void Set_Descr(MarketVP8 obj, string value)
		{
			obj.Description = value;
		}

		internal static void Set_DisplayFactor(MarketVP8 obj, DisplayFactor value)
		{
			obj.Dcf = value;
		}

		internal static void Set_UseCustomUnitConfiguration(MarketVP8 obj, string value)
		{
			obj.Symbol = value;
		}

		internal static void Set_DefaultContractUnit(MarketVP8 obj, Guid value)
		{
			obj.ExchangeId = value;
		}

		internal static void Set_MarketGroupID(MarketVP8 obj, string value)
		{
			obj.ExchangeSymbol = value;
		}

		internal static void Set_MarketSubGroupID(MarketVP8 obj, string value)
		{
			obj.ContractMonths = value;
		}

		internal static void Set_I210_PortfolioCoverageID(MarketVP8 obj, double value)
		{
			obj.ContractSize = value;
		}

		internal static void Set_IsContractsEnumerated(MarketVP8 obj, double value)
		{
			obj.PointValue = value;
		}

		internal static void Set_AreUnitsParity(MarketVP8 obj, double value)
		{
			obj.TickValue = value;
		}

		internal static void Set_DefaultUnitSize(MarketVP8 obj, string value)
		{
			obj.ContractCurrency = value;
		}

		internal static void Set_EquityAccountNumber(MarketVP8 obj, string value)
		{
			obj.TradingHours = value;
		}

		internal static void Set_MultiFamilyAccountNumber(MarketVP8 obj, string value)
		{
			obj.ContractExpiration = value;
		}

		internal static void Set_AccountingType(MarketVP8 obj, double value)
		{
			obj.LimitMove = value;
		}

		internal static void Set_AppAcctId(MarketVP8 obj, double value)
		{
			obj.MinMove = value;
		}

		internal static void Set_AppOraAcctId(MarketVP8 obj, double value)
		{
			obj.Mean = value;
		}

		internal static void Set_IsActive(MarketVP8 obj, double value)
		{
			obj.StdDev = value;
		}

		internal static void Set_State(MarketVP8 obj, bool value)
		{
			obj.IsCancelled = value;
		}

		internal static void Set_LOCtoBlendOneDimensionAccrual(MarketVP8 obj, bool value)
		{
			obj.IsRegistered = value;
		}

		internal static void Set_LOCIDtoBlendOneDimensionAccrual(MarketVP8 obj, bool value)
		{
			obj.IsValid = value;
		}

		internal static void Set_LOCtoMultiDimensionAccrual(MarketVP8 obj, ContractUnit value)
		{
			obj.ContractUnit = value;
		}

		internal static void Set_LOCIDtoMultiDimensionAccrual(MarketVP8 obj, double value)
		{
			obj.QuotationFactor = value;
		}

		internal static void Set_LOCtoCashAndInKind(MarketVP8 obj, string value)
		{
			obj.Hash = value;
		}
	}
}
