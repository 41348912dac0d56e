namespace Dorvolor.DataTypes
{
    /// <summary>
    /// The type of an upload. This is a general catch-all to see what different sorts of uploads there are. 
    /// </summary>
    public enum UploadType
    {
        /// <summary>
        /// This type is an image upload. 
        /// </summary>
        Image, 

        /// <summary>
        /// This type is a correspondence upload. 
        /// </summary>
        Correspondence, 

        /// <summary>
        /// This type is a MelsaFen data upload. 
        /// </summary>
        MelsaFenData, 

        /// <summary>
        /// This type is an attachment to ONE mail merge.
        /// </summary>
        MergeQueueAttachment
    }
}
