/*
 * Holds a grid page's state as a data contract: the selected dates, the active patient id and the
 * scheduler mode, each serialized as a data member.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class GridStateObject
    {
        [DataMember]
        public List<DateTime> SelectedDates { get; set; }
        [DataMember]
        public Int32 ActivePatientId { get; set; }
        [DataMember]
        public GridSchedulerMode Mode { get; set; }
    }
}
