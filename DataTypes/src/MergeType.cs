using System;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Types of merge operations.
    /// </summary>
    [Serializable]
    [Attributes.StaticData(TableName = "MailMergeType", PrimaryKeyColumnName = "mtid", DescriptionColumnName = "mtDescr")]
    public enum MergeType
    {
        /// <summary>
        /// No merge operation, for example a document that was not made by a merge.
        /// </summary>
        None = 0,

        /// <summary>
        /// Merge operation that captures images of source documents.
        /// </summary>
        Capture = 1,

        /// <summary>
        /// Merge operation that prints to the default printer.
        /// </summary>
        Print = 2,

        /// <summary>
        /// Merge operation that emails to the default email client.
        /// </summary>
        Email = 3,

        /// <summary>
        /// Merge operation that views the merge operation result.
        /// </summary>
        View = 4,

        /// <summary>
        /// Merge operation that sends to Mail Merge Queue (Version 8.7.1+ Only)
        /// </summary>
        Unknown = 5
    }
}
