using System;
using System.Linq;

namespace Utility
{
	/// <summary>
	/// The program's command-line parameters, written /name, -name, /name=value or /name:value.
	/// </summary>
	public static class CommandLine
	{
		public static string[] Arguments { get; set; } = Environment.GetCommandLineArgs().Skip(1).ToArray();

		static string Find(string name)
		{
			foreach (var argument in Arguments)
			{
				var text = argument.TrimStart('/', '-');
				var split = text.IndexOfAny(new[] { '=', ':' });
				var key = split < 0 ? text : text.Substring(0, split);
				if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase))
					return split < 0 ? string.Empty : text.Substring(split + 1);
			}
			return null;
		}

		public static bool HasParam(string name)
		{
			return Find(name) != null;
		}

		public static string GetParam(string name)
		{
			return Find(name);
		}
	}
}
