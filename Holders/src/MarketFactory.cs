using System;
using VPModel;

namespace Holders
{
	/// <summary>
	/// One-call accessors of Market for its mapper. The mapper's column names stand for the model's
	/// members of the same types in the same order (MarketId for Id, Name for CategoryId,
	/// IsContractsEnumerated for Name ... IsEscrowBased for ContractUnit, ParentMarketId for
	/// QuotationFactor, UseCustomUnitConfiguration for Hash); Descr, only read, is the Url.
	/// </summary>
	internal static class MarketFactory
	{
		internal static long Get_MarketId(Market obj)
		{
			return obj.Id;
		}

		internal static void Set_MarketId(Market obj, long value)
		{
			obj.Id = value;
		}

		internal static long Get_Name(Market obj)
		{
			return obj.CategoryId;
		}

		internal static void Set_Name(Market obj, long value)
		{
			obj.CategoryId = value;
		}

		internal static string Get_IsContractsEnumerated(Market obj)
		{
			return obj.Name;
		}

		internal static void Set_IsContractsEnumerated(Market obj, string value)
		{
			obj.Name = value;
		}

		internal static string Get_AppOraAcctId(Market obj)
		{
			return obj.Description;
		}

		internal static void Set_AppOraAcctId(Market obj, string value)
		{
			obj.Description = value;
		}

		internal static DisplayFactor Get_IsEnableLoD(Market obj)
		{
			return obj.Dcf;
		}

		internal static void Set_IsEnableLoD(Market obj, DisplayFactor value)
		{
			obj.Dcf = value;
		}

		internal static string Get_MarketLevel(Market obj)
		{
			return obj.Symbol;
		}

		internal static void Set_MarketLevel(Market obj, string value)
		{
			obj.Symbol = value;
		}

		internal static long Get_MarketGroupID(Market obj)
		{
			return obj.ExchangeId;
		}

		internal static void Set_MarketGroupID(Market obj, long value)
		{
			obj.ExchangeId = value;
		}

		internal static string Get_MarketSubGroupID(Market obj)
		{
			return obj.ExchangeSymbol;
		}

		internal static void Set_MarketSubGroupID(Market obj, string value)
		{
			obj.ExchangeSymbol = value;
		}

		internal static string Get_State(Market obj)
		{
			return obj.ContractMonths;
		}

		internal static void Set_State(Market obj, string value)
		{
			obj.ContractMonths = value;
		}

		internal static double Get_I210_PortfolioCoverageID(Market obj)
		{
			return obj.ContractSize;
		}

		internal static void Set_I210_PortfolioCoverageID(Market obj, double value)
		{
			obj.ContractSize = value;
		}

		internal static double Get_AppAcctId(Market obj)
		{
			return obj.PointValue;
		}

		internal static void Set_AppAcctId(Market obj, double value)
		{
			obj.PointValue = value;
		}

		internal static double Get_EquityAccountNumber(Market obj)
		{
			return obj.TickValue;
		}

		internal static void Set_EquityAccountNumber(Market obj, double value)
		{
			obj.TickValue = value;
		}

		internal static string Get_MultiFamilyAccountNumber(Market obj)
		{
			return obj.ContractCurrency;
		}

		internal static void Set_MultiFamilyAccountNumber(Market obj, string value)
		{
			obj.ContractCurrency = value;
		}

		internal static string Get_AccountingType(Market obj)
		{
			return obj.TradingHours;
		}

		internal static void Set_AccountingType(Market obj, string value)
		{
			obj.TradingHours = value;
		}

		internal static string Get_IsActive(Market obj)
		{
			return obj.ContractExpiration;
		}

		internal static void Set_IsActive(Market obj, string value)
		{
			obj.ContractExpiration = value;
		}

		internal static double Get_LOCtoBlendOneDimensionAccrual(Market obj)
		{
			return obj.LimitMove;
		}

		internal static void Set_LOCtoBlendOneDimensionAccrual(Market obj, double value)
		{
			obj.LimitMove = value;
		}

		internal static double Get_LOCIDtoBlendOneDimensionAccrual(Market obj)
		{
			return obj.MinMove;
		}

		internal static void Set_LOCIDtoBlendOneDimensionAccrual(Market obj, double value)
		{
			obj.MinMove = value;
		}

		internal static double Get_LOCtoMultiDimensionAccrual(Market obj)
		{
			return obj.Mean;
		}

		internal static void Set_LOCtoMultiDimensionAccrual(Market obj, double value)
		{
			obj.Mean = value;
		}

		internal static double Get_LOCIDtoMultiDimensionAccrual(Market obj)
		{
			return obj.StdDev;
		}

		internal static void Set_LOCIDtoMultiDimensionAccrual(Market obj, double value)
		{
			obj.StdDev = value;
		}

		internal static bool Get_LOCtoCashAndInKind(Market obj)
		{
			return obj.IsCancelled;
		}

		internal static void Set_LOCtoCashAndInKind(Market obj, bool value)
		{
			obj.IsCancelled = value;
		}

		internal static bool Get_LOCIDtoCashAndInKind(Market obj)
		{
			return obj.IsRegistered;
		}

		internal static void Set_LOCIDtoCashAndInKind(Market obj, bool value)
		{
			obj.IsRegistered = value;
		}

		internal static bool Get_IsLinkedMultiFamilyMarket(Market obj)
		{
			return obj.IsValid;
		}

		internal static void Set_IsLinkedMultiFamilyMarket(Market obj, bool value)
		{
			obj.IsValid = value;
		}

		internal static ContractUnit Get_IsEscrowBased(Market obj)
		{
			return obj.ContractUnit;
		}

		internal static void Set_IsEscrowBased(Market obj, ContractUnit value)
		{
			obj.ContractUnit = value;
		}

		internal static double Get_ParentMarketId(Market obj)
		{
			return obj.QuotationFactor;
		}

		internal static void Set_ParentMarketId(Market obj, double value)
		{
			obj.QuotationFactor = value;
		}

		internal static string Get_UseCustomUnitConfiguration(Market obj)
		{
			return obj.Hash;
		}

		internal static void Set_UseCustomUnitConfiguration(Market obj, string value)
		{
			obj.Hash = value;
		}

		internal static string Get_Descr(Market obj)
		{
			return obj.Url;
		}
	}
}
