namespace DataAccess
{
    using System.Data.SQLite;

    /// <summary>
    /// Policy for main read-write pooling SQLite database.
    /// </summary>
    public class SQLiteReadWritePoolingConnectionPolicy : ConnectionPolicyBase<SQLiteConnection>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SQLiteReadWritePoolingConnectionPolicy()
        {
            this.DateTimeFormat = SQLiteDateFormats.Ticks;
            this.BinaryGUID = true;
        }

        /// <summary>
        /// Gets or sets the SQLiteDateFormats.
        /// </summary>
        public SQLiteDateFormats DateTimeFormat { get; set; }

        /// <summary>
        /// Gets or sets the BinaryGUID.
        /// </summary>
        public bool BinaryGUID { get; set; }

        /// <summary>
        /// Whether or not to sync to disk immediately.
        /// </summary>
        public SynchronizationModes SyncMode { get; set; }

        /// <summary>
        /// Gets or sets the transaction journal behavior.
        /// </summary>
        public SQLiteJournalModeEnum JournalMode { get; set; }

        /// <summary>
        /// Create new connection.
        /// </summary>
        public override SQLiteConnection NewConnection()
        {
            return new SQLiteConnection(new SQLiteConnectionStringBuilder
                {
                    DataSource = DataSource,
                    ForeignKeys = true,
                    Pooling = true,
                    DefaultTimeout = 60,
                    DateTimeFormat = DateTimeFormat,
                    SyncMode = SyncMode,
                    JournalMode = JournalMode,
                    ReadOnly = false,
                    BinaryGUID = BinaryGUID,
                    FailIfMissing = false
                }.ConnectionString, true);
        }
    }
}
