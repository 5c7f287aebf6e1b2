namespace GaldaZa
{
	/// <summary>
	/// Fixed values the managers share.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Business days in one chain step (the managers move the data begin date by two steps).
		/// </summary>
		// The call sites show only that it counts business days; one day is the plainest value.
		public const int ChainCountOne = 1;

		/// <summary>
		/// The report view's folder under the temporary folder (its printed pages).
		/// </summary>
		public const string CONREPORTTEMPDIR = "CyriRaReport";

		/// <summary>
		/// The empty text that a number is appended to.
		/// </summary>
		public const string CONEMPTYSTRING = "";

		/// <summary>
		/// The report's text for a value that is not there.
		/// </summary>
		public const string CONDEFAULT = "n/a";

		/// <summary>
		/// The product name the data service knows this program by.
		/// </summary>
		public static string SystemId
		{
			get { return Utility.ProductName; }
		}
	}
}
