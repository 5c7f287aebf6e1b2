/*
 * Prepares the local user-data database before use. The constructor loads the creation script and
 * moves a database file from the older location to the current one when only the older file
 * exists. It then sets the file path and connection options. Startup creates the file when absent,
 * reads the table names and calls CreateAndMigrateSchema. That method runs the creation script
 * when the Media table is missing, seeds a version row of 0, and applies every numbered update
 * above the stored version in ascending order. Startup must therefore run after construction and
 * before other data access.
 */
using DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Utility.Helpers;
using VPModel;
using Shared;
using Type = System.Type;


namespace VPAdo
{
    public class UserDataSchemaManager : SQLiteSchemaManagerBase<SQLiteReadWritePoolingConnectionPolicy>
    {
        /// <summary>
        /// Each table definition is generated from a type and later becomes one numbered schema
        /// update; their order in GetUpdateSchemas fixes their version numbers.
        /// </summary>
        static string UpdateTaskSQL = typeof(IUpdateTask).ToSQLiteTable();
        static string NoteSQL = typeof(Note).ToSQLiteTable();
        static string CategoryTypeSQL = typeof(CategoryType).ToSQLiteTable();


        public UserDataSchemaManager()
        {
            createSchemaQuery = "UserDataSchema.sql".LoadAdoResourceAsString();

            // Runs before dbFilePath is assigned, so a file moved here is the one at the path the
            // manager then uses.
            TryMigrateDBSchema();

            DataSource = ThreadsafeSingleton<PathManager>.Instance.UserDataDatabasePath;

            ConnectionPolicy.DateTimeFormat = System.Data.SQLite.SQLiteDateFormats.ISO8601;
            ConnectionPolicy.SyncMode = System.Data.SQLite.SynchronizationModes.Normal;
            ConnectionPolicy.JournalMode = System.Data.SQLite.SQLiteJournalModeEnum.Default;
        }

        private void TryMigrateDBSchema()
        {
            // see if there is any existing schema in use
            try
            {
                var oldPath = ThreadsafeSingleton<PathManager>.Instance.LegacyUserDataDatabasePath;
                var newPath = ThreadsafeSingleton<PathManager>.Instance.UserDataDatabasePath;

                // Moves only when no current file exists, so an existing current database is never
                // overwritten; any failure is logged and swallowed so construction continues.
                if (!File.Exists(newPath) && File.Exists(oldPath))
                {
                    var dir = new FileInfo(newPath).Directory;

                    File.Move(oldPath, newPath);
                    Debug.WriteLine("SchemaManager: migrated {0} to {1}", oldPath, newPath);

                    try
                    {
                        Directory.Delete(oldPath);
                        Debug.WriteLine("SchemaManager: deleted old directory {0}", oldPath);
                    }
                    catch (Exception ex)
                    {
                        ex.TraceLogException("SchemaManager: unable to delete old directory {0}", oldPath);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.TraceLogException();
            }
        }

		/// <summary>
		/// The calling thread's connection to the user database, held open until disposed.
		/// </summary>
		public ConnectionAccess<System.Data.SQLite.SQLiteConnection> UseConnection()
		{
			return GetConnectionAccess();
		}

		/// <summary>
		/// The calling thread's connection in a transaction that the caller commits; the reads and
		/// writes made on the thread until then join it.
		/// </summary>
		public ConnectionAccess<System.Data.SQLite.SQLiteConnection> UseDatabase()
		{
			return BeginTransaction();
		}

        public void Startup()
        {
            // Only a missing file triggers the path-taking Startup overload; an existing file goes
            // straight to reading tables and checking the schema.
            if (!File.Exists(DataSource))
            {
                CreateDatabase();
            }

            allTables = this.GetTableNames();
            // Every table except Media is listed for lazy loading.
            lazyLoadTables = allTables.Exclude("Media").ToArray();

            InitializeSchema();
        }

        protected override void CreateDatabase()
        {
            Debug.WriteLine("Creating User Database");

            try
            {
                base.CreateDatabase();
            }
            catch (Exception ex)
            {
                ex.TraceLogException("Unable to build data store");
                // Rethrows after logging so callers see that the store could not be built.
                throw;
            }
        }

        private void InitializeSchema()
        {
            try
            {
                CreateAndMigrateSchema();
            }
            catch (Exception ex)
            {
                ex.TraceLogException();
                throw;
            }
        }

        private void InsertFirstVersionRow(int version)
        {
            var table = GetTable("Media");
            var note = table.NewRow();
            note["Version"] = version;
            note["CreateDate"] = DateTime.Now;

            table.Rows.Add(note);
            UpdateTable(table);
        }

        private DataRow GetCurrentSchemaVersionRow()
        {
            // The row with the latest CreateDate holds the current version; the result is null
            // when the table has no rows.
            return GetTable("Media").Select().OrderBy(dr => dr["CreateDate"]).LastOrDefault();
        }

        private void CreateAndMigrateSchema()
        {
            //its not set yet, so we check for existence of table to see if this is first run - table does not exist now
            if (!allTables.Contains("Media"))
            {
                // A missing Media table marks a first run, so the full creation script runs and
                // the table list is reread to include the new tables.
                ExecuteNonQuery(createSchemaQuery);
                allTables = GetTableNames();
            }

            // Create New User Data
            if (GetCurrentSchemaVersionRow() == null)
            {

                // Seeds version 0 so every update numbered 1 and above is applied on a new
                // database.
                InsertFirstVersionRow(0);
            }

            var updateRows = GetUpdateSchemas();

            var currentLocalSchemaVersionRow = GetCurrentSchemaVersionRow();

            if (currentLocalSchemaVersionRow == null)
            {
                throw new InvalidOperationException("No current schema version exists");
            }

            // The version is read as a nullable long; a value of another boxed type or DBNull
            // yields no value and stops migration with an exception.
            var currentLocalSchemaVersion = currentLocalSchemaVersionRow["Version"] as long?;
            if (!currentLocalSchemaVersion.HasValue)
            {
                throw new InvalidOperationException("Current schema version has no value");
            }

            // Example: with stored version 1 and updates 1 to 3, only 2 and then 3 are applied,
            // each as its own command run.
            updateRows.Where(r => r.Version > currentLocalSchemaVersion).OrderBy(r => r.Version).ForEach(r => ApplyUpdate(r));
        }

        private void ApplyUpdate(SchemaUpdate r)
        {
            int ret = ExecuteNonQuery(r.SplitStatements());
        }

        private sealed class SchemaUpdate
        {
            private SchemaUpdate(int ver, string sql)
            {
                Version = ver;
                UpdateSql = sql;
            }

            public int Version { get; private set; }
            public string UpdateSql { get; private set; }

            public List<string> SplitStatements()
            {
                var sqls = UpdateSql.AsList();

                // Appends an insert of this update's version and the current time, to the fraction of
                // a second as the version row's own, so the latest row is the latest update.
                sqls.Add(@"insert into Media (Version, CreateDate) values ({1}, '{0}');".FormatWith(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF"), Version));

                return sqls;
            }

            static int version;

            public static SchemaUpdate Create(string sql)
            {
                // Numbers come from a shared static counter: after ResetCounter the first Create
                // gets 1, the next 2, and so on.
                return new SchemaUpdate(++version, sql);
            }

            internal static void ResetCounter()
            {
                version = 0;
            }
        }

        List<SchemaUpdate> GetUpdateSchemas()
        {
            var list = new List<SchemaUpdate>();
            // Resetting first keeps numbering at 1, 2, 3 on every call; reordering or inserting
            // entries here renumbers later updates, so new ones belong at the end.
            SchemaUpdate.ResetCounter();
            list.Add(SchemaUpdate.Create(CategoryTypeSQL));
            list.Add(SchemaUpdate.Create(NoteSQL));
            list.Add(SchemaUpdate.Create(UpdateTaskSQL));
            return list;
        }
    }


}
