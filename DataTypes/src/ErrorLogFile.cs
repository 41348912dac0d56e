using System.Linq;
using System.Runtime.Serialization;


namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Class to encapsulate error log files
    /// </summary>
    [DataContract()]
    public class ErrorLogFile
    {
        /// <summary>
        /// Get/Set the binary error log file from that will be compressed
        /// </summary>
        public byte[] ErrorLog { get {
            // Only the compressed bytes are stored, so every read decompresses again. Keep the
            // result if it is needed more than once.
            if (_compressedErrorLog != null)
                return Dorvolor.DataTypes.Helpers.Compression.Decompress(_compressedErrorLog);

            return null;
            } set {

                // Null clears the stored log. Only the GZip-compressed field is a DataMember, so
                // both ends of the service need the same Compression helper.
                _compressedErrorLog = value == null ? null : Dorvolor.DataTypes.Helpers.Compression.Compress(value, Dorvolor.DataTypes.Helpers.CompressionType.GZip);
            } }

        /// <summary>
        /// Get/Set the compressed error log
        /// </summary>
        [DataMember()]
        private byte[] _compressedErrorLog;


        /// <summary>
        /// Get/Set the machine name that sent the error log
        /// </summary>
        [DataMember()]    
        public string MachineName { get; set; }

        /// <summary>
        /// Get/Set the windows user account
        /// </summary>
        [DataMember()]
        public string WindowUserAccount { get; set; }

        /// <summary>
        /// Get/Set the customer number
        /// </summary>
        [DataMember()]
        public int CustomerNumber { get; set; }

    }
}
