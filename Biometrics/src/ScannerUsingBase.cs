/*
 * Base for classes that drive a fingerprint reader through the DPFP capture SDK. It registers
 * itself as the capture event handler, tracks reader connection in IsFingerprintReaderAvailable
 * with change notification, and leaves OnComplete to subclasses. Subclasses call
 * InitializeScannerPrivate to create and start a Capture, and QuitScanningPrivate to stop it, mark
 * the reader gone and dispose it on a background worker. The static _driverError flag is shared by
 * every instance; while it is true, both start and stop return at once. DriversArePresent
 * separately walks the registry for the SDK host component and checks that its DLL exists.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

using DPFP;
using DPFP.Capture;
using DPFP.Error;

using Microsoft.Win32;



namespace Biometrics {
	[System.Diagnostics.CodeAnalysis.SuppressMessage ("Usage", "CC0021:Use nameof", Justification = "Nameof inappropriate for WPF property updates.")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "DPFP interface.")]
	public abstract class ScannerUsingBase : INotifyPropertyChanged, DPFP.Capture.EventHandler {
		/// <summary>
		/// Null until InitializeScannerPrivate succeeds, and again after QuitScanningPrivate or an
		/// SDK failure; whether it is null decides if start builds a new Capture and if stop has
		/// anything to do.
		/// </summary>
		Capture _capture;
		/// <summary>
		/// Static, so one value is shared by all scanner instances in the process.
		/// </summary>
		protected static bool _driverError = false;



		/// <summary>
		/// Default Constructor
		/// </summary>
		protected ScannerUsingBase () { }



		[SuppressMessage ("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "API-Neutral Interface")]
		public bool IsFingerprintReaderAvailable { get; private set; }



		protected void InitializeScannerPrivate () {

			if (_driverError) return;

			try {
				// An existing Capture is reused, so a repeated initialization only calls
				// StartCapture again.
				if (_capture == null) {
					_capture = new Capture () {
						EventHandler = this
					};
				}

				try {
					_capture.StartCapture ();
				}
				catch (ArgumentException exc) {
					//Acceptable Error
					if (!exc.Message.Contains ("arameter")) throw;
				}
			}
			catch (SDKException) {
				// Clearing the field lets the next call try a fresh Capture.
				_capture = null;
				//invalid dependencies may be present, fail silently
			}
		}


		public virtual event EventHandler<ScanCompleteEventArgs> ScanComplete;



		internal void QuitScanningPrivate () {

			if (_driverError) return;
			try {
				if (_capture != null) {
					_capture.StopCapture ();
					// Reported as a disconnect so bindings see IsFingerprintReaderAvailable turn
					// false.
					OnReaderDisconnect (null, null);
					// Detaching the handler and clearing the field leaves the SDK object with no
					// handler pointing back here and lets a later start build a new Capture.
					_capture.EventHandler = null;
					Capture captureToDispose = _capture;
					_capture = null;
					// Dispose runs on a background thread so the caller does not wait on it; the
					// local keeps the Capture reachable for the worker after the field is cleared.
					BackgroundWorker captureDisposeWorker = new BackgroundWorker {
						WorkerReportsProgress = false
					};
					captureDisposeWorker.DoWork += delegate {
						captureToDispose.Dispose ();
					};
					captureDisposeWorker.RunWorkerAsync ();
				}
			}
			catch (SDKException) {
				return;                             //invalid dependencies may be present, fail silently
			}
			catch (DllNotFoundException) {
				return;                             //invalid dependencies may be present, fail silently
			}

		}



		/// <summary>
		/// With no subscribers the message is dropped.
		/// </summary>
		protected void OnScannerStatusMessage (string message) {
			if (ScannerStatusMessage != null) {
				ScannerStatusMessage(this, new ScannerStatusMessageEventArgs(message));
			}
		}


		public virtual event EventHandler<ScannerStatusMessageEventArgs> ScannerStatusMessage;


		[System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Content required for WPF property change.")]
		void OnPropertyChanged (string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}


		[SuppressMessage ("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "API-Neutral Interface")]
		public virtual event PropertyChangedEventHandler PropertyChanged;



		/// <summary>
		/// Called by the SDK with a finished Sample; each subclass decides how to use it.
		/// </summary>
		public abstract void OnComplete (object capture, string readerSerialNumber, Sample sample);

		/// <summary>
		/// Required by the DPFP.Capture.EventHandler interface; finger events and quality feedback
		/// are ignored.
		/// </summary>
		public void OnFingerGone (object capture, string readerSerialNumber) { }

		public void OnFingerTouch (object capture, string readerSerialNumber) { }

		public void OnReaderConnect (object capture, string readerSerialNumber) {
			IsFingerprintReaderAvailable = true;
			OnPropertyChanged("IsFingerprintReaderAvailable");
		}

		public void OnReaderDisconnect (object capture, string readerSerialNumber) {
			IsFingerprintReaderAvailable = false;
			OnPropertyChanged("IsFingerprintReaderAvailable");
		}

		public void OnSampleQuality (object capture, string readerSerialNumber, CaptureFeedback captureFeedback) { }



		protected static bool DriversArePresent () {
			//Check for Registry Keys
			try {
				// RegistryView.Default follows the bitness of the running process.
				RegistryKey hklm32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
				// Each level is checked by name before OpenSubKey, so any missing key along
				// SOFTWARE\DigitalPersona\Core\SysComponents ends in false.
				if (hklm32.GetSubKeyNames().ToList().Contains("SOFTWARE")) {
					RegistryKey softwarekey = hklm32.OpenSubKey("SOFTWARE");
					if (softwarekey != null && softwarekey.GetSubKeyNames().ToList().Contains("DigitalPersona")) {
						RegistryKey digitalPersonaKey = softwarekey.OpenSubKey("DigitalPersona");
						if (digitalPersonaKey != null && digitalPersonaKey.GetSubKeyNames().ToList().Contains("Core")) {
							RegistryKey corekey = digitalPersonaKey.OpenSubKey("Core");
							if (corekey != null && corekey.GetSubKeyNames().ToList().Contains("SysComponents")) {
								RegistryKey syscomponentskey = corekey.OpenSubKey("SysComponents");
								if (syscomponentskey != null && syscomponentskey.GetValueNames().ToList().Contains("CDPRpcHost")) {
									object keyval = syscomponentskey.GetValue("CDPRpcHost");
									// The value must name dpfpapi.dll, matched without regard to
									// case.
									if (keyval != null && keyval.ToString().ToLower().Contains("dpfpapi.dll")) {
										string registryPath = keyval.ToString();
										// Drops everything up to and including the first colon:
										// "abc:C:\Lib\dpfpapi.dll" becomes "C:\Lib\dpfpapi.dll".
										// With no colon, IndexOf gives -1, so the start index is 0
										// and the whole string is kept.
										registryPath = registryPath.Substring(registryPath.IndexOf(':') + 1);
										return File.Exists(registryPath);
									}
								}
							}
						}
					}
				}
				return false;
			}
			catch (Exception) {
				return false;
			}
		}

	}
}
