namespace DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Diagnostics;

    /// <summary>
    /// Schema manager for SQLite databases.
    /// </summary>
    /// <typeparam name="TConnectionPolicy">The connection policy type.</typeparam>
    public class SQLiteSchemaManagerBase<TConnectionPolicy> :
        SqlSchemaManager
            <TConnectionPolicy,
            SQLiteConnection,
            SQLiteCommand,
            SQLiteDataReader,
            SQLiteDataAdapter>,
        IDisposable

        where TConnectionPolicy : ConnectionPolicyBase<SQLiteConnection>, new()
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SQLiteSchemaManagerBase()
        {
            tableSchemaQuery = "SELECT name FROM sqlite_master WHERE type = 'table' order by name asc;";
        }

        /// <summary>
        /// Construct a schema manager and prepopulate a list of tables.
        /// </summary>
        /// <param name="tables">The list of tables.</param>
        public SQLiteSchemaManagerBase(List<string> tables)
            : this()
        {
            this.cache = this.DoFetchTables(tables);
        }
        #endregion

        #region Protected Members
        /// <summary>
        /// The query string for creating database.
        /// </summary>
        protected string createSchemaQuery;

        /// <summary>
        /// True if we are in the process of creating a database.
        /// </summary>
        protected bool creatingDatabase;

        /// <summary>
        /// The database password.
        /// </summary>
        protected byte[] databasePassword;

        /// <summary>
        /// Validate that we are working with a valid database.
        /// </summary>
        protected virtual void ValidateFilePath()
        {
            if (this.DataSource == null)
            {
                throw new ArgumentNullException("FilePath");
            }

            if (!this.creatingDatabase && !System.IO.File.Exists(this.DataSource))
            {
                throw new System.IO.FileNotFoundException("The FilePath provided does not seem to exist.", this.DataSource);
            }
        }

        /// <summary>
        /// The column that is not null for a given table.
        /// </summary>
        /// <param name="tableName">The table name.</param>
        protected virtual string NonNullField(string tableName)
        {
            return "Updated";
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Update the database from a given data table.
        /// </summary>
        /// <param name="table">The table to update.</param>
        /// <param name="connection">The database connection.</param>
        private void UpdateTable(DataTable table, SQLiteConnection connection)
        {
            // This section came out of Google. Looks odd, but it gets the job done relatively fast.
            // http://stackoverflow.com/questions/1669536/sqlite3-net-datatable-update-not-working
            string tableName = table.TableName;

            string command = string.Format("SELECT * FROM [{0}] WHERE 1=2", tableName, this.NonNullField(tableName));
            using (var cmd = this.NewCommand(command, connection))
            {
                var tempTable = new DataTable(table.TableName);

                using (var adapter = this.NewSelectAdapter(cmd))
                using (new SQLiteCommandBuilder(adapter))
                {
                    adapter.Fill(tempTable);
                    tempTable = table;
                    adapter.Update(tempTable);
                }
            }
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Close all connections.
        /// </summary>
        public void Close()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Update a datatable (insert).
        /// </summary>
        /// <param name="dataTable">DataTable.</param>
        public void UpdateTable(DataTable dataTable)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();

            using (var access = this.GetConnectionAccess())
            {
                using (var transaction = access.Connection.BeginTransaction())
                {
                    try
                    {
                        UpdateTable(dataTable, access.Connection);
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        Utility.Logging.Log.Error(ex, "UpdateTable failed");
                        transaction.Rollback();
                        throw;
                    }
                }

                stopwatch.Stop();
                Utility.Logging.Log.Diagnostics("Inserted table {0} in data set in {1} milliseconds.", dataTable.TableName, stopwatch.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// Create database.
        /// </summary>
        protected virtual void CreateDatabase()
        {
            if (this.createSchemaQuery == null)
            {
                throw new NullReferenceException("Schema cannot be null when creating the database!");
            }

            this.creatingDatabase = true;

            string directory = System.IO.Path.GetDirectoryName(this.DataSource);
            if (!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }

            this.ExecuteNonQuery(this.createSchemaQuery);

            // if password is specified, set it after creating database
            if (this.databasePassword != null)
            {
                byte[] password = this.databasePassword;
                this.databasePassword = null;

                var connection = this.NewConnection();
                this.databasePassword = password;

                connection.Open();
                connection.ChangePassword(this.databasePassword);
                connection.Close();
            }

            this.creatingDatabase = false;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Create a new connection using the connection policy.
        /// </summary>
        public override SQLiteConnection NewConnection()
        {
            this.ValidateFilePath();

            var connection = this.connectionPolicy.NewConnection();
            if (this.databasePassword != null)
            {
                connection.SetPassword(this.databasePassword);
            }

            return connection;
        }

        /// <summary>
        /// Create a new command from a connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public override SQLiteCommand NewCommand(SQLiteConnection connection)
        {
            return new SQLiteCommand(connection);
        }

        /// <summary>
        /// Create a new command from query and connection.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="connection">The connection.</param>
        public override SQLiteCommand NewCommand(string query, SQLiteConnection connection)
        {
            return new SQLiteCommand(query, connection);
        }

        /// <summary>
        /// Create a new data adapter.
        /// </summary>
        /// <param name="command">The command</param>
        public override SQLiteDataAdapter NewSelectAdapter(SQLiteCommand command)
        {
            return new SQLiteDataAdapter(command);
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">If we are disposing.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
    }
}
