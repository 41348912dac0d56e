using System;
using System.Windows;
using DPFP.Error;


namespace Biometrics
{
    /// <summary>
    /// Singleton for enrolling new prints; image size is set through OutputImageX and OutputImageY.
    /// </summary>
    public class ScanNewPrints : ScannerUsingBase
    {
        ///<summary>
        /// An event to broadcast when enough prints are present to allow saving off the enrollment.
        ///</summary>
        public override event EventHandler<ScanCompleteEventArgs> ScanComplete;

        /// <summary>
        /// A property which sets and retrieves the fingerprint X image size.
        /// </summary>
        public int OutputImageX { get; set; }

        /// <summary>
        /// A property which sets and retrieves the fingerprint Y image size.
        /// </summary>
        public int OutputImageY { get; set; }

        /// <summary>
        /// Created once in the constructor and reused for every sample conversion.
        /// </summary>
        readonly DPFP.Capture.SampleConversion _convertSample;

        /// <summary>
        /// Gets the singleton instance of the ScanNewPrints class.
        /// </summary>
        public static ScanNewPrints Instance { get { return Nested.InternalInstance; } }

        private static class Nested
        {
            internal static readonly ScanNewPrints InternalInstance;

            /// <summary>
            /// Same guarded startup as ScanExisting: a shared driver error stops initialization,
            /// and any failure leaves Instance null.
            /// </summary>
            static Nested()
            {
                //if there is an error with the drivers, do not keep trying to initialize the scanner.
                if (_driverError)
                    return;

                try
                {
                    if (!DriversArePresent())
                    {
                        _driverError = true;
                        return;
                    }

                    // Opening and disposing a Capture confirms the SDK loads before the instance
                    // is created.
                    using (new DPFP.Capture.Capture())
                    {
                    }

                    InternalInstance = new ScanNewPrints();
                }
                catch (SDKException)
                {
                    InternalInstance = null;
                    _driverError = true;
                }
                catch (DllNotFoundException)
                {
                    InternalInstance = null;
                    _driverError = true;
                }
            }
        }

        /// <summary>
        /// Private so Instance is the only way to get the object.
        /// </summary>
        private ScanNewPrints()
        {
            _convertSample = new DPFP.Capture.SampleConversion();
        }

        ///<summary>
        /// Initialize fingerprint scanner and allow capturing of fingerprints
        ///</summary>
        public static void InitializeScanner()
        {
            // Does nothing when startup failed and Instance is null.
            if (Instance != null)
                Instance.InitializeScannerPrivate();
        }

        ///<summary>
        /// Stop fingerpring capturing. Do this prior to exiting application.
        ///</summary>
        public static void QuitScanning()
        {
            // Safe to call when Instance is null; call it before the application exits.
            if (Instance != null)
                Instance.QuitScanningPrivate();
        }

        /// <summary>
        /// Called when the reader finishes a sample; only a Good enrollment feature extraction
        /// reaches ScanComplete, with the print drawn at OutputImageX by OutputImageY.
        /// </summary>
        public override void OnComplete(object capture, string readerSerialNumber, DPFP.Sample sample)
        {
            DPFP.Capture.CaptureFeedback captureFeedback = DPFP.Capture.CaptureFeedback.None;
            var features = new DPFP.FeatureSet();
            var extractor = new DPFP.Processing.FeatureExtraction();
            extractor.CreateFeatureSet(sample, DPFP.Processing.DataPurpose.Enrollment, ref captureFeedback, ref features);

            if (captureFeedback == DPFP.Capture.CaptureFeedback.Good)
            {
                var ms = new System.IO.MemoryStream();
                features.Serialize(ms);

                var picture = new System.Drawing.Bitmap(OutputImageX, OutputImageY);
                _convertSample.ConvertToPicture(sample, ref picture);

                //send the enrollment features and their picture to the applet
                if (ScanComplete != null)
                    ScanComplete(this, new ScanCompleteEventArgs(ms.ToArray(), picture));
            }
            else
            {
                OnScannerStatusMessage("Poor fingerprint read.  Try again.");
            }
        }
    }
}
