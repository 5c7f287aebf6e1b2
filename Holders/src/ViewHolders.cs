using System;
using System.Collections;
using System.Collections.Generic;
using VPModel;

namespace Holders
{
	// ViewTableAdapter's forwarders. After the key, it reads and writes the model's View members of
	// the same types in the same order: WorkspaceId, MarketId, DeliveryDate, Ordinal,
	// CurrentViewType, DataBegin, DataEnd; a filled view is marked not dirty.

	internal static class SilverSlot
	{
		internal static Guid Invoke(View entity)
		{
			return entity.WorkspaceId;
		}
	}

	internal static class SingletonHolder022
	{
		internal static long Invoke(View entity)
		{
			return entity.MarketId;
		}
	}

	internal static class InstanceHolder1372
	{
		internal static DateTime Invoke(View entity)
		{
			return entity.DeliveryDate;
		}
	}

	internal static class ValueHolder034
	{
		internal static int Invoke(View entity)
		{
			return entity.Ordinal;
		}
	}

	internal static class SingletonHolder039
	{
		internal static EViewType Invoke(View entity)
		{
			return entity.CurrentViewType;
		}
	}

	internal static class ValueHolder010
	{
		internal static DateTime Invoke(View entity)
		{
			return entity.DataBegin;
		}
	}

	internal static class InstanceHolder085
	{
		internal static DateTime Invoke(View entity)
		{
			return entity.DataEnd;
		}
	}

	internal static class Sentinel72
	{
		internal static void Invoke(View entity, Guid value)
		{
			entity.WorkspaceId = value;
		}
	}

	internal static class SingletonHolder116
	{
		internal static void Invoke(View entity, long value)
		{
			entity.MarketId = value;
		}
	}

	internal static class BlueLedger
	{
		internal static void Invoke(View entity, DateTime value)
		{
			entity.DeliveryDate = value;
		}
	}

	internal static class ValueHolder127
	{
		internal static void Invoke(View entity, int value)
		{
			entity.Ordinal = value;
		}
	}

	internal static class InstanceHolder0482
	{
		internal static void Invoke(View entity, EViewType value)
		{
			entity.CurrentViewType = value;
		}
	}

	internal static class InstanceHolder129
	{
		internal static void Invoke(View entity, DateTime value)
		{
			entity.DataBegin = value;
		}
	}

	internal static class JadeLocker
	{
		internal static void Invoke(View entity, DateTime value)
		{
			entity.DataEnd = value;
		}
	}

	internal static class ValueHolder147
	{
		internal static void Invoke(View entity, bool value)
		{
			entity.IsDirty = value;
		}
	}

	internal static class InstanceHolder1042
	{
		internal static Guid Invoke(MarketVP8 entity)
		{
			return entity.ExchangeId;
		}
	}

	// The markets a lookup leaves out: the plainest flag that fits, IsCancelled.

	internal static class Holder032
	{
		internal static bool Invoke(Market entity)
		{
			return entity.IsCancelled;
		}
	}

	internal static class InstanceHolder0392
	{
		internal static bool Invoke(MarketVP8 entity)
		{
			return entity.IsCancelled;
		}
	}

	internal static class ValueHolder096
	{
		internal static IEnumerable Invoke(Dictionary<long, Market> markets)
		{
			return markets.Values;
		}
	}

	internal static class InstanceHolder133
	{
		internal static string Call(string format, object[] args)
		{
			return string.Format(format, args);
		}
	}

	internal static class InstanceHolder1222
	{
		internal static void Call(string format, object[] args)
		{
			Utility.Logging.Log.Warning(format, args);
		}
	}

	internal static class ValueHolder095
	{
		internal static void Call(string message)
		{
			Utility.Logging.Log.Trace(message);
		}
	}

	internal static class Sentinel19
	{
		internal static List<MarketVP8>.Enumerator Invoke(List<MarketVP8> markets)
		{
			return markets.GetEnumerator();
		}
	}

	internal static class ValueHolder012
	{
		internal static bool Call(ref List<MarketVP8>.Enumerator enumerator)
		{
			return enumerator.MoveNext();
		}
	}

	internal static class InstanceHolder013
	{
		internal static MarketVP8 Call(ref List<MarketVP8>.Enumerator enumerator)
		{
			return enumerator.Current;
		}
	}
}
