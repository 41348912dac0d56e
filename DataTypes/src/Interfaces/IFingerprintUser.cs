/*
 * Lets a user type report, and set, whether a fingerprint is stored.
 */
using Dorvolor.DataTypes.Interfaces;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IFingerprintUser
    {
        bool HasStoredFingerprint { get; set; }

    }
}
