namespace CyriRa
{
	/// <summary>
	/// One day of the report (FormReport): the texts its report definitions' fields show, from the data source "ContractData".
	/// </summary>
	public class ReportContractData
	{
		public string DataDate { get; set; }
		public string OpenPrice { get; set; }
		public string HighPrice { get; set; }
		public string LowPrice { get; set; }
		public string ClosePrice { get; set; }
		public string Volume { get; set; }
		public string TrendS { get; set; }
		public string TrendM { get; set; }
		public string TrendL { get; set; }
		public string PStrength { get; set; }
		public string PIndex { get; set; }
		public string PHighN { get; set; }
		public string PLowN { get; set; }
		public string PTrendS { get; set; }
		public string PTrendM { get; set; }
		public string PTrendL { get; set; }
		public string ChangePTrendS { get; set; }
		public string ChangePTrendM { get; set; }
		public string ChangePTrendL { get; set; }
	}
}
