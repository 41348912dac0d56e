/*
 * A MEF catalog built once from the DLLs in a single folder: each candidate's public key is
 * compared with the trusted keys and its strong-name signature is verified before it joins an
 * aggregate catalog, and queries are forwarded to that aggregate. When Globals.CustomerId is zero,
 * every readable assembly is added without these checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Dorvolor.Client.Integrations.PluginInterfaces
{
    /// <summary>
    /// Creates a static catalog from a directory. It filters out all assemblies that don't have the trusted key.
    /// </summary>
    public class StrongNameCatalog : ComposablePartCatalog
    {
        //Retrieves host executable public key. For this to work the host and plugins must be signed with the same string.
        public static byte[] HostPublicKey 
        { 
            get 
            { 
                // Returns the public key of the assembly that defines Helpers, usable as one of
                // the trusted keys.
                return (typeof(Helpers).Assembly.GetName().GetPublicKey());
            } 
        }

        AggregateCatalog _aggregateCatalog = new AggregateCatalog();

        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool StrongNameSignatureVerificationEx(string wszFilePath, [MarshalAs(UnmanagedType.U1)] bool fForceVerification, [MarshalAs(UnmanagedType.U1)] ref bool pfWasVerified);

        private static bool HasValidStrongNameSignature(string assemblyPath)
        {
            bool wasVerified = false;
            // Passes force-verification and requires both the call's result and the wasVerified
            // flag to be true.
            return StrongNameSignatureVerificationEx(assemblyPath, true, ref wasVerified) && wasVerified;
        }

        public StrongNameCatalog(string path, params byte[][] trustedKeys)
        {
            // Only the top folder is scanned; files that are not managed assemblies are skipped.
            foreach (var dllPath in Directory.GetFiles(path, "*.dll"))
            {
                AssemblyName assemblyName = null;
                try
                { assemblyName = AssemblyName.GetAssemblyName(dllPath); }
                catch (ArgumentException) { }
                catch (System.BadImageFormatException) { }

                if (assemblyName == null)
                    continue;

                // Don't check trusted keys if customerId == 0
                if (Globals.CustomerId != 0)
                {
                    // Ignores any assemply without a public key
                    var publicKey = assemblyName.GetPublicKey();
                    if (publicKey != null)
                    {
                        // Iterates thru trusted keys and loads the key if matches
                        bool keyMatches = false;
                        // Keys are compared byte by byte; with no trusted keys supplied, nothing
                        // passes.
                        foreach (var key in trustedKeys)
                        {
                            if (assemblyName.GetPublicKey().SequenceEqual(key))
                            {
                                keyMatches = true;
                                break;
                            }
                        }
                        // A matching key alone is not enough, since the file's signature must also
                        // verify.
                        if (keyMatches && HasValidStrongNameSignature(dllPath))
                        {
                            _aggregateCatalog.Catalogs.Add(new AssemblyCatalog(dllPath));

                        }
                    }
                }
                else
                {
                    _aggregateCatalog.Catalogs.Add(new AssemblyCatalog(dllPath));
                }
            }
        }

        /// <summary>
        /// Parts and exports come only from the aggregate filled by the constructor; nothing is
        /// added later.
        /// </summary>
        public override IQueryable<ComposablePartDefinition> Parts
        {
            get { return (_aggregateCatalog.Parts); }
        }

        public override IEnumerable<Tuple<ComposablePartDefinition, ExportDefinition>> GetExports(ImportDefinition definition)
        {
            return _aggregateCatalog.GetExports(definition);
        }


    }

}
