using System;
using VPModel;

namespace Holders
{
	// IntelliscanIndicatorMapper's forwarders. The mapper reads the key, a text, the group type, two
	// numbers, three texts, a flag, a text and the checksum; they stand for the model's members of
	// those types in its order (Name, GroupType, then SubGroup and Ordinal, whose parameter shares
	// the sort-order name of the category-type mapper; Heading, DataType, Calc; IsDefault;
	// Indicators; Hash), and the checksum test sets IsValid. Its writes pass the same members.

	internal static class SilverVault
	{
		internal static string Invoke(IntelliscanIndicator entity)
		{
			return entity.Name;
		}
	}

	internal static class InstanceHolder017
	{
		internal static EIndicatorGroupType Invoke(IntelliscanIndicator entity)
		{
			return entity.GroupType;
		}
	}

	internal static class Sentinel43
	{
		internal static int Invoke(IntelliscanIndicator entity)
		{
			return entity.SubGroup;
		}
	}

	internal static class InstanceHolder072
	{
		internal static int Invoke(IntelliscanIndicator entity)
		{
			return entity.Ordinal;
		}
	}

	internal static class Holder079
	{
		internal static string Invoke(IntelliscanIndicator entity)
		{
			return entity.Heading;
		}
	}

	internal static class Sentinel08
	{
		internal static string Invoke(IntelliscanIndicator entity)
		{
			return entity.DataType;
		}
	}

	internal static class GreenLedger
	{
		internal static string Invoke(IntelliscanIndicator entity)
		{
			return entity.Calc;
		}
	}

	internal static class ValueHolder068
	{
		internal static bool Invoke(IntelliscanIndicator entity)
		{
			return entity.IsDefault;
		}
	}

	internal static class Holder035
	{
		internal static ulong Invoke(IntelliscanIndicator entity)
		{
			return entity.Hash;
		}
	}

	internal static class InstanceHolder0802
	{
		internal static void Invoke(IntelliscanIndicator entity, string value)
		{
			entity.Name = value;
		}
	}

	internal static class GreenSlot
	{
		internal static void Invoke(IntelliscanIndicator entity, EIndicatorGroupType value)
		{
			entity.GroupType = value;
		}
	}

	internal static class Sentinel01
	{
		internal static void Invoke(IntelliscanIndicator entity, int value)
		{
			entity.SubGroup = value;
		}
	}

	internal static class CopperBucket
	{
		internal static void Invoke(IntelliscanIndicator entity, int value)
		{
			entity.Ordinal = value;
		}
	}

	internal static class Holder105
	{
		internal static void Invoke(IntelliscanIndicator entity, string value)
		{
			entity.Heading = value;
		}
	}

	internal static class InstanceHolder0852
	{
		internal static void Invoke(IntelliscanIndicator entity, string value)
		{
			entity.DataType = value;
		}
	}

	internal static class RedArchive
	{
		internal static void Invoke(IntelliscanIndicator entity, string value)
		{
			entity.Calc = value;
		}
	}

	internal static class InstanceHolder069
	{
		internal static void Invoke(IntelliscanIndicator entity, bool value)
		{
			entity.IsDefault = value;
		}
	}

	internal static class Marker37
	{
		internal static void Invoke(IntelliscanIndicator entity, string value)
		{
			entity.Indicators = value;
		}
	}

	internal static class ValueHolder044
	{
		internal static void Invoke(IntelliscanIndicator entity, ulong value)
		{
			entity.Hash = value;
		}
	}

	internal static class InstanceHolder007
	{
		internal static void Invoke(IntelliscanIndicator entity, bool value)
		{
			entity.IsValid = value;
		}
	}

	/// <summary>
	/// The texts joined, as the checksum and message lines build them.
	/// </summary>
	internal static class InstanceHolder0892
	{
		internal static string Call(params object[] parts)
		{
			return string.Concat(parts);
		}

		internal static string InvokeStatic(params object[] parts)
		{
			return string.Concat(parts);
		}
	}

	internal static class Holder047
	{
		internal static string Call(ref int number)
		{
			return number.ToString();
		}
	}

	/// <summary>
	/// The key of a user-data entity; the mappers pass it for the ID parameter and column.
	/// </summary>
	internal static class ValueHolder082
	{
		internal static Guid Invoke(UserDataEntity entity)
		{
			return entity.Id;
		}
	}

	/// <summary>
	/// Sets the key of a user-data entity from the first column.
	/// </summary>
	internal static class InstanceHolder1012
	{
		internal static void Invoke(UserDataEntity entity, Guid value)
		{
			entity.Id = value;
		}
	}
}
