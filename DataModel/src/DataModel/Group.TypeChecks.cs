/*
 * Classifies a group from its GroupType: IsForex and IsFuture each test one value, IsStock accepts
 * a wider set, Type re-exposes GroupType, and ToString appends the group's Name.
 */
using System;
using Shared;
using Utility.Helpers;

namespace DataModel
{
	partial class Group
	{
		#region Entity Properties
		public bool IsForex
		{
			get { return GroupType == GroupType.FOREX; }
		}
		
		public bool IsFuture
		{
			get { return GroupType == GroupType.FUTURE; }
		}

		public bool IsStock
		{
			get
			{
				// True for any of six kinds (STOCK, COMMODITY, CURRENCY, ETF, INDEX, BASKET), so
				// IsStock and IsForex can never both be true for the same group.
				return GroupType == GroupType.STOCK ||
					   GroupType == GroupType.COMMODITY ||
					   GroupType == GroupType.CURRENCY ||
					   GroupType == GroupType.ETF ||
					   GroupType == GroupType.INDEX ||
					   GroupType == GroupType.BASKET;
			}
		}

		public GroupType Type
		{
			get { return GroupType; }
		}
		#endregion

		#region ToString
		public override string ToString() 
		{
			// Prints base.ToString() followed by the name in parentheses, e.g. "X (Metals)" when
			// the base text is "X" and Name is "Metals".
			return StringHelper.FormatWith("{0} ({1})", base.ToString(), Name);
		}
		#endregion
	}
}
