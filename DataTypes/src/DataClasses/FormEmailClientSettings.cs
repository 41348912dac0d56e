using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The mail settings the client uses to send online forms by email.
    /// </summary>
    [DataContract]
    public class FormEmailClientSettings
    {
        [DataMember]
        public string ReturnEmailAddress { get; set; }

        [DataMember]
        public string PracticeWebsite { get; set; }
    }
}
