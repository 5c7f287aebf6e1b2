using System;
using VPModel;

namespace Holders
{
	// The report-indicator, rollover and scan mappers' forwarders (ca10819e25e9064e9b8155e590579244f.cs).
	// After the key, each mapper reads and writes the model's members of the same types in the same
	// order: ReportId and IndicatorId; MarketId, Contract and TransitionDate; WorkspaceId, Layout,
	// IsVisible, Height and IsPinned.

	internal static class SingletonHolder048
	{
		internal static Guid Invoke(ReportIndicator entity)
		{
			return entity.ReportId;
		}
	}

	internal static class InstanceHolder1322
	{
		internal static Guid Invoke(ReportIndicator entity)
		{
			return entity.IndicatorId;
		}
	}

	internal static class ValueHolder008
	{
		internal static void Invoke(ReportIndicator entity, Guid value)
		{
			entity.ReportId = value;
		}
	}

	internal static class InstanceHolder0242
	{
		internal static void Invoke(ReportIndicator entity, Guid value)
		{
			entity.IndicatorId = value;
		}
	}

	internal static class CopperShelf
	{
		internal static long Invoke(Rollover entity)
		{
			return entity.MarketId;
		}
	}

	internal static class SingletonHolder125
	{
		internal static string Invoke(Rollover entity)
		{
			return entity.Contract;
		}
	}

	internal static class SingletonHolder064
	{
		internal static DateTime Invoke(Rollover entity)
		{
			return entity.TransitionDate;
		}
	}

	internal static class InstanceHolder065
	{
		internal static void Invoke(Rollover entity, long value)
		{
			entity.MarketId = value;
		}
	}

	internal static class Sentinel68
	{
		internal static void Invoke(Rollover entity, string value)
		{
			entity.Contract = value;
		}
	}

	internal static class Marker41
	{
		internal static void Invoke(Rollover entity, DateTime value)
		{
			entity.TransitionDate = value;
		}
	}

	internal static class CoralLocker
	{
		internal static Guid Invoke(Scan entity)
		{
			return entity.WorkspaceId;
		}
	}

	internal static class ValueHolder032
	{
		internal static byte[] Invoke(Scan entity)
		{
			return entity.Layout;
		}
	}

	internal static class InstanceHolder0032
	{
		internal static bool Invoke(Scan entity)
		{
			return entity.IsVisible;
		}
	}

	internal static class InstanceHolder0692
	{
		internal static int Invoke(Scan entity)
		{
			return entity.Height;
		}
	}

	internal static class InstanceHolder0952
	{
		internal static bool Invoke(Scan entity)
		{
			return entity.IsPinned;
		}
	}

	internal static class Holder084
	{
		internal static void Invoke(Scan entity, Guid value)
		{
			entity.WorkspaceId = value;
		}
	}

	internal static class ValueHolder026
	{
		internal static void Invoke(Scan entity, byte[] value)
		{
			entity.Layout = value;
		}
	}

	internal static class Sentinel67
	{
		internal static void Invoke(Scan entity, bool value)
		{
			entity.IsVisible = value;
		}
	}

	internal static class Holder110
	{
		internal static void Invoke(Scan entity, int value)
		{
			entity.Height = value;
		}
	}

	internal static class Holder066
	{
		internal static void Invoke(Scan entity, bool value)
		{
			entity.IsPinned = value;
		}
	}
}
