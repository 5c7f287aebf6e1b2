namespace DataModel
{
	public enum IndicatorGroupType
	{
		NONE = 0
	}
}
