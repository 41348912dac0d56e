namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Defines possible errors that can occur with the image cache on the client workstation.
    /// </summary>
    public enum ImageCacheError
    {
        /// <summary>
        /// No error.
        /// </summary>
        None,
        /// <summary>
        /// An attempt was made to search for an image cached in the local encrypted cache when the cache location itself was not valid.
        /// This is very possible in the event of a configuration error on the workstation's registry.
        /// </summary>
        InvalidDirectory,
        /// <summary>
        /// An insufficient read permission exception was thrown when attempting to interact with a file in the local workstation encrypted
        /// cache.  This is almost always an elevated access level exception the user of the current workstation should not have.
        /// </summary>
        InsufficientReadPermissions,
        /// <summary>
        /// An insufficient write permission exception was thrown when attempting to interact with a file in the local worstation encrypted
        /// cache.  This is almost always an elevated access level exception the user of the current workstation should not have.
        /// </summary>
        InsufficientWritePermissions,
        /// <summary>
        /// An insufficient delete permission exception was thrown when attempting to interact with a file in the local workstation encrypted
        /// cache.  This is almost always an elevated access level exception the user of the current workstation should not have.
        /// </summary>
        InsufficientDeletePermissions
    }
}
