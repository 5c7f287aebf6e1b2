using System;
using VPModel;

namespace Holders
{
	// WorkspaceMapper's forwarders. After the key and the name, the mapper reads and writes the
	// model's Workspace members in their order and types: the layout, the start-up flag, and the
	// chart, daily-report and history-report margins and orientation.

	internal static class SingletonHolder091
	{
		internal static byte[] Invoke(Workspace entity)
		{
			return entity.Layout;
		}
	}

	internal static class InstanceHolder1272
	{
		internal static bool Invoke(Workspace entity)
		{
			return entity.Startup;
		}
	}

	internal static class Holder112
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.ChartBottom;
		}
	}

	internal static class InstanceHolder1352
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.ChartLeft;
		}
	}

	internal static class ValueHolder053
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.ChartRight;
		}
	}

	internal static class InstanceHolder1382
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.ChartTop;
		}
	}

	internal static class InstanceHolder1432
	{
		internal static bool Invoke(Workspace entity)
		{
			return entity.ChartLandscape;
		}
	}

	internal static class InstanceHolder041
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.DailyRptBottom;
		}
	}

	internal static class Holder138
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.DailyRptLeft;
		}
	}

	internal static class Holder123
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.DailyRptRight;
		}
	}

	internal static class InstanceHolder037
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.DailyRptTop;
		}
	}

	internal static class SlatePool
	{
		internal static bool Invoke(Workspace entity)
		{
			return entity.DailyRptLandscape;
		}
	}

	internal static class InstanceHolder0252
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.HistoryRptBottom;
		}
	}

	internal static class InstanceHolder0212
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.HistoryRptLeft;
		}
	}

	internal static class Holder040
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.HistoryRptRight;
		}
	}

	internal static class ValueHolder098
	{
		internal static int Invoke(Workspace entity)
		{
			return entity.HistoryRptTop;
		}
	}

	internal static class SingletonHolder018
	{
		internal static bool Invoke(Workspace entity)
		{
			return entity.HistoryRptLandscape;
		}
	}

	internal static class Sentinel06
	{
		internal static void Invoke(Workspace entity, byte[] value)
		{
			entity.Layout = value;
		}
	}

	internal static class SingletonHolder054
	{
		internal static void Invoke(Workspace entity, bool value)
		{
			entity.Startup = value;
		}
	}

	internal static class Sentinel34
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.ChartBottom = value;
		}
	}

	internal static class InstanceHolder1252
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.ChartLeft = value;
		}
	}

	internal static class SingletonHolder006
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.ChartRight = value;
		}
	}

	internal static class InstanceHolder118
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.ChartTop = value;
		}
	}

	internal static class Holder140
	{
		internal static void Invoke(Workspace entity, bool value)
		{
			entity.ChartLandscape = value;
		}
	}

	internal static class InstanceHolder112
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.DailyRptBottom = value;
		}
	}

	internal static class InstanceHolder071
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.DailyRptLeft = value;
		}
	}

	internal static class Sentinel04
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.DailyRptRight = value;
		}
	}

	internal static class GoldenRegistry
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.DailyRptTop = value;
		}
	}

	internal static class Marker78
	{
		internal static void Invoke(Workspace entity, bool value)
		{
			entity.DailyRptLandscape = value;
		}
	}

	internal static class Holder094
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.HistoryRptBottom = value;
		}
	}

	internal static class AmberLedger
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.HistoryRptLeft = value;
		}
	}

	internal static class Marker05
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.HistoryRptRight = value;
		}
	}

	internal static class InstanceHolder0492
	{
		internal static void Invoke(Workspace entity, int value)
		{
			entity.HistoryRptTop = value;
		}
	}

	internal static class AmberBuffer
	{
		internal static void Invoke(Workspace entity, bool value)
		{
			entity.HistoryRptLandscape = value;
		}
	}
}
