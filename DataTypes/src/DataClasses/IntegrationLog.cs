/*
 * Groups integration log items under one customer, database, machine, operator and client version
 * for serialization; the class is marked obsolete.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  [KnownType(typeof(IntegrationLogItem))]
  [Obsolete("Replaced by FeatureUsage on 8/14/14")]
  public class IntegrationLog
  {
    [DataMember]
    private List<IntegrationLogItem> _integrationItems;
    public List<IntegrationLogItem> IntegrationItems
    {
      get
      {
        // The list is created on first read, so callers always get a list to add to, even on an
        // instance the serializer built without running initializers.
        if (_integrationItems == null)
        {
          _integrationItems = new List<IntegrationLogItem>();
        }

        return _integrationItems;
      }
    }

    [DataMember]
    public Int32 CustomerId { get; set; }

    [DataMember]
    public String DatabaseName { get; set; }

    [DataMember]
    public String MachineName { get; set; }

    [DataMember]
    public String OperatorName { get; set; }

    [DataMember]
    public String ClientVersion { get; set; }
  }
}
