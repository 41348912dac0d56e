/*
 * Wraps a list of WebPortalTemplateDetail entries together with a start time, an end time and a
 * time interval. Templates starts null until it is assigned or deserialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class WebPortalTemplateInfo
    {
        [DataMember]
        public TimeSpan StartTime { get; set; }

        [DataMember]
        public TimeSpan EndTime { get; set; }

        [DataMember]
        public int TimeInterval { get; set; }

        [DataMember]
        public List<WebPortalTemplateDetail> Templates { get; set; }
    }
}
