/*
 * One obsolete log entry holding an integration's name, integer id and last access time with
 * offset, kept in IntegrationLog's item list.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  [Obsolete("Replaced by FeatureUsage on 8/14/14")]
  public class IntegrationLogItem
  {
    [DataMember]
    public DateTimeOffset LastAccess { get; set; }

    [DataMember]
    public String IntegrationName { get; set; }

    [DataMember]
    public Int32 IntegrationId { get; set; }
  }
}
