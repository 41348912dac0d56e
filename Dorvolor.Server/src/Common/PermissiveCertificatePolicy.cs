using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Dorvolor.Server.Common
{
    /// <summary>
    /// Lets HTTPS calls accept a server certificate whose chain validates but whose subject is not
    /// the host name called, when its subject is one that was enacted, or any certificate while
    /// AllowAllCertificates is set. A certificate that validates is always accepted.
    /// </summary>
    public static class PermissiveCertificatePolicy
    {
        private static readonly object _lock = new object();
        private static readonly HashSet<string> _subjectNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        static PermissiveCertificatePolicy()
        {
            ServicePointManager.ServerCertificateValidationCallback += ValidateCertificate;
        }

        public static bool AllowAllCertificates { get; set; }

        /// <summary>
        /// Accepts certificates whose subject is subjectName, for example "CN=server.example", when
        /// their chain validates and only the host name differs.
        /// </summary>
        public static void Enact(string subjectName)
        {
            lock (_lock)
            {
                _subjectNames.Add(subjectName);
            }
        }

        private static bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None || AllowAllCertificates)
                return true;

            if (sslPolicyErrors != SslPolicyErrors.RemoteCertificateNameMismatch)
                return false;

            lock (_lock)
            {
                return certificate != null && _subjectNames.Contains(certificate.Subject);
            }
        }
    }
}
