/*
 * Registers COM DLLs by running regsvr32 silently, in particular the redemption DLLs looked up in
 * the current working directory; every failure is swallowed, so callers get no signal that
 * registration did not happen.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Dorvolor.Client.Helpers
{
    public static class DllHelper
    {
        public static void RegisterRedemption()
        {
            try
            {
                if (File.Exists("redemption.dll"))
                {
                    RegisterDll("redemption.dll");
                }
                // IntPtr.Size is 8 only in a 64-bit process, and only then is the 64-bit DLL
                // registered as well.
                if (IntPtr.Size == 8)
                {
                    //this is 64 bit os.
                    if (File.Exists("redemption64.dll"))
                    {
                        RegisterDll("redemption64.dll");
                    }
                }
            }
            catch
            {
            }
        }

        public static void RegisterDll(string dllPath, string cmdlineoptions = "")
        {
            try
            {
                string safePath = dllPath == null ? null : dllPath.Replace("\"", string.Empty);
                // Quotes are stripped from dllPath so it stays one quoted argument, e.g.
                // redemption.dll gives /s "redemption.dll"; WaitForExit then blocks until regsvr32
                // finishes.
                string arguments = cmdlineoptions + "/s \"" + safePath + "\"";
                Process proc = new Process();
                proc.StartInfo.FileName = "regsvr32.exe";
                proc.StartInfo.Arguments = arguments;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.Start();
                proc.WaitForExit();
                proc.Close();
            }
            catch
            {
            }
        }
    }
}
