namespace Utility.Logging
{
    /// <summary>
    /// The file info compare type.
    /// </summary>
    public enum FileInfoCompareType
    {
        /// <summary>
        /// The last access date time.
        /// </summary>
        LastAccessDateTime, 

        /// <summary>
        /// The last write date time.
        /// </summary>
        LastWriteDateTime, 

        /// <summary>
        /// The creation date time.
        /// </summary>
        CreationDateTime, 

        /// <summary>
        /// The name.
        /// </summary>
        Name, 

        /// <summary>
        /// The name numeric.
        /// </summary>
        NameNumeric, 

        /// <summary>
        /// The extension.
        /// </summary>
        Extension
    }
}
