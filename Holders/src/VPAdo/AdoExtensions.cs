using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Utility.Logging;

namespace VPAdo
{
	/// <summary>
	/// Helpers of the user-data schema: its script from the resources, table definitions from
	/// types, and exception logging.
	/// </summary>
	internal static class AdoExtensions
	{
		/// <summary>
		/// Reads a text resource embedded in this assembly under the given file name; the empty
		/// string when there is none.
		/// </summary>
		internal static string LoadAdoResourceAsString(this string fileName)
		{
			Assembly assembly = typeof(AdoExtensions).Assembly;
			string resourceName = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(fileName, StringComparison.OrdinalIgnoreCase));
			if (resourceName == null)
			{
				return string.Empty;
			}
			using (Stream stream = assembly.GetManifestResourceStream(resourceName))
			using (StreamReader reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// A CREATE TABLE statement for the type: the table is named after the type, with one
		/// column for each public read-write property of a plain type, Id as the primary key.
		/// </summary>
		internal static string ToSQLiteTable(this Type type)
		{
			List<string> columns = new List<string>();
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				string columnType = SQLiteColumnType(property.PropertyType);
				if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0 || columnType == null)
				{
					continue;
				}
				string column = string.Format("[{0}] {1}", property.Name, columnType);
				if (property.Name == "Id")
				{
					column += " PRIMARY KEY";
				}
				columns.Add(column);
			}
			StringBuilder sql = new StringBuilder();
			sql.AppendFormat("CREATE TABLE [{0}] ({1});", type.Name, string.Join(", ", columns));
			return sql.ToString();
		}

		/// <summary>
		/// The declared column type from which System.Data.SQLite reads back the property's own
		/// type (or one UserDataEntity.CopyFrom converts); null for types kept out of the table.
		/// </summary>
		private static string SQLiteColumnType(Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (type.IsEnum || type == typeof(int) || type == typeof(long))
			{
				return "INTEGER";
			}
			if (type == typeof(short))
			{
				return "SMALLINT";
			}
			if (type == typeof(byte))
			{
				return "TINYINT";
			}
			if (type == typeof(bool))
			{
				return "BOOLEAN";
			}
			if (type == typeof(float) || type == typeof(double))
			{
				return "REAL";
			}
			if (type == typeof(string) || type == typeof(ulong))
			{
				return "TEXT";
			}
			if (type == typeof(Guid))
			{
				return "GUID";
			}
			if (type == typeof(DateTime))
			{
				return "DATETIME";
			}
			if (type == typeof(byte[]))
			{
				return "BLOB";
			}
			return null;
		}

		/// <summary>
		/// Logs the exception, with the message when one is given.
		/// </summary>
		internal static void TraceLogException(this Exception ex, string format = null, params object[] args)
		{
			if (format == null)
			{
				Log.Error(ex);
			}
			else
			{
				Log.Error(ex, format, args);
			}
		}
	}
}
