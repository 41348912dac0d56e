using System.Runtime.Serialization;

namespace Dorvolor.Server.FaultExceptions
{
    /// <summary>
    /// Serialized by name through EnumMember, so renaming a member breaks clients that read the
    /// fault code.
    /// </summary>
    [DataContract]
    public enum FaultCodeExceptions
    {
        /// <summary>
        /// Fault code for a missing token.
        /// </summary>
        [EnumMember]
        MissingToken,
        /// <summary>
        /// Fault code for a closed session.
        /// </summary>
        [EnumMember]
        SessionClosed,
        /// <summary>
        /// Fault code for a session that does not exist.
        /// </summary>
        [EnumMember]
        SessionDoesNotExist,
        /// <summary>
        /// Fault code for a session id that failed the server's check.
        /// </summary>
        [EnumMember]
        SessionIdCheckFailed,
        /// <summary>
        /// Fault code for a session that must be established again.
        /// </summary>
        [EnumMember]
        SessionReestablish,
        /// <summary>
        /// Fault code for a session token that is not valid.
        /// </summary>
        [EnumMember]
        SessionTokenNotValid
    }
}
