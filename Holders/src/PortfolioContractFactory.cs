using System;
using VPModel;

namespace Holders
{
	/// <summary>
	/// One-call accessors of PortfolioContract for its mapper. The mapper's column names stand for
	/// the model's members of the same type in the same order: MarketId for Id, ProjectAttributeId
	/// for PortfolioId, Descr for ContractId.
	/// </summary>
	internal static class PortfolioContractFactory
	{
		internal static Guid Get_MarketId(PortfolioContract obj)
		{
			return obj.Id;
		}

		internal static Guid Get_ProjectAttributeId(PortfolioContract obj)
		{
			return obj.PortfolioId;
		}

		internal static long Get_Descr(PortfolioContract obj)
		{
			return obj.ContractId;
		}

		internal static void Set_MarketId(PortfolioContract obj, Guid value)
		{
			obj.Id = value;
		}

		internal static void Set_ProjectAttributeId(PortfolioContract obj, Guid value)
		{
			obj.PortfolioId = value;
		}

		internal static void Set_Descr(PortfolioContract obj, long value)
		{
			obj.ContractId = value;
		}
	}
}
