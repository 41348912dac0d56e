using System;
using System.IO;

namespace Dorvolor.Client.Login.Tests
{
    /// <summary>
    /// Points Mono's file-backed HKEY_LOCAL_MACHINE at a folder of its own before any test reads
    /// it (Mono reads MONO_REGISTRY_PATH once, on the first use of the machine registry).
    /// </summary>
    internal static class MachineRegistry
    {
        internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "Login.Tests.registry");

        static MachineRegistry()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Folder);
        }

        internal static void Use()
        {
        }
    }
}
