/*
 * Event data for a finished fingerprint scan: the serialized feature bytes and, when supplied, a
 * bitmap of the print.
 */
using System;

namespace Biometrics
{
    public class ScanCompleteEventArgs : EventArgs
    {
        public ScanCompleteEventArgs(byte[] data)
        {
            ScanData = data;
        }

        /// <summary>
        /// Chains to the one-argument constructor to set ScanData; that constructor alone leaves
        /// Bitmap null.
        /// </summary>
        public ScanCompleteEventArgs(byte[] data, System.Drawing.Bitmap bitmap)
            : this(data)
        {
            Bitmap = bitmap;
        }

        // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Global
        public byte[] ScanData { get; set; }
        // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Global
        public System.Drawing.Bitmap Bitmap { get; set; }
    }
}
