/*
 * Stores price and sentiment bars in a local SQLite file with a single PBar table, unique per
 * duration, symbol and start time. The constructor moves a database left at an older path, sets
 * the file path and journal options, then checks the file and rebuilds it if the check fails.
 * Startup must be called afterwards; it loads the table list and starts a timer that deletes bars
 * past a per-duration age, when AllowPurge is set. Bulk writes go through FastBarSymbolInsert,
 * which keeps one connection and transaction open across calls until FastBarSymbolInsertClose
 * commits them or FastBarSymbolCancelTransaction rolls them back.
 */
namespace DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading;

    using DataModel;

    using Microsoft.Win32;

    using Shared;

    using Utility.Helpers;
    using Utility.Logging;

    /// <summary>
    /// Database for price and sentiment bars.
    /// </summary>
    public class BarsSchemaManager : SQLiteSchemaManagerBase<SQLiteReadWritePoolingConnectionPolicy>
    {
        #region Fields
        /// <summary>
        /// Was this a new database?
        /// </summary>
        private bool newDatabase;

        /// <summary>
        /// Encryption key for the database.
        /// </summary>
        private byte[] encryptionKey;

        /// <summary>
        /// Timer used to purge historical bars from database.
        /// </summary>
        private Timer purgeTimer;

        /// <summary>
        /// Whether or not the purge routine is running.
        /// </summary>
        private bool purgeIsRunning;

        /// <summary>
        /// Special connection for high speed insert
        /// </summary>
        private SQLiteConnection fastBarConnection;

        /// <summary>
        /// Special transaction for high speed insert
        /// </summary>
        private SQLiteTransaction fastBarTransaction;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public BarsSchemaManager()
        {
            // The schema has to be assigned before VerifyDatabaseIntegrity runs below, because the
            // base CreateDatabase throws when createSchemaQuery is null. The unique index on
            // Duration, SymbolId and StartTime rejects a second row for the same bar, so writers
            // must delete a slot before inserting into it again.
            createSchemaQuery =
            "CREATE TABLE [PBar] \r\n                " +
            "([SymbolId] INTEGER NOT NULL,\r\n                " +
            "[Duration] INTEGER NOT NULL,\r\n                " +
            "[StartTime] INTEGER DEFAULT '0' NOT NULL,\r\n\r\n                " +

            "[Open] float,\r\n                " +
            "[High] float,\r\n                " +
            "[Low] float,\r\n                " +
            "[Close] float,\r\n                " +
            "[Volume] float,\r\n                " +
            "[OpenInterest] float,\r\n\r\n                " +

            "[PHigh] float,\r\n                " +
            "[PLow] float,\r\n                " +
            "[PTypical] float,\r\n                " +
            "[PStrength] float,\r\n                " +
            "[PTypical2] float,\r\n                " +
            "[PTypical3] float,\r\n                " +
            "[PRelativeStrength] float,\r\n\r\n                " +

            "[Mark] INT DEFAULT '0' NOT NULL);\r\n                " +

            "CREATE UNIQUE INDEX [IDX_SymbolDurationStartTime] ON [PBar]([Duration] ASC, [SymbolId] ASC, [StartTime] ASC);\r\n                " +
            "--CREATE INDEX [IDX_StartTime] ON [PBar]([Duration]  ASC, [StartTime]  ASC);\r\n                ";

            // Move PreviosBarsDB in Config folder to %ApplicationData%\StockTouch which the reset option deletes
            this.EnsurePreviousVersionDatabaseMoved();

            // The move has to run before this, so the file it copies is already at this path when
            // the integrity check looks for it.
            this.DataSource = ThreadsafeSingleton<PathManager>.Instance.BarsDatabasePath;
            // System.Data.SQLite 2.0 over a stock SQLite has no encryption (sqlite3_key), so the bars cache is kept unencrypted.
            // this.databasePassword = this.EncryptionKey;

            this.ConnectionPolicy.SyncMode = SynchronizationModes.Normal;
            // The connection policy reads SyncMode and JournalMode each time it builds a
            // connection string, so both must be set before the first connection, which
            // VerifyDatabaseIntegrity opens. Memory journaling keeps the rollback journal in RAM
            // rather than in a file beside the database.
            this.ConnectionPolicy.JournalMode = SQLiteJournalModeEnum.Memory;

            // Leaves the object with either a readable PBar table or a newly created database; a
            // failed check triggers Reset.
            this.VerifyDatabaseIntegrity();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~BarsSchemaManager()
        {
            // Commits any bulk insert transaction still open when the object is finalized, then
            // closes its connection.
            this.FastBarSymbolInsertClose();
        }
        
        /// <summary>
        /// Moves the PreviousBarsDatabasePath db to BarsDatabasePath
        /// </summary>
        private void EnsurePreviousVersionDatabaseMoved()
        {
            // Any failure is logged and swallowed, so construction goes on with whatever file
            // exists at the new path.
            try
            {
                var previousDbPath = ThreadsafeSingleton<PathManager>.Instance.PreviousBarsDatabasePath;
                var dbPath = ThreadsafeSingleton<PathManager>.Instance.BarsDatabasePath;

                var dbDirectory = Path.GetDirectoryName(dbPath);
                // The copy happens only when the target directory is missing and the old file
                // exists. Once the directory has been created, later runs skip this block even if
                // an old file reappears.
                if (!Directory.Exists(dbDirectory) && File.Exists(previousDbPath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(dbPath));

                    // File.Copy without overwrite throws if the target exists; the outer catch
                    // then logs it and the old file is left in place.
                    File.Copy(previousDbPath, dbPath);
                    Log.Info("Copied bars database from {0} to {1}", previousDbPath, dbPath);

                    // The delete has its own catch, so a locked old file is logged while the
                    // completed copy stays in use.
                    try
                    {
                        File.Delete(previousDbPath);
                        Log.Info("Deleted bars database from {0}", previousDbPath);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "Failed to remove bars database from {0}", previousDbPath);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to move bars database.");
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Encryption key for the database.
        /// </summary>
        public byte[] EncryptionKey
        {
            get
            {
                // The key is built once and cached; every later read returns the same array.
                if (this.encryptionKey == null)
                {
                    try
                    {
                        string key = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Cryptography";
                        string value = "MachineGuid";

                        // Registry.GetValue returns null when the value is missing, which sends
                        // the code to the config-file route.
                        object result = Registry.GetValue(key, value, null);

                        if (result != null)
                        {
                            // The machine GUID string is turned into bytes by Functions.GetBytes,
                            // so the key differs from machine to machine.
                            this.encryptionKey = Functions.GetBytes(result.ToString());
                        }
                        else
                        {
                            // would be better with actual Guid
                            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                            var settingName = "barsKey";
                            // Reuses a key stored earlier in appSettings as Base64, so the
                            // config-file route gives the same key on each run.
                            if (config.AppSettings.Settings[settingName] != null &&
                                  !string.IsNullOrEmpty(config.AppSettings.Settings[settingName].Value))
                            {
                                System.Configuration.KeyValueConfigurationElement keyValueElement = (System.Configuration.KeyValueConfigurationElement)config.AppSettings.Settings[settingName];
                                this.encryptionKey = Convert.FromBase64String(keyValueElement.Value);
                            }
                            else
                            {
                                // First use with no stored key: 30 random bytes are generated and
                                // saved to the exe config, so later runs read the same value back.
                                byte[] secret = new byte[30];
                                using (var rand = new RNGCryptoServiceProvider())
                                {
                                    rand.GetBytes(secret);
                                }

                                config.AppSettings.Settings.Add(settingName, Convert.ToBase64String(secret));
                                config.Save(System.Configuration.ConfigurationSaveMode.Full);
                                this.encryptionKey = secret;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "Cant find EncryptionKey");
                        // Any exception in the lookup, such as being unable to read or save the
                        // config, falls back to a fixed constant key after logging.
                        this.encryptionKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
                    }
                }

                return this.encryptionKey;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Called at the end of the client startup.
        /// </summary>
        public void Startup()
        {
            // lazyLoadTables and allTables belong to the base class; the table list is read here
            // so the base knows PBar exists.
            lazyLoadTables = new string[0];
            allTables = this.GetTableNames();

            this.InitializePurge();
        }

        /// <summary>
        /// Initializes the purge routine that will delete old bars.
        /// </summary>
        private void InitializePurge()
        {
            // The first purge runs 60 seconds after Startup and then every 3 hours on a
            // thread-pool thread; each run returns at once unless AllowPurge is true.
            this.purgeTimer = new Timer(OnPurgeTimer, null, TimeSpan.FromSeconds(60), TimeSpan.FromHours(3));
        }

        /// <summary>
        /// Verify the integrity of the database.
        /// </summary>
        private void VerifyDatabaseIntegrity()
        {
            SQLiteConnection connection = null;

            try
            {
                // A missing file is not an error: the schema is created and no probe is needed.
                if (!File.Exists(this.DataSource))
                {
                    Log.Trace("BarsSchemaManager database file did not exist on startup");
                    this.CreateDatabase();
                    return;
                }

                connection = NewConnection();
                connection.Open();

                // A probe query on PBar; a corrupt file or a missing table throws here and leads
                // to the reset below.
                GetValuesAsTable("SELECT SymbolId FROM PBar LIMIT 1");

                connection.Close();
            }
            catch (Exception ex)
            {
                // The connection may have failed to open, or the probe may have thrown after it
                // opened; in both cases it is closed before the file is deleted.
                if (connection != null)
                {
                    connection.Close();
                }

                Log.Error(ex, "BarsSchemaManager database failed VerifyDatabaseIntegrity check. Resetting database.");
                // Reset deletes and recreates the file, so every cached bar is lost when the check
                // fails.
                this.Reset();
            }
        }

        /// <summary>
        /// Called periodically to purge old data from the database.
        /// </summary>
        /// <param name="state">null.</param>
        private void OnPurgeTimer(object state)
        {
            // Log.NamedThread is used in a using block so the timer thread carries a name in log
            // output for the length of the purge.
            using (Log.NamedThread("OnPurgeTimer"))
            {
                this.PurgeOldRecords();
            }
        }

        /// <summary>
        /// Deletes old entries from the pbar table, and executes VACUUM to reduce the file size,
        /// </summary>
        private void PurgeOldRecords()
        {
            // Timer ticks arrive before AllowPurge is set to true return without touching the
            // database.
            if (!this.AllowPurge)
            {
                return;
            }

            // prevent multiple purge at the same time
            if (this.purgeIsRunning)
            {
                // The flag makes a tick return early when the previous purge, which may be slow
                // because of VACUUM, is still running.
                return;
            }

            this.purgeIsRunning = true;

            try
            {
                // get list of bar durations
                var tableDuration = GetValuesAsTable("SELECT DISTINCT Duration from PBar");
                // Durations are handled one by one because each has its own retention period.
                foreach (var oBar in tableDuration.Select())
                {
                    // SQLite returns INTEGER columns as Int64, so the value is unboxed as long
                    // before being narrowed to the enum.
                    var duration = (BarDuration)(byte)(long)oBar[0];

                    // Example: for Minute bars the cutoff is 14 days before now in local time,
                    // converted into the same integer key format as StartTime.
                    int startTime = Entity.ConvertDateToKey(GetPurgeDate(duration));

                    // get list of symbols
                    string queryTableBar = StringHelper.FormatWith("SELECT DISTINCT SymbolId from PBar WHERE Duration = {0}", (int)duration);
                    var tableBar = GetValuesAsTable(queryTableBar);

                    foreach (var oSymbol in tableBar.Select())
                    {
                        long symbolId = (long)oSymbol[0];
                        
                        // delete bars for the duration and symbolid
                        string queryDelete = StringHelper.FormatWith("DELETE FROM PBar WHERE Duration = {0} AND SymbolId = {1} AND StartTime < {2}", (int)duration, symbolId, startTime);
                        
                        // Deletes all bars of this symbol and duration that begin before the
                        // cutoff; the return value is the number of rows removed.
                        int bars = this.ExecuteNonQuery(queryDelete);
                        // After trimming, the oldest bar left becomes the start of the stored
                        // range and is tagged with RangeMark.Start. When nothing was deleted the
                        // existing marks are left as they were.
                        if (bars > 0)
                        {
                            // set Mark == 1 for the first bar
                            string queryMark = StringHelper.FormatWith(
                                    @"UPDATE PBar 
                                SET Mark = {0}
                                WHERE SymbolID = {1} And Duration = {2} AND StartTime =
                                    (SELECT StartTime FROM PBAR WHERE SymbolID = {1} And Duration = {2} ORDER BY StartTime LIMIT 1)",
                                    (int)PBar.RangeMark.Start,
                                    symbolId,
                                    (int)duration);
                            this.ExecuteNonQuery(queryMark);
                        }

                        Log.Info("PBars rows purged: {0}", bars);
                    }
                }

                // VACUUM rebuilds the file so the space freed by the deletes is returned; it runs
                // after all durations, even when nothing was deleted.
                this.ExecuteNonQuery("VACUUM");
                Log.Info("Database VACUUM command executed");
            }
            catch (Exception ex)
            {
                // Failures are logged only; the next timer tick tries again.
                Log.Warning(ex, "Error occurred purging old bars records");
            }
            finally
            {
                // Cleared in finally so an exception cannot leave the flag set and block every
                // later purge.
                this.purgeIsRunning = false;
            }
        }
        
        /// <summary>
        /// GetPurgeDate of BarDuration
        /// </summary>
        /// <param name="duration">BarDuration type</param>
        /// <returns>DateTime object of duration days or months or year in the past</returns>
        private static DateTime GetPurgeDate(BarDuration duration)
        {
            // Retention by duration: 30-second, 45-second and 1-minute bars keep 14 days; 10- and
            // 15-minute bars keep 1 month; 30-minute bars 4 months; day and week bars 5 years;
            // month bars and any other duration 10 years.
            switch (duration)
            {
                case BarDuration.Second30:
                    return DateTime.Now.AddDays(-14);
                case BarDuration.Second45:
                    return DateTime.Now.AddDays(-14);
                case BarDuration.Minute:
                    return DateTime.Now.AddDays(-14);
                case BarDuration.Minute10:
                    return DateTime.Now.AddMonths(-1);
                case BarDuration.Minute15:
                    return DateTime.Now.AddMonths(-1);
                case BarDuration.Minute30:
                    return DateTime.Now.AddMonths(-4);
                case BarDuration.Day:
                    return DateTime.Now.AddYears(-5);
                case BarDuration.Week:
                    return DateTime.Now.AddYears(-5);
                case BarDuration.Month:
                    return DateTime.Now.AddYears(-10);
                default:
                    return DateTime.Now.AddYears(-10);
            }
        }
        
        /// <summary>
        /// Resets the bars cache.
        /// </summary>
        public void Reset()
        {
            try
            {
                // Nothing is deleted if the file is missing; the schema is still created below.
                if (File.Exists(this.DataSource))
                {
                    // Forcing a collection and waiting for finalizers lets unreachable SQLite
                    // connections release their file handles, so the delete is less likely to fail
                    // on a locked file.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(this.DataSource);
                }

                // The table list is refreshed afterwards because the new file only has the tables
                // from the schema script.
                this.CreateDatabase();
                lazyLoadTables = new string[0];
                allTables = this.GetTableNames();
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed reset leaves the file in
                // whatever state it reached.
                Log.Error(ex, "Error resetting bars cache");
            }
        }
        #endregion

        #region ISchemaManager Members
        /// <summary>
        /// Create bar database
        /// </summary>
        protected override void CreateDatabase()
        {
            Log.Info("New bars database is being created");
            // newDatabase is set only after the base call returns, so a schema creation that
            // throws leaves it false.
            base.CreateDatabase();
            this.newDatabase = true;
        }
        #endregion

        /// <summary>
        /// Whether or not the database was created at startup.
        /// </summary>
        public bool IsNewDatabase()
        {
            // True once this instance has created the file, either at construction or during a
            // later Reset; it is never set back to false.
            return this.newDatabase;
        }

        /// <summary>
        /// Load historical pbars.
        /// </summary>
        /// <param name="filterExpression">Where clause.</param>
        /// <returns>List of pbars.</returns>
        public List<IBar> LoadPBars(string filterExpression = "")
        {
            try
            {
                var bars = new List<IBar>();

                // The base indexer fills a table for PBar with the given filter; an empty filter
                // is passed through to it unchanged.
                foreach (DataRow row in this["PBar", filterExpression].Rows)
                {
                    PBar bar = this.PBarFromRow(row);
                    bars.Add(bar);
                }

                return bars;
            }
            catch (SQLiteException ex)
            {
                Log.Error(ex, "Failed loading PBars");
                // SQLite errors are logged and rethrown; other exception types reach the caller
                // without this log entry.
                throw;
            }
        }

        /// <summary>
        /// Do we have any bars?
        /// </summary>
        public bool AnyPBars()
        {
            try
            {
                // A null row means the table is empty. An error also returns false, so a caller
                // cannot tell an empty table from a failed query.
                return GetSingleRowValues("SELECT * FROM PBar LIMIT 1") != null;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error checking for any bar");

                // safe to assume we have bars already or something is wrong with the database
                return false;
            }
        }

        /// <summary>
        /// Last bar key of pbar database based on the give symbol id and interval (only Day bar)
        /// </summary>
        /// <param name="symbolIds">SymbolId</param>
        /// <returns>StartTime in integer key</returns>
        public Dictionary<int, DateTime> GetLatestBarDateTime(IEnumerable<int> symbolIds)
        {
            Dictionary<int, DateTime> dictionary = new Dictionary<int, DateTime>();

            // One query per symbol, always for Day bars only. Symbols with no day bar are left out
            // of the result, and a repeated id just writes the same entry again.
            foreach (int symbolId in symbolIds)
            {
                string sql = StringHelper.FormatWith("SELECT StartTime FROM PBar WHERE Duration = {0} and SymbolId = {1} Order by StartTime Desc LIMIT 1", (int)BarDuration.Day, symbolId);

                object[] result = this.GetSingleRowValues(sql);
                if (result != null) 
                {
                    // The newest StartTime key, read as Int64, is turned back into a DateTime with
                    // Entity.ConvertKeyToDate.
                    dictionary[symbolId] = Entity.ConvertKeyToDate((long)result[0]);
                }
            }

            return dictionary;
        }
        
        /// <summary>
        /// Whether or not the purge routine should be run.
        /// </summary>
        public bool AllowPurge { get; set; }

        /// <summary>
        /// The column that is not null for a given table.
        /// </summary>
        /// <param name="tableName">The table name.</param>
        protected override string NonNullField(string tableName)
        {
            // PBar has no Updated column, so the base default would name a column that does not
            // exist; SymbolId is NOT NULL in the schema.
            return tableName == "PBar" ? "SymbolId" : base.NonNullField(tableName);
        }

        /// <summary>
        /// Construct a new data table.
        /// </summary>
        private DataTable CreateDataTableForPBar()
        {
            // Column order and names match the PBar schema; integer columns use fixed-width CLR
            // types, and float columns use Double because SQLite stores REAL values as doubles.
            var table = new DataTable("PBar")
                            {
                                Columns =
                                    {
                                        { "SymbolId", typeof(Int64) }, 
                                        { "Duration", typeof(Int16) }, 
                                        { "StartTime", typeof(Int32) },
                                        { "Open", typeof(Double) },
                                        { "High", typeof(Double) },
                                        { "Low", typeof(Double) },
                                        { "Close", typeof(Double) },
                                        { "Volume", typeof(Double) },
                                        { "OpenInterest", typeof(Double) },
                                        { "PHigh", typeof(Double) },
                                        { "PLow", typeof(Double) },
                                        { "PTypical", typeof(Double) },
                                        { "PStrength", typeof(Double) },
                                        { "PTypical2", typeof(Double) },
                                        { "PTypical3", typeof(Double) },
                                        { "PRelativeStrength", typeof(Double) },
                                        { "Mark", typeof(Int16) },
                                    }
                            };
            return table;
        }

        /// <summary>
        /// Reconstruct a pbar from a row.
        /// </summary>
        /// <param name="row">The row.</param>
        private PBar PBarFromRow(DataRow row)
        {
            var bar = new PBar();
            // Values come back as Int64 and Double, so each is unboxed to that type first and then
            // narrowed; unboxing straight to int or float would throw InvalidCastException.
            bar.SymbolId = (int)(Int64)row["SymbolId"];
            bar.Key = (int)(Int64)row["StartTime"];
            bar.Duration = (BarDuration)(byte)(Int64)row["Duration"];

            // The price and volume columns must be non-null: casting DBNull to Double throws,
            // which LoadPBars does not catch.
            bar.Open = (float)(Double)row["Open"];
            bar.High = (float)(Double)row["High"];
            bar.Low = (float)(Double)row["Low"];
            bar.Close = (float)(Double)row["Close"];
            bar.Volume = (float)(Double)row["Volume"];
            bar.OpenInterest = (float)(Double)row["OpenInterest"];

            // PHigh acts as the marker for the whole sentiment group; when it is non-null, all
            // seven columns are read and each must be non-null.
            if (!(row["PHigh"] is DBNull))
            {
                bar.PHigh = (float)(Double)row["PHigh"];
                bar.PLow = (float)(Double)row["PLow"];
                bar.PTypical = (float)(Double)row["PTypical"];
                bar.PStrength = (float)(Double)row["PStrength"];
                bar.PTypical2 = (float)(Double)row["PTypical2"];
                bar.PTypical3 = (float)(Double)row["PTypical3"];
                bar.PRelativeStrength = (float)(Double)row["PRelativeStrength"];
            }

            // Marks stored in the database are not loaded; every bar read back starts with
            // RangeMark.None.
            bar.Mark = PBar.RangeMark.None;
            return bar;
        }

        /// <summary>
        /// Write a pbar to a data table.
        /// </summary>
        /// <param name="bar">The bar.</param>
        /// <param name="table">The table.</param>
        private void AddPBarRow(PBar bar, DataTable table)
        {
            // The row is built from the table's own schema, so the table should come from
            // CreateDataTableForPBar for these column names to exist.
            DataRow row = table.NewRow();
            row["SymbolId"] = bar.SymbolId;
            row["Duration"] = (int)bar.Duration;
            row["StartTime"] = bar.Key;
            row["Open"] = bar.Open;
            row["High"] = bar.High;
            row["Low"] = bar.Low;
            row["Close"] = bar.Close;
            row["Volume"] = bar.Volume;
            row["OpenInterest"] = bar.OpenInterest;
            row["PHigh"] = bar.PHigh;
            row["PLow"] = bar.PLow;
            row["PTypical"] = bar.PTypical;
            row["PStrength"] = bar.PStrength;
            row["PTypical2"] = bar.PTypical2;
            row["PTypical3"] = bar.PTypical3;
            row["PRelativeStrength"] = bar.PRelativeStrength;
            // Mark is stored as an enum value in an Int16 column, and Duration is written as an
            // int.
            row["Mark"] = bar.Mark;
            
            table.Rows.Add(row);
        }
        /// <summary>
        /// Each float becomes 4 bytes from BitConverter in the machine's byte order, and the joined
        /// bytes go through Crypto.Encrypt. Example: 3 floats give 12 bytes before that call.
        /// </summary>
        public static byte[] NewValue(float[] values)
        {
            List<byte> list = new List<byte>();
            foreach (var value in values)
            {
                var bytes = BitConverter.GetBytes(value);
                list.AddRange(bytes);
            }

            return Crypto.Encrypt(list.ToArray());
        }

        /// <summary>
        /// Reverses NewValue: the bytes go through Crypto.Decrypt and every 4 bytes are read back
        /// as one float. Trailing bytes that do not make a full 4-byte group are dropped.
        /// </summary>
        private float[] OldValue(byte[] value)
        {
            var b = Crypto.Decrypt(value);

            var ret = new float[b.Length / 4];
            int i = 0;
            for (int j = 0; j < b.Length; j += 4)
                ret[i++] = BitConverter.ToSingle(b, j);
            return ret;
        }

        /// <summary>
        /// Fast insert via select
        /// </summary>
        public void FastBarSymbolInsert(IEnumerable<IBar> pBars)
        {
            // The connection and transaction are created lazily and reused across calls, so
            // several batches can build up in one transaction until it is closed or cancelled.
            if (this.fastBarConnection == null)
            {
                this.fastBarConnection = NewConnection();
            }

            // A connection closed by an earlier commit or rollback is set to null there, so this
            // reopen only affects an existing connection that is closed.
            if (this.fastBarConnection.State == ConnectionState.Closed)
            {
                this.fastBarConnection.Open();
            }

            if (this.fastBarTransaction == null)
            {
                this.fastBarTransaction = this.fastBarConnection.BeginTransaction();
            }

            // delete bars based on SymbolId, Duration, Least StartTime, need to do the delete since the insert
            // does not know how to match the rows
            foreach (var group in pBars.GroupBy(x => x.SymbolId))
            {
                // The group's first and last bars are taken as the range ends; the swap below
                // allows input in either time order. Duration and symbol come from the first bar
                // and are used for the whole group.
                var firstBar = group.First();
                var lastBar = group.Last();

                var startTime = firstBar.Key;
                var endTime = lastBar.Key;
                if (endTime < startTime)
                {
                    var swapTime = startTime;
                    startTime = endTime;
                    endTime = swapTime;
                }

                var duration = (int)firstBar.Duration;
                var symbolId = firstBar.SymbolId;

                // Only the lower bound is used: the delete removes every stored bar from startTime
                // on, including those after endTime. Example: keys 100 to 130 delete every stored
                // key of 100 or more for that symbol and duration.
                string sqlDelete = string.Format("DELETE FROM PBar WHERE Duration = {0} AND SymbolId = {1} AND StartTime >= {2}", duration, symbolId, startTime);
                using (SQLiteCommand commandDelete = NewCommand(sqlDelete, this.fastBarConnection))
                {
                    commandDelete.ExecuteNonQuery();
                }
                
                // only clear the data
                if (group.Count() == 1 && firstBar.Open == -1f)
                {
                    // A single bar with Open of -1 acts as a clear request: the delete above has
                    // already run, and nothing is inserted.
                    continue;
                }

                // Parameter names @param1 to @param17 map in order to the columns in the insert
                // list.
                var command = new SQLiteCommand("INSERT INTO PBar (SymbolId, Duration, StartTime, Open, High, Low, Close, Volume, OpenInterest, PHigh, PLow, PTypical, PStrength, PTypical2, PTypical3, PRelativeStrength, Mark) VALUES (@param1,@param2,@param3,@param4,@param5,@param6,@param7,@param8,@param9,@param10,@param11,@param12,@param13,@param14,@param15,@param16,@param17)", this.fastBarConnection);
                command.CommandType = CommandType.Text;

                // Each bar in the group is cast to PBar, so every IBar passed in must be a PBar or
                // an InvalidCastException is thrown. That exception leaves the open transaction in
                // place for the caller to cancel.
                foreach (PBar bar in group)
                {
                    command.Parameters.Add(new SQLiteParameter("@param1", bar.SymbolId));
                    command.Parameters.Add(new SQLiteParameter("@param2", (int)bar.Duration));
                    command.Parameters.Add(new SQLiteParameter("@param3", bar.Key));
                    command.Parameters.Add(new SQLiteParameter("@param4", bar.Open));
                    command.Parameters.Add(new SQLiteParameter("@param5", bar.High));
                    command.Parameters.Add(new SQLiteParameter("@param6", bar.Low));
                    command.Parameters.Add(new SQLiteParameter("@param7", bar.Close));
                    command.Parameters.Add(new SQLiteParameter("@param8", bar.Volume));
                    command.Parameters.Add(new SQLiteParameter("@param9", bar.OpenInterest));
                    command.Parameters.Add(new SQLiteParameter("@param10", bar.PHigh));
                    command.Parameters.Add(new SQLiteParameter("@param11", bar.PLow));
                    command.Parameters.Add(new SQLiteParameter("@param12", bar.PTypical));
                    command.Parameters.Add(new SQLiteParameter("@param13", bar.PStrength));
                    command.Parameters.Add(new SQLiteParameter("@param14", bar.PTypical2));
                    command.Parameters.Add(new SQLiteParameter("@param15", bar.PTypical3));
                    command.Parameters.Add(new SQLiteParameter("@param16", bar.PRelativeStrength));
                    command.Parameters.Add(new SQLiteParameter("@param17", bar.Mark));
                    command.ExecuteNonQuery();
                }

            }
        }

        /// <summary>
        /// Close fast bar connection
        /// </summary>
        public void FastBarSymbolInsertClose()
        {
            // Commit failures are logged only; the fields are still cleared below, so the next
            // insert starts with a new connection.
            try
            {
                if (this.fastBarTransaction != null)
                {
                    this.fastBarTransaction.Commit();
                }

                if (this.fastBarConnection != null)
                {
                    this.fastBarConnection.Close();
                    Log.Trace("FastBarSymbolInsertClose has committed the transaction");
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "FastBarSymbolInsertClose exception on Commit");
            }

            // Cleared outside the try, so this runs even after a failed commit and the same
            // transaction is never committed twice.
            this.fastBarTransaction = null;
            this.fastBarConnection = null;
        }

        /// <summary>
        /// Rollback fast bar delete
        /// </summary>
        public void FastBarSymbolCancelTransaction()
        {
            // Rolling back undoes both the deletes and the inserts done since the transaction was
            // opened.
            try
            {
                if (this.fastBarTransaction != null)
                {
                    this.fastBarTransaction.Rollback();
                }

                if (this.fastBarConnection != null)
                {
                    this.fastBarConnection.Close();
                    Log.Trace("FastBarSymbolCancelTransaction has rolledbacked the transaction");
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "FastBarSymbolCancelTransaction exception on Rollback");
            }
            
            // Reset on every path, as in FastBarSymbolInsertClose, so a later FastBarSymbolInsert
            // opens a fresh connection and transaction.
            this.fastBarTransaction = null;
            this.fastBarConnection = null;
        }
    }
}
