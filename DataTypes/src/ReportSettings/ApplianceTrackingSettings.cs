/*
 * Holds the filter and sort choices for an appliance tracking report on top of the shared
 * ReportSettings base, which it reaches through NotifyPropertyChanged and Subtitle. Each property
 * setter stores a new value and raises a change notification named after the property.
 * UpdateSubtitle turns the destination choice into the report's subtitle text.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.ReportSettings;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract]
    public class ApplianceTrackingSettings : ReportSettings
    {
        #region Variables
        [DataMember]
        protected int _destinationId;

        [DataMember]
        protected string _destinationName;

        [DataMember]
        protected string _sortOrder;

        [DataMember]
        protected string _sortDirection;
        #endregion

        #region Properties
        public int DestinationId
        {
            get { return _destinationId; }

            set
            {
                // Equal values are ignored, so reassigning the current value raises no
                // notification; the other setters here follow the same rule.
                if (value != _destinationId)
                {
                    _destinationId = value;
                    NotifyPropertyChanged("DestinationId");                    
                }
            }
        }

        public string DestinationName
        {
            get { return _destinationName; }

            set
            {
                if (value != _destinationName)
                {
                    _destinationName = value;
                    NotifyPropertyChanged("DestinationName");                    
                }
            }
        }

        public string SortOrder
        {
            get { return _sortOrder; }

            set
            {
                if (value != _sortOrder)
                {
                    _sortOrder = value;
                    NotifyPropertyChanged("SortOrder");                    
                }
            }
        }

        public string SortDirection
        {
            get { return _sortDirection; }

            set
            {
                if (value != _sortDirection)
                {
                    _sortDirection = value;
                    NotifyPropertyChanged("SortDirection");
                }
            }
        }
        #endregion

        #region Conceptualizers

        public ApplianceTrackingSettings()
            : base()
        {
        }

        #endregion

        #region Methods

        public override void UpdateSubtitle()
        {
            // Zero stands for no single destination and yields the fixed text. Any other id shows
            // DestinationName exactly as set, so with DestinationId 7 and DestinationName never
            // assigned, the subtitle becomes null.
            if (DestinationId == 0)
                Subtitle = "All Destinations";
            else
                Subtitle = DestinationName;
        }
        #endregion
    }
}
