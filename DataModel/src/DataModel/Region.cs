namespace DataModel
{
	public enum Region
	{
		NEW_PANE = 0
	}
}
