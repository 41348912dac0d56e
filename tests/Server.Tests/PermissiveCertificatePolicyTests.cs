using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Dorvolor.Server.Common;
using Xunit;

namespace Dorvolor.Server.Tests
{
    public class PermissiveCertificatePolicyTests
    {
        // A self-signed certificate issued to CN=edgedatacenter.example.
        private static readonly X509Certificate SelfSigned = new X509Certificate(Convert.FromBase64String(
            "MIIBlzCCAT2gAwIBAgIUIS/id8g7cv2QQpc0qnpSLEJlf3swCgYIKoZIzj0EAwIwITEfMB0GA1UEAwwWZWRnZWRhdGFjZW50ZXIuZXhhbXBsZTAeFw0yNjEyMTcwNDA3MTVaFw0zNjEyMTQwNDA3MTVaMCExHzAdBgNVBAMMFmVkZ2VkYXRhY2VudGVyLmV4YW1wbGUwWTATBgcqhkjOPQIBBggqhkjOPQMBBwNCAAQcj+dCm+NWQvPH9Tiip5pMYZqN+c3Iqawyzm7Y1fnrxtvtKp00xCNlPzzkE+CLUeAyig9GP2Q7koStcGNo2aV6o1MwUTAdBgNVHQ4EFgQUBmxXWp5iyBDE8/UK/ZNP2mdkGqQwHwYDVR0jBBgwFoAUBmxXWp5iyBDE8/UK/ZNP2mdkGqQwDwYDVR0TAQH/BAUwAwEB/zAKBggqhkjOPQQDAgNIADBFAiAZhlGm44+l8coYqwkXoOx4lTqEyAMOogxqjJ6hXOrwsAIhAIWOek3Yq3wejgmKYbXQp4div5qWwkT2o+6RKcrnieQo"));

        [Fact]
        public void EnactedSubjectExcusesOnlyAHostNameMismatch()
        {
            PermissiveCertificatePolicy.Enact("CN=edgedatacenter.example");
            var validate = ServicePointManager.ServerCertificateValidationCallback;

            Assert.True(validate(null, SelfSigned, null, SslPolicyErrors.RemoteCertificateNameMismatch));
            Assert.False(validate(null, SelfSigned, null, SslPolicyErrors.RemoteCertificateChainErrors));
        }
    }
}
