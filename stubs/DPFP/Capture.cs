// Stand-in for the DigitalPersona fingerprint reader SDK's capture API (DPFP.Capture), written
// from its callers in Biometrics. The reader is a device: this plain stand-in behaves as a
// machine with no reader attached, so capturing starts and stops but no reader ever connects and
// no sample arrives.
using System;
using System.Drawing;

namespace DPFP.Capture
{
    public enum CaptureFeedback
    {
        None,
        Good
    }

    /// <summary>The callbacks of a capture; the SDK calls them as the reader reports.</summary>
    public interface EventHandler
    {
        void OnComplete(object Capture, string ReaderSerialNumber, Sample Sample);

        void OnFingerGone(object Capture, string ReaderSerialNumber);

        void OnFingerTouch(object Capture, string ReaderSerialNumber);

        void OnReaderConnect(object Capture, string ReaderSerialNumber);

        void OnReaderDisconnect(object Capture, string ReaderSerialNumber);

        void OnSampleQuality(object Capture, string ReaderSerialNumber, CaptureFeedback CaptureFeedback);
    }

    public class Capture : IDisposable
    {
        public EventHandler EventHandler { get; set; }

        /// <summary>Waits for a reader; none is attached, so no callback follows.</summary>
        public void StartCapture()
        {
        }

        public void StopCapture()
        {
        }

        public void Dispose()
        {
            EventHandler = null;
        }
    }

    public class SampleConversion
    {
        /// <summary>Draws the sample's fingerprint image; a sample with no image leaves a blank picture.</summary>
        public void ConvertToPicture(Sample Sample, ref Bitmap Picture)
        {
            if (Picture == null)
            {
                return;
            }
            using (var graphics = Graphics.FromImage(Picture))
            {
                graphics.Clear(Color.White);
            }
        }
    }
}
