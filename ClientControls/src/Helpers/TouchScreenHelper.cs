using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Dorvolor.Client.Controls.ClientControls.Helpers
{

    public class TouchScreenHelper
    {
        /// <summary>
        /// Index passed to GetSystemMetrics to ask for the maximum touch count.
        /// </summary>
        private const int SM_MAXIMUMTOUCHES = 95;

        //<summary>
        // Shows the on-screen keyboard.
        //</summary>
        public static void ShowKeyboard()
        {
            // Launches the TabTip.exe from the Common Files folder. 

            string tabtipPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles),
                @"Microsoft Shared\Ink\TabTip.exe");

            // Silently does nothing where the keyboard executable is absent, such as machines
            // without ink components.
            if (!File.Exists(tabtipPath))
                return;

            Process.Start(tabtipPath);
        }

        /// <summary>
        /// Closes the on-screen keyboard.
        /// </summary>
        public static void CloseKeyboard()
        {
            // Filters by session so that only a keyboard belonging to this user's session is
            // killed, not one in another logged-on session.
            var currentSessionId = Process.GetCurrentProcess().SessionId;
            var touchKeyboard = Process.GetProcessesByName("TabTip").
                                FirstOrDefault(proc => proc.SessionId == currentSessionId);

            if (touchKeyboard != null)
                touchKeyboard.Kill();
        }

        /// <summary>
        ///  Indicates whether a touch screen is an available input device.
        /// </summary>
        /// <returns>True if a touch screen is an available input device; otherwise, false.</returns>
        public static bool IsTouchDevicePresent()
        {
            return NumberOfTouchPoints > 0;
        }

        /// <summary>
        /// Gets the maximum number of simultaneous points that a touch screen can support.
        /// </summary>
        public static int NumberOfTouchPoints
        {
            get
            {
                // Version 6.0 itself is excluded, so only later systems are queried; older ones
                // report zero touch points.
                if (Environment.OSVersion.Version > new Version(6, 0))
                {
                    return NativeMethods.GetSystemMetrics(SM_MAXIMUMTOUCHES);
                }
                return 0;
            }
        }

    }
}
