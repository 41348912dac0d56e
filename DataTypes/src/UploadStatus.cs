namespace Dorvolor.DataTypes
{
    /// <summary>
    /// The status of an upload. This is a nice general catch-all to see what's left to upload, what's uploading, 
    /// what completed, etc. 
    /// </summary>
    public enum UploadStatus
    {
        /// <summary>
        /// This status means the upload is waiting to start. 
        /// </summary>
        Pending = 0, 

        /// <summary>
        /// This status means the upload is completed. 
        /// </summary>
        Completed = 1, 

        /// <summary>
        /// This status means the upload failed and should be attempted to be pushed later. 
        /// </summary>
        Failed = 2, 

        /// <summary>
        /// This status means the upload is currently uploading. 
        /// </summary>
        Uploading = 3, 

        /// <summary>
        /// This status means the upload has failed repeatedly, but will be retried in the future. 
        /// </summary>
        Retrying = 4
    }
}
