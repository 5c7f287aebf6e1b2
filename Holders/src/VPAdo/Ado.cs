using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Linq;
using DataAccess;
using VPModel;

namespace VPAdo
{
	/// <summary>
	/// The program's one door to its data: the bars database (BarManager), the start data
	/// (NonVolatileData), the user data (UserDataManager and the user-data reads and writes), the
	/// model's lists (Cache) and the commands of the entity mappers.
	/// </summary>
	public sealed partial class Ado
	{
		private static readonly Ado instance = new Ado();
		private readonly object syncRoot = new object();
		private BarsSchemaManager barManager;
		private TradeSharkSchemaReader nonVolatileData;
		private UserDataSchemaManager userDataManager;
		private readonly AdoCache cache = new AdoCache();

		private Ado()
		{
		}

		public static Ado Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Seconds a mapper's command may run; the SqlCommand default.
		/// </summary>
		public static int CommandTimeout
		{
			get { return 30; }
		}

		public AdoCache Cache
		{
			get { return cache; }
		}

		public BarsSchemaManager BarManager
		{
			get
			{
				lock (syncRoot)
				{
					if (barManager == null)
					{
						barManager = new BarsSchemaManager();
					}
					return barManager;
				}
			}
		}

		public TradeSharkSchemaReader NonVolatileData
		{
			get
			{
				lock (syncRoot)
				{
					if (nonVolatileData == null)
					{
						nonVolatileData = new TradeSharkSchemaReader();
					}
					return nonVolatileData;
				}
			}
		}

		/// <summary>
		/// The user-data database, made and brought to the current schema on first use.
		/// </summary>
		public UserDataSchemaManager UserDataManager
		{
			get
			{
				lock (syncRoot)
				{
					if (userDataManager == null)
					{
						UserDataSchemaManager manager = new UserDataSchemaManager();
						manager.Startup();
						userDataManager = manager;
					}
					return userDataManager;
				}
			}
		}

		/// <summary>
		/// True once the user-data database is open.
		/// </summary>
		public bool IsConnected
		{
			get { return userDataManager != null; }
		}

		/// <summary>
		/// A stored-procedure command on the connection and transaction, its parameters taken from
		/// the procedure and given the values in order.
		/// </summary>
		public SqlCommand CreateCommand(SqlConnection connection, SqlTransaction transaction, string procedureName, params object[] values)
		{
			SqlCommand command = new SqlCommand(procedureName, connection, transaction);
			command.CommandType = CommandType.StoredProcedure;
			command.CommandTimeout = CommandTimeout;
			SqlCommandBuilder.DeriveParameters(command);
			int index = 0;
			foreach (SqlParameter parameter in command.Parameters)
			{
				if (parameter.Direction == ParameterDirection.ReturnValue || index >= values.Length)
				{
					continue;
				}
				parameter.Value = values[index++] ?? DBNull.Value;
			}
			return command;
		}

		/// <summary>
		/// The user-data rows of T's table that match the condition ("WHERE ..." with @p0, @p1,
		/// ... for the values; null or empty for all rows).
		/// </summary>
		public IEnumerable<T> GetUserData<T>(string condition, params object[] values) where T : UserDataEntity, new()
		{
			List<T> items = new List<T>();
			foreach (DataRow row in ReadTable(typeof(T), condition, values).Rows)
			{
				T item = new T();
				item.CopyFrom(row);
				items.Add(item);
			}
			return items;
		}

		public T GetUserDataItem<T>(string condition, params object[] values) where T : UserDataEntity, new()
		{
			return GetUserData<T>(condition, values).FirstOrDefault();
		}

		/// <summary>
		/// As GetUserData; a WorkspaceId in the condition also finds the rows of a table that has
		/// none (charts, grids, reports and what hangs from them) through the view they belong to.
		/// </summary>
		public IEnumerable<T> ExecuteQuery<T>(string condition, params object[] values) where T : UserDataEntity, new()
		{
			Dictionary<string, Type> parents = new Dictionary<string, Type> { { "ViewId", typeof(View) }, { "ChartId", typeof(Chart) }, { "GridId", typeof(Grid) }, { "ReportId", typeof(Report) } };
			Type type = typeof(T);
			string path = string.Empty;
			string close = string.Empty;
			DataColumnCollection columns;
			while (!(columns = ReadTable(type, "WHERE 1=2").Columns).Contains("WorkspaceId"))
			{
				string parent = parents.Keys.First(columns.Contains);
				type = parents[parent];
				path += string.Format("{0} IN (SELECT Id FROM [{1}] WHERE ", parent, UserDataManager.TableNameFromType(type));
				close += ")";
			}
			return GetUserData<T>(path.Length == 0 ? condition : condition.Replace("WHERE ", "WHERE " + path) + close, values);
		}

		/// <summary>
		/// Stores the item in T's table: its row is replaced when one with its Id exists, else added.
		/// </summary>
		public void WriteUserDataItem<T>(T item) where T : UserDataEntity
		{
			WriteUserData<T>(new T[] { item });
		}

		public void WriteUserData<T>(IEnumerable<T> items) where T : UserDataEntity
		{
			DataTable table = ReadTable(typeof(T), "WHERE 1=2");
			table.PrimaryKey = new DataColumn[] { table.Columns["Id"] };
			foreach (T item in items)
			{
				DeleteUserData<T>(item.Id);
				item.AddToTable(table);
			}
			UserDataManager.UpdateTable(table);
		}

		public void Insert<T>(T entity) where T : UserDataEntity
		{
			// A new row gets its Id here when its entity has none yet (a new Scan).
			if (entity.Id == Guid.Empty)
			{
				entity.Id = Guid.NewGuid();
			}
			WriteUserDataItem<T>(entity);
		}

		public bool DeleteUserData<T>(Guid id) where T : UserDataEntity
		{
			string sql = string.Format("DELETE FROM [{0}] WHERE Id=@p0", UserDataManager.TableNameFromType(typeof(T)));
			using (var access = UserDataManager.UseConnection())
			using (SQLiteCommand command = UserDataManager.NewCommand(sql, access.Connection))
			{
				command.Parameters.AddWithValue("@p0", id);
				return command.ExecuteNonQuery() > 0;
			}
		}

		public void ClearTableCache()
		{
			UserDataManager.ClearTableCache();
		}

		/// <summary>
		/// The user-data entities of the type keyed by Id: all of them for Guid.Empty, else the one
		/// with that Id (its only caller passes Guid.Empty).
		/// </summary>
		public Hashtable Select(Type entityType, Guid id)
		{
			Hashtable entities = new Hashtable();
			DataTable table = id == Guid.Empty ? ReadTable(entityType, null) : ReadTable(entityType, "WHERE Id=@p0", id);
			foreach (DataRow row in table.Rows)
			{
				UserDataEntity entity = (UserDataEntity)Activator.CreateInstance(entityType);
				entity.CopyFrom(row);
				entities.Add(entity.Id, entity);
			}
			return entities;
		}

		/// <summary>
		/// Closes the databases.
		/// </summary>
		public void Cleanup()
		{
			lock (syncRoot)
			{
				if (userDataManager != null)
				{
					userDataManager.Close();
					userDataManager = null;
				}
				if (nonVolatileData != null)
				{
					nonVolatileData.Close();
					nonVolatileData = null;
				}
				if (barManager != null)
				{
					barManager.Close();
					barManager = null;
				}
			}
		}

		private DataTable ReadTable(Type type, string condition, params object[] values)
		{
			string tableName = UserDataManager.TableNameFromType(type);
			string sql = string.Format("SELECT * FROM [{0}] {1}", tableName, condition ?? string.Empty);
			DataTable table = new DataTable(tableName);
			using (var access = UserDataManager.UseConnection())
			using (SQLiteCommand command = UserDataManager.NewCommand(sql, access.Connection))
			{
				for (int i = 0; i < values.Length; i++)
				{
					command.Parameters.AddWithValue("@p" + i, values[i]);
				}
				using (SQLiteDataAdapter adapter = UserDataManager.NewSelectAdapter(command))
				{
					adapter.Fill(table);
				}
			}
			return table;
		}
	}
}
