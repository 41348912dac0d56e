/*
 * Hosts one signature capture surface inside signatureContainer, chosen by the Mode dependency
 * property. On construction and on each Mode change, SetSignatureBox throws away the current
 * surface and builds a new one. It turns Auto into the EPad mode when a pad is connected and into
 * InkCanvas otherwise. Callers read the result through SignatureBytes and IsSignatureCaptured,
 * which both delegate to the current surface.
 */
using System;
using System.Windows;
using Dorvolor.DataTypes.Interfaces;

// ReSharper disable CheckNamespace
// ReSharper disable CheckNamespace
namespace Dorvolor.Client.Controls.ClientControls
// ReSharper restore CheckNamespace
{
    public partial class SignatureBox : OurBaseUserControl
    {
        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode",
                                        typeof(DataTypes.Enumerations.SignatureBoxMode),
                                        typeof(SignatureBox),
                                        new FrameworkPropertyMetadata(DataTypes.Enumerations.SignatureBoxMode.Auto, OnModeChanged));

        private ISignatureCapture CurrentSignatureBox { get; set; }

        public SignatureBox()
        {
            InitializeComponent();
            // Has to follow InitializeComponent, which creates signatureContainer; at this point
            // Mode still holds its default, Auto.
            SetSignatureBox();
        }

        protected virtual void OnModeChanged(DependencyPropertyChangedEventArgs e)
        {
            SetSignatureBox();
        }

        /// <summary>
        /// Each rebuild starts with a fresh surface that has none of the previous one's strokes.
        /// For example, Mode Auto with no pad connected becomes InkCanvas and installs an
        /// InkSignatureBox. Any mode other than EPad or InkCanvas after that step throws.
        /// </summary>
        private void SetSignatureBox()
        {
            this.signatureContainer.Children.Clear();
            var mode = this.Mode;

            if (mode == DataTypes.Enumerations.SignatureBoxMode.Auto)
            {
                mode = EPadSignature.IsEPadConnected()
                    ? DataTypes.Enumerations.SignatureBoxMode.EPad
                    : DataTypes.Enumerations.SignatureBoxMode.InkCanvas;
            }

            switch (mode)
            {
                case DataTypes.Enumerations.SignatureBoxMode.EPad:
                    this.CurrentSignatureBox = new EPadSignature();
                    break;

                case DataTypes.Enumerations.SignatureBoxMode.InkCanvas:
                    this.CurrentSignatureBox = new InkSignatureBox();
                    break;

                default:
                    throw new NotImplementedException(string.Format("Signature box does not support this mode: {0}", mode));
            }

            this.signatureContainer.Children.Add(this.CurrentSignatureBox as UIElement);
        }

        public byte[] SignatureBytes
        {
            // Null while no surface exists; otherwise the current surface's GIF bytes.
            get { return this.CurrentSignatureBox == null ? null : this.CurrentSignatureBox.GetSignatureGif(); }
        }

        public DataTypes.Enumerations.SignatureBoxMode Mode
        {
            get { return (DataTypes.Enumerations.SignatureBoxMode)this.GetValue(ModeProperty); }
            set { this.SetValue(ModeProperty, value); }
        }

        private static void OnModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SignatureBox)d).OnModeChanged(e);
        }

        public bool IsSignatureCaptured
        {
            // False while no surface exists, so callers need no null check of their own.
            get { return this.CurrentSignatureBox != null && this.CurrentSignatureBox.IsSignatureCaptured; }
        }
    }
}
