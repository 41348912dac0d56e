/*
 * Data contract with one serialized Guid member, plus a fixed token name and namespace exposed as
 * read-only static properties that the static constructor sets once.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class PublishToken
    {
        private static string _tokenName;
        private static string _tokenNamespace;

        static PublishToken()
        {
            _tokenName = "PublishToken";
            _tokenNamespace = "tokens.example";
        }

        public static string TokenName { get { return _tokenName; } }
        public static string TokenNamespace { get { return _tokenNamespace; } }

        [DataMember]
        public Guid PublishServiceIndentifier { get; set; }
    }
}
