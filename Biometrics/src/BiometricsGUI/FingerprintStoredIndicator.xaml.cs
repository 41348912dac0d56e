/*
 * Code-behind for a WPF control that lets a user clear, add or replace the fingerprint stored for
 * a patient or operator record. LinkId identifies the record and must be positive before either
 * button handler does anything; BaseId chooses which service owns the print. Clearing sends an
 * asynchronous service call, while adding opens a modal capture dialog. Either outcome is
 * reflected by setting HasStoredFingerprint on the IFingerprintUser held in DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dorvolor.Client;
using Dorvolor.DataTypes.Interfaces;
using Dorvolor.Server.PresentationLayer;

namespace Biometrics.BiometricsGUI {
    public partial class FingerprintStoredIndicator : UserControl {
        /// <summary>
        /// Defaults to -1, which fails the LinkId &gt; 0 checks in both handlers, so the control
        /// does nothing until a real id is bound.
        /// </summary>
        public static readonly DependencyProperty LinkIdProperty =
            DependencyProperty.Register("LinkId", typeof(int), typeof(FingerprintStoredIndicator),
                new UIPropertyMetadata(-1));

        public static readonly DependencyProperty IsFingerprintStoredProperty =
            DependencyProperty.Register("IsFingerprintStored", typeof(bool), typeof(FingerprintStoredIndicator),
                new UIPropertyMetadata(false));


        public FingerprintStoredIndicator () {
            this.InitializeComponent();
        }

        /// <summary>
        /// CLR wrapper over the dependency property so it can be bound from XAML; the handlers here
        /// update the DataContext's HasStoredFingerprint, not this value.
        /// </summary>
        public bool IsFingerprintStored {
            get {
                return (bool)this.GetValue(IsFingerprintStoredProperty);
            }
            set {
                this.SetValue(IsFingerprintStoredProperty, value);
            }
        }

        public int LinkId {
            get {
                return (int)this.GetValue(LinkIdProperty);
            }
            set {
                this.SetValue(LinkIdProperty, value);
            }
        }

        /// <summary>
        /// Plain CLR property, not bindable; it is compared against Enumerators.PrintBase values
        /// and is also passed to the capture dialog.
        /// </summary>
        public int BaseId { get; set; }

        private void ClearPrint (object sender, RoutedEventArgs e) {
            // Copied into a local so the lambda captures the value read now rather than reading
            // the dependency property when the call runs.
            int opId = LinkId;
            if (LinkId > 0) {
                // A BaseId matching neither case sends no request, yet the flag below is still
                // cleared.
                switch (BaseId) {
                    case (int)Enumerators.PrintBase.PatientOperator:
                        CommManager<IPatient>.InvokeAsync("Patient", client => client.ClearPatientFingerprint(opId), OnFingerprintCallCompleted, this.Dispatcher);
                        break;
                    case (int)Enumerators.PrintBase.OperatorOperator:
                        CommManager<IOperator>.InvokeAsync("Operator", client => client.ClearOperatorFingerprint(opId), OnFingerprintCallCompleted, this.Dispatcher);
                        break;
                }
            }
            // Runs unconditionally and at once, before the asynchronous call finishes, so the UI
            // shows no print even when LinkId is not positive or the server call later fails; such
            // failures surface only through OnFingerprintCallCompleted.
            ContextOperator.HasStoredFingerprint = false;
        }

        /// <summary>
        /// A null DataContext casts to null and the later member access throws; a DataContext that
        /// is not an IFingerprintUser throws InvalidCastException here.
        /// </summary>
        private IFingerprintUser ContextOperator => (IFingerprintUser)this.DataContext;


        /// <summary>
        /// Completion callback shared by both clear requests; success needs no action because the
        /// flag was already cleared.
        /// </summary>
        private void OnFingerprintCallCompleted (object sender, AsyncInvokeEventArgs returnArgs) {
            if (returnArgs.ErrorOccurred) {
                Exception exception = returnArgs.InvokeException;
                ExceptionManager.HandleClientException(exception, sendMessage: true);
            }
        }

        private void AddReplacePrint (object sender, RoutedEventArgs e) {
            if (LinkId > 0) {

                try {
                    AcquireFingerprintApplet acquirePrintDialog = new AcquireFingerprintApplet() { LinkId = this.LinkId, BaseId = this.BaseId };
                    // ShowDialog returns bool?, and only true counts as stored. Cancelling leaves
                    // the flag as it was.
                    if (acquirePrintDialog.ShowDialog() == true) {
                        ContextOperator.HasStoredFingerprint = true;
                    }
                    // Checked after the dialog closes, whatever its result, so a missing reader
                    // shows the warning even when the dialog was cancelled.
                    if (acquirePrintDialog.DriverFailure) {
                        MessageBox.Show("Adding fingerprints requires supported fingerprint hardware that is available from Selvinor.  Please contact your Systems Consultant at (800) 555-0100 to discuss fingerprint hardware.", "No fingerprint reader found.",
                            MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                catch (Exception ex) {
                    // Reported with sendMessage false, unlike the clear path's errors.
                    ExceptionManager.HandleClientException(ex, false);
                }
            }
        }

    }
}
