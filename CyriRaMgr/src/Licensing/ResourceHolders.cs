using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Licensing
{
	internal static class InstanceHolder094
	{
		internal static ResourceManager CreateResourceManager(string baseName, Assembly assembly)
		{
			return new ResourceManager(baseName, assembly);
		}
	}

	internal static class Sentinel81
	{
		internal static Assembly GetAssembly(Type type)
		{
			return type.Assembly;
		}
	}

	internal static class StaticHolder034
	{
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}
	}

	internal static class StaticHolder040
	{
		internal static string GetString(ResourceManager resourceManager, string name, CultureInfo culture)
		{
			return resourceManager.GetString(name, culture);
		}
	}
}
