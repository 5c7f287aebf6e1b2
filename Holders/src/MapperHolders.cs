using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using VPModel;

namespace Holders
{
	// One-call forwarders of the mappers. Where the call sites use several method names for one
	// holder (Invoke/InvokeInstance, Call/Create/InvokeStatic), each name makes the same call.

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

		internal static Exception Create()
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

		internal static Exception Create(string message)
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
		internal static long Invoke(SystemEntity entity)
		{
			return entity.Id;
		}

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
		internal static void Invoke(SystemEntity entity, long value)
		{
			entity.Id = value;
		}

		internal static void InvokeInstance(SystemEntity entity, long value)
		{
			entity.Id = value;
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

	/// <summary>
	/// Sets the entity's name from the column after its key.
	/// </summary>
	internal static class Marker14
	{
		internal static void Invoke(Entity entity, string value)
		{
			entity.Name = value;
		}

		internal static void InvokeInstance(Entity entity, string value)
		{
			entity.Name = value;
		}
	}

	/// <summary>
	/// Sets the legacy exchange's other text column, its address.
	/// </summary>
	internal static class SingletonHolder059
	{
		internal static void Invoke(ExchangeVP8 exchange, string value)
		{
			exchange.Url = value;
		}
	}

	internal static class Marker89
	{
		internal static DataTable Call(string name)
		{
			return new DataTable(name);
		}

		internal static DataTable Create(string name)
		{
			return new DataTable(name);
		}
	}

	internal static class InstanceHolder143
	{
		internal static DataColumnCollection Invoke(DataTable table)
		{
			return table.Columns;
		}
	}

	internal static class ValueHolder120
	{
		internal static DataColumn Invoke(DataColumnCollection columns, DataColumn column)
		{
			columns.Add(column);
			return column;
		}
	}

	internal static class Marker28
	{
		internal static DataColumn Call(string name, Type type)
		{
			return new DataColumn(name, type);
		}

		internal static DataColumn Create(string name, Type type)
		{
			return new DataColumn(name, type);
		}
	}

	internal static class VioletLedger
	{
		internal static Type Call(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		internal static Type Create(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}
	}

	internal static class Sentinel18
	{
		internal static DataRowCollection Invoke(DataTable table)
		{
			return table.Rows;
		}
	}

	internal static class SingletonHolder005
	{
		internal static void Invoke(DataRowCollection rows)
		{
			rows.Clear();
		}
	}

	internal static class SingletonHolder112
	{
		internal static DataRow Invoke(DataTable table)
		{
			return table.NewRow();
		}
	}

	internal static class CoralBucket
	{
		internal static void Invoke(DataRowCollection rows, DataRow row)
		{
			rows.Add(row);
		}
	}

	internal static class Sentinel71
	{
		internal static void Invoke(DataRow row, string column, object value)
		{
			row[column] = value;
		}
	}

	internal static class InstanceHolder086
	{
		internal static object Invoke(DataRow row, string column)
		{
			return row[column];
		}
	}

	internal static class InstanceHolder080
	{
		internal static string Invoke(object value)
		{
			return Convert.ToString(value);
		}

		internal static string InvokeInstance(object value)
		{
			return Convert.ToString(value);
		}
	}

	internal static class InstanceHolder0052
	{
		internal static long Call(string value)
		{
			return long.Parse(value);
		}
	}

	internal static class SingletonHolder034
	{
		internal static int Invoke<T>(ICollection<T> items)
		{
			return items.Count;
		}
	}

	internal static class ValueHolder090
	{
		internal static bool Invoke(SqlDataReader reader, int ordinal)
		{
			return reader.IsDBNull(ordinal);
		}
	}

	internal static class SingletonHolder049
	{
		internal static object Invoke(SqlDataReader reader, int ordinal)
		{
			return reader.GetValue(ordinal);
		}
	}

	/// <summary>
	/// The column's whole number, whether the column holds an int or a long.
	/// </summary>
	internal static class VioletSlot
	{
		internal static long Invoke(SqlDataReader reader, int ordinal)
		{
			return Convert.ToInt64(reader.GetValue(ordinal));
		}
	}

	/// <summary>
	/// The entity's name.
	/// </summary>
	internal static class Sentinel65
	{
		internal static string Invoke(Entity entity)
		{
			return entity.Name;
		}

		internal static string InvokeInstance(Entity entity)
		{
			return entity.Name;
		}
	}

	internal static class Holder018
	{
		internal static string Invoke(Market market)
		{
			return market.Symbol;
		}
	}

	internal static class Holder130
	{
		internal static string Invoke(MarketVP8 market)
		{
			return market.Symbol;
		}
	}

	internal static class Marker68
	{
		internal static ExchangeVP8 Invoke(MarketVP8 market)
		{
			return market.Exchange;
		}
	}

	internal static class ValueHolder111
	{
		internal static void Invoke(MarketVP8 market, ExchangeVP8 exchange)
		{
			market.Exchange = exchange;
		}
	}

	internal static class CoralArchive
	{
		internal static Exchange Invoke(Market market)
		{
			return market.Exchange;
		}
	}

	internal static class ValueHolder080
	{
		internal static string Invoke(Exchange exchange)
		{
			return exchange.Name;
		}
	}

	// The call sites compare two names or symbols; the plainest comparisons that fit: equality
	// for ValueHolder091, InstanceHolder0622 and SingletonHolder047, and for Holder052 (called both
	// ways round) that the first begins with the second.
	internal static class ValueHolder091
	{
		internal static bool Call(string first, string second)
		{
			return string.Equals(first, second);
		}
	}

	internal static class InstanceHolder0622
	{
		internal static bool Call(string first, string second)
		{
			return string.Equals(first, second);
		}
	}

	internal static class SingletonHolder047
	{
		internal static bool Call(string first, string second)
		{
			return string.Equals(first, second);
		}
	}

	internal static class Holder052
	{
		internal static bool Invoke(string first, string second)
		{
			return first.StartsWith(second);
		}
	}

	internal static class ValueHolder094
	{
		internal static bool Invoke(Dictionary<string, string> aliases, string key)
		{
			return aliases.ContainsKey(key);
		}
	}

	internal static class Sentinel46
	{
		internal static string Invoke(Dictionary<string, string> aliases, string key)
		{
			return aliases[key];
		}
	}

	/// <summary>
	/// Logs a diagnostic line; the call sites show only a format and its values.
	/// </summary>
	internal static class ValueHolder130
	{
		internal static void Call(string format, object[] args)
		{
			Utility.Logging.Log.Trace(format, args);
		}
	}

	internal static class ValueHolder063
	{
		internal static string Invoke(string text, string oldValue, string newValue)
		{
			return text.Replace(oldValue, newValue);
		}
	}

	internal static class Sentinel63
	{
		internal static string[] Invoke(string text, char[] separators)
		{
			return text.Split(separators);
		}
	}

	internal static class Marker09
	{
		internal static string Invoke(string text, int start, int length)
		{
			return text.Substring(start, length);
		}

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

	internal static class SlateRegistry
	{
		internal static System.Collections.ICollection Invoke(System.Collections.Hashtable table)
		{
			return table.Values;
		}
	}

	internal static class ValueHolder017
	{
		internal static System.Collections.IEnumerator Invoke(System.Collections.IEnumerable items)
		{
			return items.GetEnumerator();
		}
	}

	internal static class RedCache
	{
		internal static bool Invoke(System.Collections.IEnumerator enumerator)
		{
			return enumerator.MoveNext();
		}
	}

	internal static class ValueHolder085
	{
		internal static object Invoke(System.Collections.IEnumerator enumerator)
		{
			return enumerator.Current;
		}
	}

	internal static class Sentinel11
	{
		internal static void Invoke(IDisposable disposable)
		{
			disposable.Dispose();
		}
	}

	internal static class GreenArchive
	{
		internal static int Call(string text)
		{
			return int.Parse(text);
		}
	}

	internal static class Holder061
	{
		internal static bool Call(string text)
		{
			return bool.Parse(text);
		}
	}
}
