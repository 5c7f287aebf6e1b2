using System;

namespace CyriRa
{
	/// <summary>
	/// The file name extensions the grid's export dialogs offer.
	/// </summary>
	internal static class FileSelector
	{
		internal const string Choices_XML = ".xml";
		internal const string Choices_XLSX = ".xlsx";
	}

	/// <summary>
	/// The descriptions the grid properties' indicator list compares with and shows (TabGridIndicator).
	/// </summary>
	internal static class GridIndicatorText
	{
		internal const string HACK_PN_NONE_STRING = "PN None";
		internal const string HACK_PRICE_NEXTDAY_HIGH = "Price Next Day High";
		internal const string HACK_PRICE_NEXTDAY_LOW = "Price Next Day Low";
	}

	/// <summary>
	/// The grid's page margins and orientation, kept while the program runs.
	/// </summary>
	internal sealed class PrintSettings
	{
		internal int LeftMargin = 100;
		internal int RightMargin = 100;
		internal int TopMargin = 100;
		internal int BottomMargin = 100;
		internal bool Landscape;
	}

	/// <summary>
	/// The main window's view settings: the grid's print settings and whether they changed.
	/// </summary>
	internal sealed class ViewSettings
	{
		internal bool Modified;
		internal readonly PrintSettings PrintSettings = new PrintSettings();
	}

	/// <summary>
	/// Constants of the end-of-day data (FormContractProperties): the decimals of an end-of-day price.
	/// </summary>
	internal static class Static
	{
		// The contract properties ask for twice this many days of data before a day's note; the call site shows only the use.
		internal const int EODDecimals = 2;
	}
}
