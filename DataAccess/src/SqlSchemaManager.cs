using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Utility.Helpers;
using Logging = Utility.Logging;

namespace DataAccess
{
    /// <summary>
    /// Defines an abstract base class for Sql schema managers.
    /// </summary>
    /// <typeparam name="TConnectionPolicy">The type of the connection policy. The type specified should implement <see cref="ConnectionPolicyBase{T}">ConnectionPolicyBase</see>.</typeparam>
    /// <typeparam name="TConnectionType">The type of the connection. The type specified should implement <see cref="IDbConnection"/>.</typeparam>
    /// <typeparam name="TCommandType">The type of the command. The type specified should implement <see cref="IDbCommand"/>.</typeparam>
    /// <typeparam name="TReaderType">The type of the reader. The type specified should implement <see cref="IDataReader"/>.</typeparam>
    /// <typeparam name="TAdapterType">The type of the adapter. The type specified should implement <see cref="IDbDataAdapter"/>.</typeparam>
    public abstract class SqlSchemaManager<TConnectionPolicy, TConnectionType, TCommandType, TReaderType, TAdapterType> : IDisposable
        where TConnectionPolicy : ConnectionPolicyBase<TConnectionType>, new()
        where TConnectionType : class, IDbConnection
        where TCommandType : IDbCommand
        where TReaderType : IDataReader
        where TAdapterType : IDataAdapter
    {
        #region [ Internal Class ]

        /// <summary>
        /// Defines a class that provides thread-safe access to a database connection.
        /// </summary>
        /// <typeparam name="TCT">The type of the connection provided. This type should implement <see cref="IDbConnection"/>.</typeparam>
        public class ConnectionAccess<TCT> : IDisposable
        where TCT : class, IDbConnection
        {
            #region [ Members ]

            // Fields
            private int accessCount;
            private TCT connection;
            private IDbTransaction transaction;

            #endregion

            #region [ Constructors ]

            public ConnectionAccess(TCT connection)
            {
                this.connection = connection;
                this.connection.Open();
                accessCount++;
            }

            #endregion

            #region [ IDisposable ]

            /// <summary>
            /// Releases all the resources used by <see cref="SqlSchemaManager{TConnectionPolicy,TConnectionType,TCommandType,TReaderType,TAdapterType}.ConnectionAccess{TCT}"/> object.
            /// </summary>
            public void Dispose()
            {
                if (--accessCount > 0)
                    return;

                IsDisposed = true;

                if (transaction != null)
                {
                    transaction.Dispose();
                    transaction = null;
                }

                if (connection != null)
                {
                    if (connection.State == ConnectionState.Open)
                        connection.Close();

                    connection.Dispose();
                    connection = null;
                }
            }

            #endregion

            #region [ Properties ]

            internal bool IsDisposed { get; private set; }

            public TCT Connection
            {
                get
                {
                    return connection;
                }
            }

            public bool InTransaction
            {
                get
                {
                    return (transaction != null);
                }
            }

            private IDbTransaction Transaction
            {
                get
                {
                    if (transaction == null)
                        throw new Exception("No transaction active");

                    return transaction;
                }
            }

            #endregion

            #region [ Methods ]

            internal ConnectionAccess<TCT> Access()
            {
                accessCount++;

                return this;
            }

            internal ConnectionAccess<TCT> BeginTransaction()
            {
                if (transaction == null)
                    transaction = connection.BeginTransaction();

                return this;
            }

            public void Commit()
            {
                Transaction.Commit();
                transaction = null;
            }

            public void Rollback()
            {
                Transaction.Rollback();
                transaction = null;
            }

            #endregion
        }

        #endregion

        #region [ Members ]

        // Fields

        /// <summary>
        /// SQL query used to retrieve the list of tables from a database
        /// </summary>
        protected string tableSchemaQuery;

        /// <summary>
        /// A database cache to hold tables
        /// </summary>
        protected DataSet cache;

        /// <summary>
        /// List of table names in the database
        /// </summary>
        protected string[] allTables;

        /// <summary>
        /// Lazy load the tables.
        /// </summary>
        protected string[] lazyLoadTables;

        protected TConnectionPolicy connectionPolicy = new TConnectionPolicy();

        protected char[] namespaceSeparator = new char[] { '.' };

        protected string selectAllQuery = "SELECT * FROM [{0}];";

        protected string selectAllWhereQuery = "SELECT * FROM [{0}] WHERE {1};";

        private readonly Dictionary<int, ConnectionAccess<TConnectionType>> threadConnections;

        private readonly object connectionSync = new object();
        #endregion

        #region [ Constructors ]

        public SqlSchemaManager()
        {
            threadConnections = new Dictionary<int, ConnectionAccess<TConnectionType>>();
        }

        #endregion

        #region [ Properties ]

        public TConnectionPolicy ConnectionPolicy
        {
            get
            {
                return connectionPolicy;
            }
        }

        /// <summary>
        /// Gets the database cache.
        /// </summary>
        public DataSet Cache
        {
            get
            {
                if (cache == null)
                {
                    cache = FetchEagerTables();
                }

                return cache;
            }
        }

        /// <summary>
        /// Gets a database cache table with the name given.
        /// </summary>
        /// <param name="name">the name of the table</param>
        /// <returns></returns>
        public DataTable this[string name]
        {
            get
            {
                if (Cache.Tables[name] == null)
                {
                    GetTable(name);
                }

                return Cache.Tables[name];
            }
        }

        public DataTable this[string name, string where]
        {
            get
            {
                return GetTable(name, where);
            }
        }

        /// <summary>
        /// Gets the names of tables in the database being queried by this instance of <see cref="SqlSchemaManager{TConnectionPolicy,TConnectionType,TCommandType,TReaderType,TAdapterType}"/>.
        /// </summary>
        /// <returns>The names of the tables in the database being queried.</returns>
        public string[] GetTableNames()
        {
            List<string> tableList = new List<string>();

            using (ConnectionAccess<TConnectionType> connAccess = GetConnectionAccess())
            using (TCommandType command = NewCommand(connAccess.Connection))
            {
                command.CommandText = tableSchemaQuery;

                Stopwatch timer = Stopwatch.StartNew();
                using (TReaderType reader = (TReaderType)command.ExecuteReader())
                {
                    // Table name returned will be in the first column which has ordinal position of 0.
                    while (reader.Read())
                    {
                        tableList.Add(reader.GetString(0));
                    }
                }
                timer.Stop();
            }

            return tableList.ToArray();
        }

        /// <summary>
        /// Gets or sets the path of the database file.
        /// </summary>
        public virtual string DataSource
        {
            get
            {
                return connectionPolicy.DataSource;
            }
            set
            {
                // The native SQLite library does not share Mono's mapping of Windows separators (MONO_IOMAP).
                if (!value.Equals(connectionPolicy.DataSource))
                    connectionPolicy.DataSource = value.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// Gets or sets the name or network address of the database server.
        /// </summary>
        public virtual string Server
        {
            get
            {
                return connectionPolicy.Server;
            }
            set
            {
                if (!value.Equals(connectionPolicy.Server))
                    connectionPolicy.Server = value;
            }
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Build a field comparison 
        /// e.g. "Id in (1, 2, 3)"
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        public string BuildFieldCondition(string fieldName, IEnumerable<long> ids, long valueIfNone = -1L)
        {
            // If there are not any ids specified, we don't want to get all the records.
            if (ids.IsNone())
                ids = valueIfNone.AsArray();

            if (ids.Count() == 1)
                return "{0} = {1}".FormatWith(fieldName, ids.First());

            return "{0} in ({1})".FormatWith(fieldName, string.Join(",", ids));
        }

        /// <summary>
        /// Build a field comparison 
        /// e.g. "Name in ('First', 'Second', 'Third')"
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="names"></param>
        /// <returns></returns>
        public string BuildFieldCondition(string fieldName, IEnumerable<string> names, string valueIfNone = "")
        {
            // If there are not any ids specified, we don't want to get all the records.
            if (names.IsNone())
                names = valueIfNone.AsArray();

            if (names.Count() == 1)
                return "{0} = '{1}'".FormatWith(fieldName, (names.First() ?? string.Empty).Replace("'", "''"));

            IEnumerable<string> quotedList = names.Select(n => "'{0}'".FormatWith((n ?? string.Empty).Replace("'", "''")));

            return "{0} in ({1})".FormatWith(fieldName, string.Join(",", quotedList));
        }

        /// <summary>
        /// Gets the table with the specified name from database cache.
        /// </summary>
        /// <param name="name">the name of the table</param>
        /// <returns></returns>
        public DataTable GetTable(string name)
        {
            if (Cache.Tables[name] == null)
            {
                DataTable table = new DataTable(name);

                string selectAllQuery = string.Empty;
                Stopwatch timer = Stopwatch.StartNew();
                {
                    using (ConnectionAccess<TConnectionType> connAccess = GetConnectionAccess())
                    {

                        selectAllQuery = string.Format(this.selectAllQuery, name);
                        using (TCommandType cmd = NewCommand(selectAllQuery, connAccess.Connection))
                        {
                            TReaderType reader = (TReaderType)cmd.ExecuteReader();
                            table.Load(reader);
                        }
                    }
                }
                timer.Stop();

                cache.Tables.Add(table);
            }

            return cache.Tables[name];
        }

        public int ExecuteNonQuery(string sql)
        {
            Stopwatch timer = Stopwatch.StartNew();
            int result = 0;
            {
                using (ConnectionAccess<TConnectionType> connAccess = GetConnectionAccess())
                using (TCommandType cmd = NewCommand(sql, connAccess.Connection))
                {
                    result = cmd.ExecuteNonQuery();
                }
            }
            timer.Stop();
            return result;
        }

        public int ExecuteNonQuery(List<string> multipleSQLQueries)
        {
            int result = 0;
            using (ConnectionAccess<TConnectionType> connAccess = GetConnectionAccess())
            {
                using (var transaction = connAccess.Connection.BeginTransaction())
                {
                    foreach (string sql in multipleSQLQueries)
                    {
                        using (TCommandType cmd = NewCommand(sql, connAccess.Connection))
                        {
                            result = cmd.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
            return result;
        }

        public object[] GetSingleRowValues(string sql)
        {
            using (var timer = Logging.Log.StartTimer("SQL: {0}", sql))
            using (ConnectionAccess<TConnectionType> connAccess = GetConnectionAccess())
            using (TCommandType cmd = NewCommand(sql, connAccess.Connection))
            using (var reader = cmd.ExecuteReader())
            {
                if (!reader.Read())
                    return null;

                object[] values = new object[reader.FieldCount];
                reader.GetValues(values);
                return values;
            }
        }

        public DataTable GetValuesAsTable(string sql)
        {
            using (var timer = Logging.Log.StartTimer("SQL: {0}", sql))
            using (ConnectionAccess<TConnectionType> connAccess = GetConnectionAccess())
            using (TCommandType cmd = NewCommand(sql, connAccess.Connection))
            {
                TAdapterType adapter = NewSelectAdapter(cmd);
                DataSet data = new DataSet();
                adapter.Fill(data);
                return data.Tables[0];
            }

        }

        /// <summary>
        /// Gets the table with the specified name from the database.
        /// </summary>
        /// <param name="name">Name of the table to be retrieved.</param>
        /// <returns>The <see cref="DataTable"/> with the specified name.</returns>
        public DataTable GetTable(string name, string whereClause = null)
        {
            if (whereClause.IsBlank())
            {
                return GetTable(name);
            }

            DataTable table = new DataTable(name);
            string selectQuery = string.Format(this.selectAllQuery, name);
            if (!whereClause.Equals(string.Empty))
                selectQuery = string.Format(selectAllWhereQuery, name, whereClause);

            Stopwatch timer = Stopwatch.StartNew();
            using (ConnectionAccess<TConnectionType> connAccess = GetConnectionAccess())
            using (TCommandType command = NewCommand(selectQuery, connAccess.Connection))
            {
                try
                {
                    TReaderType reader = (TReaderType)command.ExecuteReader();
                    table.Load(reader);
                }
                catch (Exception ex)
                {
                    ex.Data.Add("DBConnectionString", connAccess.Connection.ConnectionString);
                    throw;
                }
            }
            timer.Stop();
            Logging.Log.Diagnostics("Executed '{0}' returning {1} rows in {2} milliseconds.", selectQuery, table.Rows.Count, timer.ElapsedMilliseconds);

            return table;
        }

        /// <summary>
        /// Fetches the tables that are not contained in <see cref="lazyLoadTables"/> from database and
        /// returns a <see cref="DataSet"/> containing those tables.
        /// </summary>
        /// <returns>A <see cref="DataSet"/> containing the specified tables.</returns>
        public DataSet FetchEagerTables()
        {
            IEnumerable<string> tablesToLoad = AllTables.Except(lazyLoadTables.EmptyIfNull());

            return DoFetchTables(tablesToLoad);
        }

        /// <summary>
        /// Fetch all tables from the database and
        /// returns it as a <see cref="DataSet"/> containing those tables.
        /// </summary>
        /// <returns>A <see cref="DataSet"/> containing the specified tables.</returns>
        public DataSet FetchAllTables()
        {
            return DoFetchTables(AllTables);
        }

        public string TableNameFromType(Type type)
        {
            return type.Name.Split(namespaceSeparator).Last();
        }

        protected DataSet DoFetchTables(IEnumerable<string> tableNames)
        {
            CheckTablesExist(tableNames);

            DataSet dataset = new DataSet();

            try
            {
                Stopwatch timer = Stopwatch.StartNew();
                StringBuilder query = new StringBuilder();

                using (ConnectionAccess<TConnectionType> connAccess = GetConnectionAccess())
                {
                    TCommandType command = NewCommand(connAccess.Connection);

                    // Build query to fetch specified tables.
                    foreach (string tableName in tableNames)
                    {
                        string selectAllQuery = string.Format(this.selectAllQuery, tableName);
                        query.Append(selectAllQuery);
                    }

                    command.CommandText = query.ToString();

                    // Fill up the dataset with the results of the query.
                    TAdapterType adapter = NewSelectAdapter(command);
                    adapter.Fill(dataset);

                    // Name all the tables based on the incoming table names.
                    int index = 0;
                    tableNames.ToList().ForEach(tn => dataset.Tables[index++].TableName = tn);
                }
                timer.Stop();
                Logging.Log.Diagnostics("Executed '{0}' returning {1} tables in {2} milliseconds.", query, dataset.Tables.Count, timer.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                Logging.Log.Error(e);
            }

            return dataset;
        }


        /// <summary>
        /// The names of the database's tables, read from it when they are not known yet.
        /// </summary>
        private string[] AllTables
        {
            get
            {
                if (allTables.IsNone())
                    allTables = GetTableNames();

                return allTables;
            }
        }

        /// <summary>
        /// Checks whether each table in tableNames exists.
        /// Throws an exception if any of them does not.
        /// </summary>
        private void CheckTablesExist(IEnumerable<string> tableNames)
        {
            tableNames
                .Except(AllTables)
                .FirstOrDefault()
                .IfAssigned(tn =>
                {
                    throw new InvalidOperationException("{0} table does not exist in the database.".FormatWith(tn));
                });
        }

        /// <summary>
        /// Releases the unmanaged resources used by this instance and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Dispose managed resources.
            if (disposing)
            {
                if (cache != null)
                {
                    cache.Dispose();
                    cache = null;
                }
            }
        }

        public abstract TConnectionType NewConnection();

        public abstract TCommandType NewCommand(TConnectionType connection);

        public abstract TCommandType NewCommand(string query, TConnectionType connection);

        public abstract TAdapterType NewSelectAdapter(TCommandType command);

        ~SqlSchemaManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void ClearTableCache()
        {
            cache = null;
            cache = FetchEagerTables();
        }

        public ConnectionAccess<TConnectionType> BeginTransaction()
        {
            ConnectionAccess<TConnectionType> access = GetConnectionAccess();
            access.BeginTransaction();
            return access;
        }

        protected internal ConnectionAccess<TConnectionType> GetConnectionAccess()
        {
            lock (connectionSync)
            {
                threadConnections
                    .Where(tc => tc.Value.IsDisposed)
                    .Select(tc => tc.Key)
                    .ToList()
                    .ForEach(tid => threadConnections.Remove(tid));

                ConnectionAccess<TConnectionType> connection = threadConnections.ItemWithKeyOrDefault(Thread.CurrentThread.ManagedThreadId);

                if (connection != null)
                    return connection.Access();

                return threadConnections[Thread.CurrentThread.ManagedThreadId] = new ConnectionAccess<TConnectionType>(NewConnection());
            }
        }
        #endregion
    }
}
