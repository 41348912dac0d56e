/*
 * A signature pad built on an InkCanvas that keeps a read-only IsSignatureCaptured property in
 * step with whether the canvas holds any strokes. The handlers for stroke collection, stroke
 * erasure and the clear button each recompute the flag from the current stroke count instead of
 * tracking it incrementally. GetSignatureGif renders the canvas through BitmapHelper with a GIF
 * encoder for ISignatureCapture callers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Dorvolor.Client.Helpers;
using Dorvolor.DataTypes.Interfaces;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for InkSignatureBox.xaml
    /// </summary>
    public partial class InkSignatureBox : UserControl, ISignatureCapture
    {
        /// <summary>
        /// This is the public identifier for reading and binding; only the private key below can
        /// write the value.
        /// </summary>
        public static readonly DependencyProperty IsSignatureCapturedProperty;
        private static readonly DependencyPropertyKey IsSignatureCapturedPropertyKey =
            DependencyProperty.RegisterReadOnly("IsSignatureCaptured", typeof(bool), typeof(InkSignatureBox),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsSignatureCapturedChanged)));

        /// <summary>
        /// Static field initializers run before this body, so the key already exists when its
        /// identifier is copied out.
        /// </summary>
        static InkSignatureBox()
        {
            IsSignatureCapturedProperty = IsSignatureCapturedPropertyKey.DependencyProperty;
        }

        public InkSignatureBox()
        {
            InitializeComponent();
        }

        protected virtual void OnIsSignatureCapturedChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The strokes are cleared first, so the following recount sees zero and sets the flag to
        /// false.
        /// </summary>
        private void ClearSignature_Click(object sender, RoutedEventArgs e)
        {
            inkCanvas.Strokes.Clear();
            UpdateIsSignatureCaptured();
        }

        private void inkCanvas_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            UpdateIsSignatureCaptured();
        }

        private void inkCanvas_StrokeErased(object sender, RoutedEventArgs e)
        {
            UpdateIsSignatureCaptured();
        }

        /// <summary>
        /// The flag is derived from the count rather than toggled, so it is true whenever at least
        /// one stroke remains. Erasing the last stroke sets it to false.
        /// </summary>
        private void UpdateIsSignatureCaptured()
        {
            SetIsSignatureCaptured(inkCanvas.Strokes.Count > 0);
        }

        public bool IsSignatureCaptured
        {
            get { return (bool)GetValue(IsSignatureCapturedProperty); }
        }

        /// <summary>
        /// Writing through the key is the only way to change the read-only property; this is
        /// protected, so subclasses can also set it.
        /// </summary>
        protected void SetIsSignatureCaptured(bool value)
        {
            SetValue(IsSignatureCapturedPropertyKey, value);
        }

        private static void OnIsSignatureCapturedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InkSignatureBox)d).OnIsSignatureCapturedChanged(e);
        }
        
        /// <summary>
        /// The output format is decided by the encoder passed to the helper; the whole inkCanvas
        /// visual is rendered.
        /// </summary>
        public byte[] GetSignatureGif()
        {
            return BitmapHelper.ConvertVisualToBitmap(inkCanvas, new GifBitmapEncoder());
        }
        
    }
}
