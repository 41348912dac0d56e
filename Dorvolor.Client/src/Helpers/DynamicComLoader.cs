/*
 * Creates a COM object straight from a DLL file without relying on registration: the DLL is loaded
 * with LoadLibraryW, its exported DllGetClassObject is wrapped as a managed delegate, and that
 * delegate yields a class factory whose CreateInstance produces the object. The library handle and
 * delegate sit in static fields shared by every call, so the DLL loaded first stays in use.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Dorvolor.Client.Helpers
{
    /// <summary>
    /// Helper Class for loading COM 
    /// </summary>
    public static class DynamicComLoader
    {
        /// <summary>
        /// Filled by the first LoadObject call that gets past the load and never reset, so on later
        /// calls dllFilePath is only checked for existence.
        /// </summary>
        static IntPtr _dllHandle = IntPtr.Zero;
        static DllGetClassObject _dllGetClassObject = null;
        static IntPtr _dllGetClassObjectPtr = IntPtr.Zero;

        /// <summary>
        /// The standard COM interface IDs of IClassFactory and IUnknown, held in fields because the
        /// native call takes them by ref.
        /// </summary>
        private static Guid IID_IClassFactory = new Guid("00000001-0000-0000-C000-000000000046");
        private static Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");

        private delegate Int32 DllCanUnloadNow();
        /// <summary>
        /// Mirrors the native export: the return value is an HRESULT where 0 means success, and the
        /// out pointer is marshalled as a COM interface.
        /// </summary>
        private delegate Int32 DllGetClassObject(
         ref Guid ClassId,
         ref Guid InterfaceId,
         [Out, MarshalAs(UnmanagedType.Interface)] out Object ppunk);

        [ComImport,
Guid("00000001-0000-0000-C000-000000000046"),
InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
ComVisible(false)]
        private interface IClassFactory
        {
            void CreateInstance(
                [MarshalAs(UnmanagedType.Interface)] Object pUnkOuter,
                ref Guid refiid,
                [MarshalAs(UnmanagedType.Interface)] out Object ppunk);

            void LockServer(bool fLock);
        }

        private static class Win32NativeMethods
        {
            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr LoadLibraryW(string lpFileName);

            [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
            public static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

            [DllImport("kernel32.dll")]
            public static extern bool FreeLibrary(IntPtr hModule);
        }


        public static T LoadObject<T>(string dllFilePath, Guid classId)
        {
            //exit if file does not exist
            if (!File.Exists(dllFilePath))
            {
                // A missing file yields null for reference types instead of an exception.
                return default(T);
            }

            object comRtnObj = null;
            IClassFactory _classFactory = null;
            object instance;

            //only set these once in case we have multiple objects loaded per dll
            if (_dllHandle.Equals(IntPtr.Zero))
            {
                _dllHandle = Win32NativeMethods.LoadLibraryW(dllFilePath);

                if (_dllHandle.Equals(IntPtr.Zero))
                {
                    throw new Exception
                      (string.Format("Could not load '{0}'\nMake sure the dll exists.",
                       dllFilePath));
                }
                _dllGetClassObjectPtr = Win32NativeMethods.GetProcAddress(_dllHandle,
                 "DllGetClassObject");
                if (_dllGetClassObjectPtr.Equals(IntPtr.Zero))
                {

                    throw new Exception
                      ("Could not retrieve a pointer to the 'DllGetClassObject' function" +
                       " exported by the dll");
                }

                _dllGetClassObject =
                  (DllGetClassObject)(Marshal.GetDelegateForFunctionPointer(_dllGetClassObjectPtr,
                   typeof(DllGetClassObject)));
            }

            //get com class factory
            int result = _dllGetClassObject(ref classId, ref IID_IClassFactory, out instance);
            // Any nonzero HRESULT is treated as failure.
            if (result != 0)
            {
                throw new Exception("DllGetClassObject failed");
            }

            _classFactory = instance as IClassFactory;
            // IUnknown is requested so any class can be created; the cast to T on return throws
            // InvalidCastException if the object does not support T.
            _classFactory.CreateInstance(null, ref IID_IUnknown, out comRtnObj);
            
            // Both references to the factory are released once the object exists; the created
            // object is returned unreleased, so its lifetime is left to the caller.
            Marshal.ReleaseComObject(instance);
            Marshal.ReleaseComObject(_classFactory);

            return (T)comRtnObj;
        }
    }
}
