namespace DataAccess
{
    using System.Data.SQLite;

    /// <summary>
    /// Policy for SQLite read-only database with no pooling.
    /// </summary>
    public class SQLiteReadOnlyNoPoolingConnectionPolicy : ConnectionPolicyBase<SQLiteConnection>
    {
        /// <summary>
        /// Create a new connection.
        /// </summary>
        public override SQLiteConnection NewConnection()
        {
            return new SQLiteConnection(new SQLiteConnectionStringBuilder
                {
                    DataSource = DataSource,
                    ForeignKeys = true,
                    Pooling = false,
                    DefaultTimeout = 60,
                    DateTimeFormat = SQLiteDateFormats.Ticks,
                    ReadOnly = true
                }.ConnectionString);
        }
    }
}
