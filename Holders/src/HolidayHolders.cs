using System;
using VPModel;

namespace Holders
{
	// HolidayMapper's forwarders: after the key, Holiday's ExchangeId, Name, Celebrated, Created and
	// Updated, in that order.

	internal static class Holder008
	{
		internal static long Invoke(Holiday entity)
		{
			return entity.ExchangeId;
		}
	}

	internal static class ValueHolder054
	{
		internal static string Invoke(Holiday entity)
		{
			return entity.Name;
		}
	}

	internal static class InstanceHolder0422
	{
		internal static DateTime Invoke(Holiday entity)
		{
			return entity.Celebrated;
		}
	}

	internal static class InstanceHolder067
	{
		internal static DateTime Invoke(Holiday entity)
		{
			return entity.Created;
		}
	}

	internal static class Sentinel05
	{
		internal static DateTime Invoke(Holiday entity)
		{
			return entity.Updated;
		}
	}

	internal static class Holder050
	{
		internal static void Invoke(Holiday entity, long value)
		{
			entity.ExchangeId = value;
		}
	}

	internal static class SingletonHolder115
	{
		internal static void Invoke(Holiday entity, string value)
		{
			entity.Name = value;
		}
	}

	internal static class Marker19
	{
		internal static void Invoke(Holiday entity, DateTime value)
		{
			entity.Celebrated = value;
		}
	}

	internal static class SingletonHolder141
	{
		internal static void Invoke(Holiday entity, DateTime value)
		{
			entity.Created = value;
		}
	}

	internal static class Holder129
	{
		internal static void Invoke(Holiday entity, DateTime value)
		{
			entity.Updated = value;
		}
	}
}
