namespace Shared
{
	public enum CustomLineLinkType
	{
		None = 0
	}
}
