using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.InteropServices;
using VPModel;

namespace Holders
{
	// AssemblyAccess's forwarders: the strong-name check's framework calls, the category
	// mapper's parameters, texts and exceptions (where the call sites use several method names for
	// one holder, Invoke/InvokeInstance, Call/InvokeStatic, each name makes the same call), and its
	// members (after the key and the name: CategoryTypeId, Ordinal and Hash; a loaded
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

	/// <summary>
	/// The command's parameter of that name.
	/// </summary>
	internal static class ValueHolder058
	{
		internal static SqlParameter Invoke(SqlParameterCollection parameters, string name)
		{
			return parameters[name];
		}

		internal static SqlParameter InvokeInstance(SqlParameterCollection parameters, string name)
		{
			return parameters[name];
		}
	}

	/// <summary>
	/// Sets the parameter's value.
	/// </summary>
	internal static class Holder025
	{
		internal static void Invoke(SqlParameter parameter, object value)
		{
			parameter.Value = value;
		}

		internal static void InvokeInstance(SqlParameter parameter, object value)
		{
			parameter.Value = value;
		}
	}

	/// <summary>
	/// The error thrown where a mapper does not support an operation.
	/// </summary>
	internal static class ValueHolder002
	{
		internal static Exception Call()
		{
			return new NotSupportedException();
		}

		internal static Exception InvokeStatic()
		{
			return new NotSupportedException();
		}
	}

	/// <summary>
	/// The error thrown with a message, as the plain mappers throw for a wrong entity.
	/// </summary>
	internal static class ValueHolder042
	{
		internal static Exception Call(string message)
		{
			return new InvalidOperationException(message);
		}

		internal static Exception InvokeStatic(string message)
		{
			return new InvalidOperationException(message);
		}
	}

	/// <summary>
	/// The key of a system entity; the mappers pass it for the ID parameter and compare market ids
	/// with it.
	/// </summary>
	internal static class Sentinel29
	{
		internal static long InvokeInstance(SystemEntity entity)
		{
			return entity.Id;
		}
	}

	/// <summary>
	/// Sets the key of a system entity from the first column.
	/// </summary>
	internal static class InstanceHolder0162
	{
		internal static void InvokeInstance(SystemEntity entity, long value)
		{
			entity.Id = value;
		}
	}

	/// <summary>
	/// Sets the entity's name from the column after its key.
	/// </summary>
	internal static class Marker14
	{
		internal static void InvokeInstance(Entity entity, string value)
		{
			entity.Name = value;
		}
	}

	internal static class InstanceHolder080
	{
		internal static string InvokeInstance(object value)
		{
			return Convert.ToString(value);
		}
	}

	/// <summary>
	/// The entity's name.
	/// </summary>
	internal static class Sentinel65
	{
		internal static string InvokeInstance(Entity entity)
		{
			return entity.Name;
		}
	}

	internal static class Marker09
	{
		internal static string InvokeInstance(string text, int start, int length)
		{
			return text.Substring(start, length);
		}
	}

	internal static class InstanceHolder1242
	{
		internal static int InvokeInstance(string text, char value)
		{
			return text.IndexOf(value);
		}
	}

}
