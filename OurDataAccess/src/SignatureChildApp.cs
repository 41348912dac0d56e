using System;
using System.Windows;
using System.IO;

namespace OurDataAccess
{
    public abstract class SignatureChildApp : DorvolorChildApplication
    {
        public static SignatureChildApp Default { get; private set; }

        public string IpcHostAddress { get; private set; }

        public string TempFilePath { get; private set; }

        public Guid ControlId { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            //Setup the current Application
            Default = this;

            //Shutdown only when explicitly requested
            ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;

            //Determines the device is connected the same way that device capture does
            if ((null != e.Args) && (0 < e.Args.Length) && e.Args[0] == "DeviceCheck")
            {
                Shutdown(IsDeviceConnected() ? 1 : 0);
                return;
            }

            Guid controlIdGuid = Guid.Empty;

            //Otherwise we are CAPTURING
            //CommandLine Arguments are sent in the following form:
            //{controlId} {tempFilePath}
            if ((null != e.Args) && (2 == e.Args.Length)                // Two command line arguments were passed in.
                && Guid.TryParse(e.Args[0], out controlIdGuid)          // First argument can be converted to a Guid
                && !string.IsNullOrWhiteSpace(e.Args[1])               // TempfilePath is an existing file
                && File.Exists(e.Args[1]))
            {
                ControlId = controlIdGuid; // We've already set the Guid on this line of the If(..) test.
                TempFilePath = e.Args[1];

                //Call the Capture Dialog
                CaptureSignature();
            }

            Shutdown();
        }

        protected abstract void CaptureSignature();

        protected abstract bool IsDeviceConnected();

    }
}
