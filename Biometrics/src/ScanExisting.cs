using System;

namespace Biometrics
{
    /// <summary>
    /// Singleton that captures a print and raises its serialized verification feature set for
    /// matching against stored prints.
    /// </summary>
    public sealed class ScanExisting:ScannerUsingBase
    {
        ///<summary>
        /// On fingerprint read completed.
        ///</summary>
        public override event EventHandler<ScanCompleteEventArgs> ScanComplete;

        ///<summary>
        /// Occurs when just before reader acquisition starts.
        ///</summary>
        public event EventHandler<EventArgs> ScanComparisonBeginning;

        ///<summary>
        /// Gets the singleton instance of the ScanExisting class.
        ///</summary>
        public static ScanExisting Instance { get { return Nested.InternalInstance; } }

        private static class Nested
        {
            // ReSharper disable once InconsistentNaming
            internal static readonly ScanExisting InternalInstance;

            /// <summary>
            /// Runs once per process; if it leaves Instance null, every later call sees null, so
            /// callers must null-check as the static methods do.
            /// </summary>
            static Nested()
            {
                //if there is an error with the drivers, do not keep trying to initialize the scanner.
                if (_driverError)
                    return;

                // A missing SDK DLL or a driver error leaves the instance null and sets
                // _driverError so other scanner types skip their own attempt.
                try
                {
                    if (!DriversArePresent())
                    {
                        _driverError = true;
                        return;
                    }

                    // Creating and disposing a Capture proves the SDK can open before the
                    // singleton is published.
                    using (new DPFP.Capture.Capture())
                    {
                    }

                    InternalInstance = new ScanExisting();
                }
                catch (DPFP.Error.SDKException)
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

        private ScanExisting()
        {}

        ///<summary>
        /// Initialize fingerprint scanner and allow capturing of fingerprints
        ///</summary>
        public static void InitializeScanner()
        {
            if (Instance != null)
                Instance.InitializeScannerPrivate();
        }

        ///<summary>
        /// Stop fingerpring capturing. Do this prior to exiting application.
        ///</summary>
        public static void QuitScanning()
        {
            if (Instance != null)
                Instance.QuitScanningPrivate();
        }

        /// <summary>
        /// Called when the reader finishes a sample; only a Good feature extraction reaches
        /// ScanComplete.
        /// </summary>
        public override void OnComplete(object capture, string readerSerialNumber, DPFP.Sample sample)
        {
            //raise ScanComparisonBeginning event to allow the client to change its GUI.
            if (ScanComparisonBeginning != null)
                ScanComparisonBeginning(this, EventArgs.Empty);

            // Process the sample and create a feature set for the verification purpose.
            DPFP.Capture.CaptureFeedback captureFeedback = DPFP.Capture.CaptureFeedback.None;
            var features = new DPFP.FeatureSet();
            var extractor = new DPFP.Processing.FeatureExtraction();
            // Extraction fills captureFeedback, so the quality check must follow this call.
            extractor.CreateFeatureSet(sample, DPFP.Processing.DataPurpose.Verification, ref captureFeedback, ref features);

            // Check quality of the sample and pass it on if it's good
            if (captureFeedback == DPFP.Capture.CaptureFeedback.Good)
            {
                var ms = new System.IO.MemoryStream();
                features.Serialize(ms);
                ms.Flush();
                // Serialize leaves the stream at its end; rewinding is needed or Read copies
                // nothing.
                ms.Position = 0;
                var featureSet = new byte[ms.Length];
                ms.Read(featureSet, 0, featureSet.Length);

                //send the scanned fingerprint to the application
                if (ScanComplete != null)
                    ScanComplete(this, new ScanCompleteEventArgs(featureSet));
            }
            else
            {
                // Any feedback other than Good, including None, is reported as a poor read and no
                // ScanComplete is raised.
                OnScannerStatusMessage("Poor fingerprint read.  Try again.");
            }
        }
    }
}
