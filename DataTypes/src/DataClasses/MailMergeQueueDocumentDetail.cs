using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The details of one document in the mail merge queue.
    /// </summary>
    [DataContract]
    public class MailMergeQueueDocumentDetail
    {
    }
}
