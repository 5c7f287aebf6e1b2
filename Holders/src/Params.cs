namespace Holders
{
	/// <summary>
	/// Names of the stored procedures' parameters the mappers set: "@" and the member's name.
	/// </summary>
	internal static class Params
	{
		internal const string BAI = "@BAI";
		internal const string Checksum = "@Checksum";
		internal const string DAI = "@DAI";
		internal const string Description = "@Description";
		internal const string Display = "@Display";
		internal const string Function = "@Function";
		internal const string GroupIndex = "@GroupIndex";
		internal const string GroupKey = "@GroupKey";
		internal const string GroupType = "@GroupType";
		internal const string LineType = "@LineType";
		internal const string Multiplier = "@Multiplier";
		internal const string Name = "@Name";
		internal const string Symbol = "@Symbol";
		internal const string Type = "@Type";
		internal const string UniqueKey = "@UniqueKey";
		internal const string Unit = "@Unit";
		internal const string VP003_Date = "@VP003_Date";
		internal const string VP003_Enabled = "@VP003_Enabled";
		internal const string VP003_Source_CO_ID = "@VP003_Source_CO_ID";
		internal const string VP003_Target_CO_ID = "@VP003_Target_CO_ID";
		internal const string VP003_UniqueKey = "@VP003_UniqueKey";
		internal const string VP003_Value = "@VP003_Value";
	}

	/// <summary>
	/// Column and table names of the mappers' tables: the member's name.
	/// </summary>
	internal static class VPADODatabase
	{
		internal const string ChartUri = "ChartUri";
		internal const string CompanyIndicators = "CompanyIndicators";
		internal const string ContractId = "ContractId";
		internal const string DataFileKey = "DataFileKey";
		internal const string Date = "Date";
		internal const string HasAnyData = "HasAnyData";
		internal const string HasData = "HasData";
		internal const string ID = "ID";
		internal const string Overlayable = "Overlayable";
		internal const string PerSymbolData = "PerSymbolData";
		internal const string PerSymbolDataIndex = "PerSymbolDataIndex";
		internal const string Symbol = "Symbol";
		internal const string Title = "Title";
		internal const string Zones = "Zones";
	}
}
