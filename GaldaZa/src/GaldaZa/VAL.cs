namespace GaldaZa
{
	/// <summary>
	/// Fixed values of the report's texts.
	/// </summary>
	public static class VAL
	{
		/// <summary>
		/// The separator between two parts of a report heading (market and contract, first and last date).
		/// </summary>
		public const string CONCHAR = " - ";
	}
}
