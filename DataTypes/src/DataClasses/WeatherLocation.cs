/*
 * Weather location data marked for both data contract and binary serialization; the nullable zip
 * code and coordinates let a location be sent without them.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [System.Serializable]
    public class WeatherLocation
    {
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string City { get; set; }
        /// <summary>
        /// Nullable value types serialize as null when unset instead of 0, so a missing zip or
        /// coordinate is not confused with a real zero.
        /// </summary>
        [DataMember]
        public int? ZipCode { get; set; }
        [DataMember]
        public double? Longitude { get; set; }
        [DataMember]
        public double? Latitude { get; set; }
        [DataMember]
        public string LocationCode { get; set; }
    }
}
