using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Utility.Helpers;

namespace Utility.Logging
{
	/// <summary>
	/// Caller and assembly information for the log.
	/// </summary>
	public static class Reflection
	{
		public enum CallerOption
		{
			None,
			Logging
		}

		static bool IsSkipped(MethodBase method, CallerOption option)
		{
			var type = method.DeclaringType;
			if (type == null)
				return false;
			if (type == typeof(Reflection))
				return true;
			return option == CallerOption.Logging && type.Namespace == typeof(Log).Namespace;
		}

		public static MethodBase CallingMethod(CallerOption option)
		{
			return new StackTrace().GetFrames()?
				.Select(frame => frame.GetMethod())
				.FirstOrDefault(method => method != null && !IsSkipped(method, option));
		}

		public static MethodBase GetCallerMethodInfo(CallerOption option)
		{
			return CallingMethod(option);
		}

		public static string CallerMethodName()
		{
			return CallingMethod(CallerOption.Logging)?.Name ?? string.Empty;
		}

		public static string CallerFullMethodName()
		{
			var method = CallingMethod(CallerOption.Logging);
			if (method == null)
				return string.Empty;
			return method.DeclaringType == null ? method.Name : method.DeclaringType.FullName + "." + method.Name;
		}

		public static Assembly GetCallingAssembly()
		{
			return CallingMethod(CallerOption.Logging)?.DeclaringType?.Assembly ?? Assembly.GetCallingAssembly();
		}

		static Assembly ProductAssembly(Assembly assembly)
		{
			return assembly ?? Assembly.GetEntryAssembly() ?? GetCallingAssembly();
		}

		public static string GetAssemblyCompany(Assembly assembly = null)
		{
			return ProductAssembly(assembly).GetAttribute<AssemblyCompanyAttribute>()?.Company;
		}

		public static string GetAssemblyProduct(Assembly assembly = null)
		{
			return ProductAssembly(assembly).GetAttribute<AssemblyProductAttribute>()?.Product;
		}

		public static string AssemblyProduct
		{
			get { return GetAssemblyProduct(); }
		}

		public static string GetAssemblyName(Assembly assembly = null)
		{
			return ProductAssembly(assembly).GetName().Name;
		}

		public static string GetProductVersion(Assembly assembly = null)
		{
			assembly = ProductAssembly(assembly);
			return assembly.GetAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? assembly.GetName().Version.ToString();
		}

		public static string GetApplicationVersion()
		{
			return ProductAssembly(null).GetName().Version.ToString();
		}
	}
}
