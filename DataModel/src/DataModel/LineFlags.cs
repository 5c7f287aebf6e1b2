using System;

namespace DataModel
{
	[Flags]
	public enum LineFlags
	{
		None = 0,
		IsVisible = 1
	}
}
