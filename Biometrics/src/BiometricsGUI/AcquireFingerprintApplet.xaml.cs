/*
 * Runs a fingerprint enrollment dialog: a queue of scan boxes taken from the ugAcquireFingerprint
 * grid is filled one box at a time as scan events arrive, and each scan's features are fed to an
 * Enrollment. Once the template is ready or every box has been used, the register button is
 * enabled. BeginAcquireFlow must run first to subscribe to the scanner's events, and QuitScanning
 * removes those subscriptions. Registering serializes the template and sends it to the patient or
 * operator service chosen by BaseId.
 */
namespace Biometrics.BiometricsGUI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using DPFP;
    using DPFP.Error;
    using DPFP.Processing;
    using Dorvolor.Client;
    using Dorvolor.Server.PresentationLayer;

    // ReSharper disable once RedundantExtendsListEntry
    public partial class AcquireFingerprintApplet : Window
    {
        /// <summary>
        /// Frees the GDI bitmap handle made by Bitmap.GetHbitmap in OnComplete; without it each
        /// scan would keep a GDI object alive.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Indexed by casting EnrollmentStep values, so the order of these texts must match those
        /// enum values.
        /// </summary>
        private readonly string[] _stepText = { "Scan finger now", "Please rescan", "Good quality" };
        /// <summary>
        /// Its head is the box that receives the next scan; ResetScanBoxes replaces it with a fresh
        /// queue.
        /// </summary>
        private Queue<AcquireFingerprintUI> _fingerprintUis;
        private readonly Enrollment _enrollment;
        private DPFP.Template _registerTemplate;

        public AcquireFingerprintApplet()
        {
            this.InitializeComponent();
            ScanNewPrints.InitializeScanner();
            if (ScanNewPrints.Instance != null)
            {
                // Left null when no scanner instance exists; ConfigureScreenForStep checks for
                // that before reading the status.
                this._enrollment = new Enrollment();
            }
        }

        private Queue<AcquireFingerprintUI> FingerprintUIs
        {
            get
            {
                // Built on first access and then reused, so dequeued boxes stay removed until
                // ResetScanBoxes replaces the field.
                return this._fingerprintUis ?? (this._fingerprintUis = new Queue<AcquireFingerprintUI>(this.ugAcquireFingerprint.Children.OfType<AcquireFingerprintUI>()));
            }
        }

        public int LinkId { get; set; }

        public int BaseId { get; set; }

        public bool DriverFailure
        {
            get;
            private set;
        }

        private void BeginAcquireFlow(object sender, RoutedEventArgs e)
        {
            if (ScanNewPrints.Instance != null)
            {
                // These handlers stay subscribed until QuitScanning removes them.
                ScanNewPrints.Instance.ScanComplete += OnComplete;
                ScanNewPrints.Instance.ScannerStatusMessage += this.HandleScanErrorMessage;
                this.ConfigureScreenForStep();
            }
            else
            {
                // No driver installed.
                this.DriverFailure = true;
                this.Close();
            }
        }

        private void HandleScanErrorMessage(object sender, ScannerStatusMessageEventArgs e)
        {
            var nextUI = this.FingerprintUIs.Peek();
            
                // The scanner event may arrive off the UI thread, so the text change is marshalled
                // through the dispatcher.
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                nextUI.txtQuality.Text = this._stepText[(int)EnrollmentStep.FailedScan];
            }));
        }

        private void ConfigureScreenForStep()
        {
            // && binds tighter than ||, so the button is enabled when the queue is empty or the
            // enrollment reports Ready; with two of four boxes left and status Ready it is
            // enabled.
            btnRegister.IsEnabled = this.FingerprintUIs.Count == 0 || this._enrollment != null && this._enrollment.TemplateStatus == Enrollment.Status.Ready;
            if (btnRegister.IsEnabled)
            {
                // Returning here means the Peek below only runs on a non-empty queue.
                return;
            }
            var nextUI = this.FingerprintUIs.Peek();

            var imgContainer = (Border)nextUI.imgScan.Parent;

            // Sizes the scanner output to the Border's inner area; a Border 200 wide with padding
            // 10 on each side gives an OutputImageX of 180.
            ScanNewPrints.Instance.OutputImageX = (int)Math.Truncate(imgContainer.ActualWidth - imgContainer.Padding.Left - imgContainer.Padding.Right);
            ScanNewPrints.Instance.OutputImageY = (int)Math.Truncate(imgContainer.ActualHeight - imgContainer.Padding.Top - imgContainer.Padding.Bottom);

            // Only an empty box gets the begin prompt, so a rescan message shown earlier is not
            // overwritten.
            if (string.IsNullOrWhiteSpace(nextUI.txtQuality.Text))
            {
                nextUI.txtQuality.Text = this._stepText[(int)EnrollmentStep.Begin];
            }
        }

        private void OnComplete(object sender, ScanCompleteEventArgs e)
        {
            // The box is only peeked here; it leaves the queue after its scan is accepted below.
            var nextUI = this.FingerprintUIs.Peek();
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                var ms = new MemoryStream(e.ScanData);
                var features = new FeatureSet(ms);

                // GetHbitmap allocates an unmanaged handle, and CreateBitmapSourceFromHBitmap
                // copies the pixels, so the handle can be deleted right after.
                var hbitmap = e.Bitmap.GetHbitmap();
                var bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                    hbitmap,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(hbitmap);

                nextUI.imgScan.Source = bitmapSource;

                try
                {
                    this._enrollment.AddFeatures(features);
                }
                catch (SDKException exc)
                {
                    switch (exc.ErrorCode)
                    {
                        // On incompatible features, OK clears every box and the enrollment and
                        // returns before this box is dequeued; Cancel closes the dialog with a
                        // false result.
                        case ErrorCodes.FEATURES_NOT_COMPATIBLE:
                            var box = MessageBox.Show("Your fingerprint scans are not compatible with each other.  Your scans will be reset, and you can rescan your prints.", "Invalid featureset.", MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
                            if (box == MessageBoxResult.OK)
                            {
                                this.ResetScanBoxes();
                                return;
                            }
                            this.CancelApplet(this, null);
                            break;
                        default:
                            // Other SDK errors are rethrown with their original stack.
                            throw;
                    }
                }
                // Once Ready, scanning stops and the template is kept for RegisterFingerprint;
                // until then the count of feature sets still needed is shown.
                if (this._enrollment.TemplateStatus == Enrollment.Status.Ready)
                {
                    ScanNewPrints.QuitScanning();
                    this._registerTemplate = this._enrollment.Template;
                }
                else
                {
                    this.txtRemainingFeaturesetsNeeded.Text = this._enrollment.FeaturesNeeded.ToString();
                }
                // The accepted box keeps its feature set in Tag and leaves the queue, so the next
                // box becomes the target before the screen is reconfigured.
                nextUI.Tag = features;
                nextUI.txtQuality.Text = this._stepText[(int)EnrollmentStep.SuccessfulScan];
                this.FingerprintUIs.Dequeue();
                this.ConfigureScreenForStep();
            }));
        }

        private void ResetScanBoxes()
        {
            foreach (var child in this.ugAcquireFingerprint.Children.OfType<AcquireFingerprintUI>())
            {
                child.txtQuality.Text = string.Empty;
                child.imgScan.Source = null;
                this._enrollment.Clear();
            }

            // A fresh queue over all boxes restarts scanning from the first box.
            this._fingerprintUis = new Queue<AcquireFingerprintUI>(this.ugAcquireFingerprint.Children.OfType<AcquireFingerprintUI>());
            this.ConfigureScreenForStep();
        }

        private void CancelApplet(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void RegisterFingerprint(object sender, RoutedEventArgs e)
        {
            // Without a template the enrollment did not complete, so the boxes are reset for a
            // new set of scans.
            if (this._registerTemplate == null)
            {
                this.ResetScanBoxes();
                return;
            }
            this.DialogResult = true;
            var ms = new MemoryStream();
            this._registerTemplate.Serialize(ms);
            ms.Flush();
            // Serialize leaves the position at the end; rewinding lets Read copy the whole
            // template into the byte array.
            ms.Position = 0;
            var biometricData = new byte[ms.Length];
            ms.Read(biometricData, 0, biometricData.Length);

            try
            {
                // BaseId picks the service; any other value sends nothing, and the window still
                // closes.
                switch (this.BaseId)
                {
                    case (int)Enumerators.PrintBase.PatientOperator:
                        CommManager<IPatient>.Invoke("Patient", client => client.SetPatientFingerprint(LinkId, biometricData));
                        break;
                    case (int)Enumerators.PrintBase.OperatorOperator:
                        CommManager<IOperator>.Invoke("Operator", client => client.SetOperatorFingerprint(LinkId, biometricData));
                        break;
                }
            }
            catch (Exception exc)
            {
                // Service errors are handed to ExceptionManager, and the window closes regardless.
                ExceptionManager.HandleClientException(exc);
            }
            this.Close();
        }

        private void QuitScanning(object sender, EventArgs e)
        {
            // Removes both handlers added in BeginAcquireFlow so no scan events reach this window
            // afterwards, then stops the scanner.
            if (ScanNewPrints.Instance != null)
            {
                ScanNewPrints.Instance.ScanComplete -= OnComplete;
                ScanNewPrints.Instance.ScannerStatusMessage -= this.HandleScanErrorMessage;
                ScanNewPrints.QuitScanning();
            }
        }
    }
}
