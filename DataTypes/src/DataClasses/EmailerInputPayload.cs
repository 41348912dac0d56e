/*
 * Holds an email message, the emailer action to apply to it, and a file name and path as a data
 * contract that DataContract serialization can carry.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The KnownType attributes register these types with the serializer so it can recognise them
    /// in the payload's object graph.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CorrespondenceGroup))]
    [KnownType(typeof(EmailMessage))]
    [KnownType(typeof(CorrespondenceRecipient))]
    public class EmailerInputPayload
    {
        #region Properties

        [DataMember]
        public EmailMessage Message { get; set; }

        [DataMember]
        public EmailerAction Action { get; set; }

        [DataMember]
        public string Filename { get; set; }

        [DataMember]
        public string Filepath { get; set; }

        #endregion
    }
}
