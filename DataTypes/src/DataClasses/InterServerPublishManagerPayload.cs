using System;
using System.Collections.Generic;

namespace Dorvolor.DataTypes.DataClasses
{
  // Note that InterServerPublishManagerPayload does not have a [DataContract] attribute because the
  // class itself is not serialized.
  public class InterServerPublishManagerPayload
  {
    /// <summary>
    /// Timestamp records when the payload object was built, in local time with offset.
    /// </summary>
    public InterServerPublishManagerPayload()
    {
      // The constructor is the ONLY place where Timestamp is assigned
      this.Timestamp = DateTimeOffset.Now;
    }

    /// <summary>
    /// Not a data contract, so these members are never serialized as they stand; parameters travel
    /// as InterServerPublishParameter entries.
    /// </summary>
    public ClientToken SecurityToken { get; set; }
    public PublishToken PublishToken { get; set; }
    public Type PublisherType { get; set; }
    public String MethodName { get; set; }
    public List<InterServerPublishParameter> MethodParameters { get; set; }
    public DateTimeOffset Timestamp { get; private set; }
  }

  // DataContract parameter list needs to be flat list (no indirection)
  [System.Runtime.Serialization.DataContractAttribute]
  public class InterServerPublishParameter
  {
    /// <summary>
    /// Each parameter is carried as a serialized string plus its type name, so the receiver can
    /// rebuild it.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public String Graph { get; set; }

    [System.Runtime.Serialization.DataMember]
    public String ParameterType { get; set; }
  }
}
