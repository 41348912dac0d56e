using System;
using System.Runtime.Serialization;
using System.Linq.Expressions;
using Dorvolor.DataTypes.Enumerations;
using System.Xml.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// This a special integration class that is Data Contract compatble to make WCF happy.
    /// </summary>
    [DataContract]
    [KnownType(typeof(IntegrationResponsibleParty))]
    [KnownType(typeof(Address))]
    [Obsolete("This object is obsolete.  Replaced by IntegrationPatient.  Remove After 10/01/13")]
    public class SureSmilePatient : IntegrationPatient
    {
    }
}
