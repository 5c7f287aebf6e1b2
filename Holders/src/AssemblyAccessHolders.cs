using System;
using System.Reflection;
using System.Runtime.InteropServices;
using VPModel;

namespace Holders
{
	// AssemblyAccess's forwarders: the strong-name check's framework calls, and the category
	// mapper's members (after the key and the name: CategoryTypeId, Ordinal and Hash; a loaded
	// category is valid and not licensed).

	internal static class AmberLocker
	{
		internal static Type InvokeStatic(string typeName)
		{
			return Type.GetType(typeName);
		}
	}

	internal static class IvoryRegistry
	{
		internal static Version InvokeStatic()
		{
			return Environment.Version;
		}
	}

	internal static class AmberShelf
	{
		internal static int InvokeInstance(Version version)
		{
			return version.Major;
		}
	}

	internal static class InstanceHolder0742
	{
		internal static byte[] InvokeStatic(string text)
		{
			return Convert.FromBase64String(text);
		}
	}

	internal static class InstanceHolder0332
	{
		internal static Assembly InvokeStatic()
		{
			return Assembly.GetExecutingAssembly();
		}
	}

	internal static class Marker51
	{
		internal static AssemblyName InvokeInstance(Assembly assembly)
		{
			return assembly.GetName();
		}
	}

	internal static class CoralRegistry
	{
		internal static byte[] InvokeInstance(AssemblyName name)
		{
			return name.GetPublicKeyToken();
		}
	}

	internal static class JadeVault
	{
		internal static string InvokeInstance(AssemblyName name)
		{
			return name.FullName;
		}
	}

	internal static class InstanceHolder077
	{
		internal static string InvokeInstance(Assembly assembly)
		{
			return assembly.CodeBase;
		}
	}

	internal static class InstanceHolder063
	{
		internal static string InvokeStatic(string format, params object[] args)
		{
			return string.Format(format, args);
		}
	}

	internal static class SingletonHolder024
	{
		internal static string InvokeInstance(Exception exception)
		{
			return exception.Message;
		}
	}

	// The failure's second piece, in parentheses: the plainest that fits, its type's name.
	internal static class InstanceHolder016
	{
		internal static Type InvokeInstance(Exception exception)
		{
			return exception.GetType();
		}
	}

	internal static class ValueHolder083
	{
		internal static string InvokeInstance(Type type)
		{
			return type.Name;
		}
	}

	internal static class Holder015
	{
		internal static string InvokeStatic(string first, string second)
		{
			return string.Concat(first, second);
		}
	}

	internal static class Marker12
	{
		internal static bool InvokeStatic(IntPtr first, IntPtr second)
		{
			return first != second;
		}
	}

	internal static class InstanceHolder033
	{
		internal static object InvokeStatic(IntPtr pointer)
		{
			return Marshal.GetObjectForIUnknown(pointer);
		}
	}

	internal static class SingletonHolder118
	{
		internal static int InvokeStatic(IntPtr pointer)
		{
			return Marshal.Release(pointer);
		}
	}

	internal static class SilverPool
	{
		internal static int InvokeStatic(object comObject)
		{
			return Marshal.ReleaseComObject(comObject);
		}
	}

	internal static class ValueHolder046
	{
		internal static long InvokeInstance(Category category)
		{
			return category.CategoryTypeId;
		}
	}

	internal static class SingletonHolder023
	{
		internal static int InvokeInstance(Category category)
		{
			return category.Ordinal;
		}
	}

	internal static class InstanceHolder0872
	{
		internal static ulong InvokeInstance(Category category)
		{
			return category.Hash;
		}
	}

	internal static class Holder142
	{
		internal static void InvokeInstance(Category category, long value)
		{
			category.CategoryTypeId = value;
		}
	}

	internal static class Holder012
	{
		internal static void InvokeInstance(Category category, bool value)
		{
			category.IsLicensed = value;
		}
	}

	internal static class Sentinel74
	{
		internal static void InvokeInstance(Category category, int value)
		{
			category.Ordinal = value;
		}
	}

	internal static class Sentinel10
	{
		internal static void InvokeInstance(Category category, ulong value)
		{
			category.Hash = value;
		}
	}

	internal static class SingletonHolder035
	{
		internal static void InvokeInstance(Category category, bool value)
		{
			category.IsValid = value;
		}
	}
}
