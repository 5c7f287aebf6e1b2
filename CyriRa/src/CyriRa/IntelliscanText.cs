using System.Windows.Forms;

namespace CyriRa
{
	/// <summary>
	/// The Intelliscan's texts (IntelliscanControl): the calculations an Intelliscan indicator names
	/// (IntelliscanIndicator.Calc, compared in its switch), markers of a saved filter and the texts
	/// of its grid and menus, each written from its name.
	/// </summary>
	internal static class IntelliscanText
	{
		public const string CrossDirection = "CrossDirection";
		public const string CrossValue = "CrossValue";
		public const string CrossPeriods = "CrossPeriods";
		public const string Difference = "Difference";
		public const string DifferenceChange = "DifferenceChange";
		public const string TrendDirection = "TrendDirection";
		public const string TrendPeriods = "TrendPeriods";
		public const string BandDirection = "BandDirection";
		public const string BandPeriods = "BandPeriods";
		public const string IndexedValue = "IndexedValue";
		public const string DataValue = "DataValue";
		public const string VolumeValue = "VolumeValue";
		public const string OpenInterestValue = "OpenInterestValue";
		public const string RangePosition = "RangePosition";
		public const string Exchange = "Exchange";
		public const string Market = "Market";
		public const string Contract = "Contract";
		public const string TypicalPriceChange = "TypicalPriceChange";
		public const string AverageChange = "AverageChange";
		public const string EntryDirection = "EntryDirection";
		public const string EntryPeriods = "EntryPeriods";
		public const string Signal = "Signal";
		public const string SignalPeriods = "SignalPeriods";

		public const string NumberFormat = "#,##0.00";
		// The filter drop-down's own items: (All), (Custom), (Blanks), (NonBlanks).
		public const string FilterItemPrefix = "(";
		public const string FilterDialogHelpKeyword = "Intelliscan filter";
		public const string SignalNegative = "-";
		public const string ChangeIndicatorName = "Change";
		public const string RangeAbove = "Above";
		public const string RangeBelow = "Below";
		// The positive range is the one above.
		public const string RangePositive = RangeAbove;
		public const string RangeExpanding = "Expanding";
		public const string NegativeText = "-";
		public const string ColumnMarker = "Column";
		public const string ValueMarker = "Value";
		public const string FilterColumnMissing = "The column of the filter is missing.";
		public const string GridText = "Intelliscan";
		public const string MenuPropertiesText = "Properties...";
		public const string MenuSaveWorkspaceText = "Save Workspace";
		public const string HelpKeyword = "Intelliscan";
	}

	/// <summary>
	/// The directions of an Intelliscan entry, trend or crossing.
	/// </summary>
	internal static class Entry
	{
		public const string Up = "Up";
		public const string In = "In";
	}

	internal static class Direction
	{
		public const string Indeterminate = "Indeterminate";
	}

	internal static class TitleStrings
	{
		public const string IntelliscanPane = "Intelliscan pane";
	}

	/// <summary>
	/// The pages of the thermal group in the Intelliscan properties (FormIntelliscanProps).
	/// </summary>
	internal enum TempPageType
	{
		IndicatorSetup,
		DataAcquisition,
		Alarms
	}
}

namespace Utility
{
	internal static class UIUtils
	{
		/// <summary>
		/// Points the dialog's help (its help button) at the help file.
		/// </summary>
		public static void HookAssistButton(HelpProvider helpProvider, string helpFile)
		{
			helpProvider.HelpNamespace = helpFile;
		}
	}
}
