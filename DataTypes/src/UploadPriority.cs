namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Describes the priority of an upload. 
    /// </summary>
    public enum UploadPriority
    {
        /// <summary>
        /// The highest priority. This should only be used in an emergency situation, as it will hold up all other 
        /// uploads. 
        /// </summary>
        High = 0, 

        /// <summary>
        /// The middle priority. Most common priority. 
        /// </summary>
        Medium = 1, 

        /// <summary>
        /// Lowest priority. Uploads at this level will ensure that nothing else uploads until finished. 
        /// </summary>
        Low = 2
    }
}
