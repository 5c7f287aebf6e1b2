using System;

namespace Shared
{
	[Flags]
	public enum ItemView
	{
		None = 0,
		Chart = 1,
		HistoryGrid = 2,
		IntelliScanCriteriaGrid = 4,
		Column = 8
	}
}
