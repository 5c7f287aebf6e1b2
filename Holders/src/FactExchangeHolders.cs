using System;
using VPModel;

namespace Holders
{
	// The fact and exchange mappers' forwarders. After the key, each reads and writes the model's
	// members of the same types in the same order: Fact's FannId ... Picks; Exchange's Name and
	// FullName.

	internal static class Marker67
	{
		internal static long Invoke(Fact entity)
		{
			return entity.FannId;
		}
	}

	internal static class Marker82
	{
		internal static long Invoke(Fact entity)
		{
			return entity.ExpressionId;
		}
	}

	internal static class SingletonHolder143
	{
		internal static ENormalization Invoke(Fact entity)
		{
			return entity.Normalization;
		}
	}

	internal static class InstanceHolder0342
	{
		internal static int Invoke(Fact entity)
		{
			return entity.OutlierStdDev;
		}
	}

	internal static class Holder011
	{
		internal static bool Invoke(Fact entity)
		{
			return entity.IsOutput;
		}
	}

	internal static class SingletonHolder123
	{
		internal static bool Invoke(Fact entity)
		{
			return entity.IsChecked;
		}
	}

	internal static class SingletonHolder004
	{
		internal static EScope Invoke(Fact entity)
		{
			return entity.Scope;
		}
	}

	internal static class InstanceHolder0752
	{
		internal static bool Invoke(Fact entity)
		{
			return entity.IsPCAInput;
		}
	}

	internal static class Marker11
	{
		internal static int Invoke(Fact entity)
		{
			return entity.Picks;
		}
	}

	internal static class InstanceHolder0732
	{
		internal static void Invoke(Fact entity, long value)
		{
			entity.FannId = value;
		}
	}

	internal static class GoldenStore
	{
		internal static void Invoke(Fact entity, long value)
		{
			entity.ExpressionId = value;
		}
	}

	internal static class SingletonHolder007
	{
		internal static void Invoke(Fact entity, ENormalization value)
		{
			entity.Normalization = value;
		}
	}

	internal static class VioletCache
	{
		internal static void Invoke(Fact entity, int value)
		{
			entity.OutlierStdDev = value;
		}
	}

	internal static class ValueHolder020
	{
		internal static void Invoke(Fact entity, bool value)
		{
			entity.IsOutput = value;
		}
	}

	internal static class Holder131
	{
		internal static void Invoke(Fact entity, bool value)
		{
			entity.IsChecked = value;
		}
	}

	internal static class Sentinel36
	{
		internal static void Invoke(Fact entity, EScope value)
		{
			entity.Scope = value;
		}
	}

	internal static class Holder029
	{
		internal static void Invoke(Fact entity, bool value)
		{
			entity.IsPCAInput = value;
		}
	}

	internal static class SilverStore
	{
		internal static void Invoke(Fact entity, int value)
		{
			entity.Picks = value;
		}
	}

	internal static class InstanceHolder068
	{
		internal static string Invoke(Exchange entity)
		{
			return entity.FullName;
		}
	}

	internal static class Marker52
	{
		internal static void Invoke(Exchange entity, string value)
		{
			entity.Name = value;
		}
	}

	internal static class SingletonHolder041
	{
		internal static void Invoke(Exchange entity, string value)
		{
			entity.FullName = value;
		}
	}
}
