/*
 * Holds one serializable entry in a contract's timeline: when it happened, which operator (by id
 * and abbreviation), what kind of entry it is, and the contract and entry ids.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class ContractTimeLineItem
    {
        [DataMember]
        public DateTime TimeLineDate { get; set; }
        [DataMember]
        public int OperatorId { get; set; }
        [DataMember]
        public string OperatorAbbr { get; set; }
        [DataMember]
        public ContractTimeLineItemType TimeLineItemType { get; set; }
        [DataMember]
        public int ContractId { get; set; }
        [DataMember]
        public int TimeLineItemId { get; set; }
    }
}
