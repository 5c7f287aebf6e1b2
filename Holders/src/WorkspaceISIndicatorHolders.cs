using System;
using VPModel;

namespace Holders
{
	// WorkspaceISIndicatorMapper's forwarders. After the key, the mapper reads two keys, a flag, bytes,
	// three numbers and a flag (the order of its table's columns); they stand for the model's members
	// of those types in the model's order: IntelliscanIndicatorId, WorkspaceId, IsVisible, Filter,
	// Ordinal, Sorted, ColumnWidth, Pinned. Its writes pass the same members in the same order.

	internal static class Sentinel48
	{
		internal static Guid Invoke(WorkspaceISIndicator entity)
		{
			return entity.IntelliscanIndicatorId;
		}
	}

	internal static class SingletonHolder028
	{
		internal static Guid Invoke(WorkspaceISIndicator entity)
		{
			return entity.WorkspaceId;
		}
	}

	internal static class InstanceHolder0082
	{
		internal static bool Invoke(WorkspaceISIndicator entity)
		{
			return entity.IsVisible;
		}
	}

	internal static class InstanceHolder1262
	{
		internal static byte[] Invoke(WorkspaceISIndicator entity)
		{
			return entity.Filter;
		}
	}

	internal static class InstanceHolder0842
	{
		internal static int Invoke(WorkspaceISIndicator entity)
		{
			return entity.Ordinal;
		}
	}

	internal static class Holder004
	{
		internal static int Invoke(WorkspaceISIndicator entity)
		{
			return entity.Sorted;
		}
	}

	internal static class InstanceHolder005
	{
		internal static int Invoke(WorkspaceISIndicator entity)
		{
			return entity.ColumnWidth;
		}
	}

	internal static class VioletStore
	{
		internal static bool Invoke(WorkspaceISIndicator entity)
		{
			return entity.Pinned;
		}
	}

	internal static class BlueBuffer
	{
		internal static void Invoke(WorkspaceISIndicator entity, Guid value)
		{
			entity.IntelliscanIndicatorId = value;
		}
	}

	internal static class BlueVault
	{
		internal static void Invoke(WorkspaceISIndicator entity, Guid value)
		{
			entity.WorkspaceId = value;
		}
	}

	internal static class Marker03
	{
		internal static void Invoke(WorkspaceISIndicator entity, bool value)
		{
			entity.IsVisible = value;
		}
	}

	internal static class InstanceHolder0192
	{
		internal static void Invoke(WorkspaceISIndicator entity, byte[] value)
		{
			entity.Filter = value;
		}
	}

	internal static class Sentinel84
	{
		internal static void Invoke(WorkspaceISIndicator entity, int value)
		{
			entity.Ordinal = value;
		}
	}

	internal static class Sentinel03
	{
		internal static void Invoke(WorkspaceISIndicator entity, short value)
		{
			entity.Sorted = value;
		}
	}

	internal static class ValueHolder079
	{
		internal static void Invoke(WorkspaceISIndicator entity, int value)
		{
			entity.ColumnWidth = value;
		}
	}

	internal static class ValueHolder088
	{
		internal static void Invoke(WorkspaceISIndicator entity, bool value)
		{
			entity.Pinned = value;
		}
	}
}
