using System;
using System.Linq;

namespace Biometrics
{
    /// <summary>
    /// An EventArgs that contains a status message coming *from* the scanner
    /// </summary>
    public class ScannerStatusMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor that fills the Message property based on the given message
        /// </summary>
        /// <param name="message"></param>
        public ScannerStatusMessageEventArgs(string message)
        {
            // Null is stored as given; only Empty guarantees "".
            Message = message;
        }
        /// <summary>
        /// The message from the scanner
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Ready-made empty representation of this class
        /// </summary>
        public static ScannerStatusMessageEventArgs Empty {  
            get 
            {
                // Built anew on every read, so setting Message on one copy never changes what
                // later readers of Empty get.
                return new ScannerStatusMessageEventArgs("");
            }
        }
    }
}
