/*
 * Data contract for a web-portal login token: the serialized members carry the token string, login
 * name, two integer keys and the login type. The static TokenName and TokenNamespace are fixed
 * strings set once in the static constructor and are not DataMembers, so they never travel with a
 * serialized token.
 */
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes
{
    [DataContract]
    public class WebPortalToken
    {
        private static string _tokenName;
        private static string _tokenNamespace;

        static WebPortalToken()
        {
            _tokenName = "WebPortalToken";
            _tokenNamespace = "Edge.Selvinor.com";
        }

        public WebPortalToken()
        {
            // DataContractSerializer does not run this constructor, so a deserialized token gets
            // its login type from the payload, or the enum's zero value if the member is absent.
            WebPortalLoginType = WebPortalLoginType.TemporaryPassword;
        }

        public static string TokenName
        {
            get { return _tokenName; }
        }

        public static string TokenNamespace
        {
            get { return _tokenNamespace; }
        }

        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string LoginName { get; set; }

        [DataMember]
        public int PrimaryKey { get; set; }

        [DataMember]
        public int CustomerId { get; set; }

        [DataMember]
        public WebPortalLoginType WebPortalLoginType { get; set; }
    }
}
