namespace DataAccess
{
    using System.Data;

    /// <summary>
    /// Base type for connection policies.
    /// </summary>
    public abstract class ConnectionPolicyBase<T> : IConnectionPolicy<T> where T : IDbConnection
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConnectionPolicyBase()
        {
            this.Server = "localhost";
        }

        /// <summary>
        /// Create a new connection.
        /// </summary>
        public abstract T NewConnection();

        #region IConnectionPolicy<T> Members

        /// <summary>
        /// Gets or sets the Data Source.
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// Gets or sets the User.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Gets or sets the Password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the Server.
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets the ReadOnly.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the Encrypt.
        /// </summary>
        public bool Encrypt { get; set; }

        /// <summary>
        /// Gets or sets the Pooling.
        /// </summary>
        public bool UsePooling { get; set; }

        #endregion
    }
}
