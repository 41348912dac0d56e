using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One cell of the scheduling grid for a chair at a time of day.
    /// </summary>
    [DataContract]
    public class WebPortalGridCell
    {
        public WebPortalGridCell()
        {
        }

        /// <summary>
        /// Template is 0 if the cell needs to be replaced in all templates, templateId otherwise.
        /// A template must be non-zero in order for a setting of blocked to be seen as a blockout
        /// </summary>
        [DataMember]
        public int TemplateId { get; set; }

        [DataMember]
        public int ChairId { get; set; }

        [DataMember]
        public int ChairNumber { get; set; }

        /// <summary>
        /// Blocked may appear to a user as blockout or free depending on if the TemplateId is zero or not.
        /// If it is zero (applies to all templates) it will be a free space
        /// If it is non-zero, it will be a blockout
        /// </summary>
        [DataMember]
        public GridCellStatus Status { get; set; }

        /// <summary>
        /// Time of day the cell starts, taken from DateTime when set through that property.
        /// </summary>
        [DataMember]
        public TimeSpan Time { get; set; }

        [DataMember]
        public int Interval { get; set; }

        /// <summary>
        /// Write-only: only the time of day is kept, so the date part is dropped, e.g. 9:30 on any
        /// day sets Time to 09:30:00.
        /// </summary>
        public DateTime DateTime
        {
            set { Time = value.TimeOfDay; }
        }

        /// <summary>
        /// Cell field that may be set to the current cell text.
        /// It is up to the client code to determine what text to set as the cell's text.
        /// </summary>
        [DataMember]
        public string Text { get; set; }

        /// <summary>
        /// The color of the text of the cell, Int32 instead of SWM.Media.Color so that this class is WCF compatible
        /// </summary>
        [DataMember]
        public int ForegroundColor { get; set; }

        /// <summary>
        /// The background color of the cell, Int32 instead of SWM.Media.Color so that this class is WCF compatible
        /// </summary>
        [DataMember]
        public int BackgroundColor { get; set; }


        /// <summary>
        /// Kept apart from ChairNumber; both are sent to the client.
        /// </summary>
        [DataMember]
        public int ChairOffset { get; set; }
    }
}
