/*
 * Captures a signature by running an external capture program and exposes the result through
 * read-only dependency properties. A double-click starts CaptureSignature, which gets the
 * executable from PathToEPadSignatureClient, passes it a new GUID and a temp file path, blocks
 * until it exits, and reads whatever bytes the program left in that file. Setting SignatureBytes
 * fires OnSignatureBytesChanged, which decodes the bytes into SignatureImage. The clear button
 * resets the captured flag, the image and the bytes together. IsEPadConnected runs the same
 * executable in a device-check mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dorvolor.DataTypes.Interfaces;
using Microsoft.Win32;

namespace Dorvolor.Client.Controls.ClientControls
{
    public partial class EPadSignature : UserControl, ISignatureCapture
    {

        public EPadSignature() : base()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Returns the 64-bit executable name only when the registry value Bitness under the key
        /// opened below reads "x64", and the 32-bit name otherwise. It returns an empty string if
        /// the registry access throws, and every caller treats an empty or blank result as no
        /// client available.
        /// </summary>
        internal static string PathToEPadSignatureClient
        {
            get
            {
                try
                {
                    var name = "EdgeSignatureCapture.exe";

                    // RegistryView.Default reads the registry view that matches this process's
                    // bitness.
                    using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
                    {
                        var subKey = key.OpenSubKey(@"Software\Microsoft\Office\14.0\Outlook");
                        if (subKey != null && subKey.GetValue("Bitness") != null && subKey.GetValue("Bitness").ToString() == "x64")
                        {
                            name = "EdgeSignatureCapture64.exe";
                            subKey.Close();
                        }
                    }
                    return name; 
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Read-only outside the class hierarchy: values are set only through SetSignatureBytes
        /// with this private key, and the changed callback keeps SignatureImage in step with the
        /// bytes.
        /// </summary>
        private static readonly DependencyPropertyKey SignatureBytesPropertyKey =
            DependencyProperty.RegisterReadOnly(
                "SignatureBytes",
                typeof(byte[]),
                typeof(EPadSignature),
                new FrameworkPropertyMetadata(null, OnSignatureBytesChanged));

        public static readonly DependencyProperty SignatureBytesProperty = SignatureBytesPropertyKey.DependencyProperty;

        public static readonly DependencyProperty SignatureImageProperty =
            DependencyProperty.Register(
                "SignatureImage",
                typeof(ImageSource),
                typeof(EPadSignature),
                new FrameworkPropertyMetadata(null, OnSignatureImageChanged));

        private static readonly DependencyPropertyKey IsSignatureCapturedPropertyKey =
            DependencyProperty.RegisterReadOnly(
                "IsSignatureCaptured",
                typeof(bool),
                typeof(EPadSignature),
                new FrameworkPropertyMetadata(false, OnIsSignatureCapturedChanged));

        public static readonly DependencyProperty IsSignatureCapturedProperty = IsSignatureCapturedPropertyKey.DependencyProperty;

        public ImageSource SignatureImage
        {
            get { return (ImageSource)GetValue(SignatureImageProperty); }
            set { SetValue(SignatureImageProperty, value); }
        }

        private static void OnSignatureImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EPadSignature)d).OnSignatureImageChanged(e);
        }

        public byte[] SignatureBytes
        {
            get { return (byte[]) GetValue(SignatureBytesProperty); }
        }

        protected void SetSignatureBytes(byte[] value)
        {
            SetValue(SignatureBytesPropertyKey, value);
        }

        private static void OnSignatureBytesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EPadSignature) d).OnSignatureBytesChanged(e);
        }

        /// <summary>
        /// Null bytes return early and leave SignatureImage as it is, so clearing depends on
        /// ClearSignature nulling the image itself. OnLoad caching makes the decoder read the whole
        /// stream during EndInit, so the image does not depend on the stream afterwards.
        /// </summary>
        protected virtual void OnSignatureBytesChanged(DependencyPropertyChangedEventArgs e)
        {
            if (SignatureBytes == null) return;

            var image = new BitmapImage();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.BeginInit();
            image.StreamSource = new MemoryStream(SignatureBytes);
            image.EndInit();

            this.SignatureImage = image;
        }

        public bool IsSignatureCaptured
        {
            get { return (bool)GetValue(IsSignatureCapturedProperty); }
        }

        protected void SetIsSignatureCaptured(bool value)
        {
            SetValue(IsSignatureCapturedPropertyKey, value);
        }

        private static void OnIsSignatureCapturedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EPadSignature)d).OnIsSignatureCapturedChanged(e);
        }

        /// <summary>
        /// Empty hook reached from the static callback whenever IsSignatureCaptured changes;
        /// subclasses can override it.
        /// </summary>
        protected virtual void OnIsSignatureCapturedChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Empty hook reached from the static callback whenever SignatureImage changes; subclasses
        /// can override it.
        /// </summary>
        protected virtual void OnSignatureImageChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        private void ClearSignature_Click(object sender, RoutedEventArgs e)
        {
            this.ClearSignature();
        }

        /// <summary>
        /// The bytes are set to null after the image is cleared, and because they are null the
        /// change callback does not rebuild an image.
        /// </summary>
        private void ClearSignature()
        {
            this.SetIsSignatureCaptured(false);
            this.SignatureImage = null;
            this.SetSignatureBytes(null);
        }

        private Guid SignatureGuid { get; set; }

        private void StartSignatureCapture_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.CaptureSignature();
        }

        /// <summary>
        /// Runs on the calling thread and waits for the external program to exit, so the UI is
        /// blocked during capture. The captured flag is reset before anything else, so a blank path
        /// or a failed run does not leave it true.
        /// </summary>
        private void CaptureSignature()
        {
            try
            {
                this.SetIsSignatureCaptured(false);
                if (string.IsNullOrWhiteSpace(PathToEPadSignatureClient))
                    return;

                this.SignatureGuid = Guid.NewGuid();
                // GetTempFileName creates an empty file. The length check below therefore tells a
                // file the program wrote apart from the untouched placeholder.
                var outputPath = Path.GetTempFileName();

                var process = new Process();
                process.StartInfo.FileName = PathToEPadSignatureClient;
                // The program receives two quoted arguments: the new GUID and the output file
                // path.
                process.StartInfo.Arguments = $"\"{this.SignatureGuid}\" \"{outputPath}\"";
                process.Start();
                process.WaitForExit();

                byte[] imageBytes = null;
                // A missing or zero-length file leaves imageBytes null, so SignatureBytes is null
                // and IsSignatureCaptured ends false.
                if (File.Exists(outputPath) && new FileInfo(outputPath).Length > 0)
                {
                    imageBytes = File.ReadAllBytes(outputPath);
                }

                this.SetSignatureBytes(imageBytes);
                this.SetIsSignatureCaptured(this.SignatureBytes != null);

                File.Delete(outputPath);
            }
            catch (Exception ex)
            {
                // Any failure is passed to the client exception handler, and the control is reset
                // to its empty state.
                ExceptionManager.HandleClientException(ex, true, true);
                this.ClearSignature();
            }
        }

        /// <summary>
        /// Runs the executable with the DeviceCheck argument and returns true only when it exits
        /// with code 1. A blank path returns false, and any exception is logged and also yields
        /// false.
        /// </summary>
        internal static bool IsEPadConnected()
        {
            try
            {
                var path = PathToEPadSignatureClient;
                if (string.IsNullOrWhiteSpace(path)) return false;

                var process = new Process();
                process.StartInfo.FileName = path;
                process.StartInfo.Arguments = "DeviceCheck";
                process.Start();
                process.WaitForExit();
                return process.ExitCode == 1;
            }
            catch (Exception ex)
            {
                GlobalLogger.WriteExceptionToXmlErrorLog(ex, "", true, true);
                return false;
            }
        }

        /// <summary>
        /// Returns the stored bytes themselves, or null when nothing has been captured.
        /// </summary>
        public byte[] GetSignatureGif()
        {
            return this.SignatureBytes;
        }
    }
}
