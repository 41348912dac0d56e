using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [KnownType(typeof(AppointmentSmall))]
    public class TemplateAppointmentBreakdown
    {
        
        /// <summary>
        /// Counts appointments in the given status; a filter id of zero matches every office,
        /// orthodontist, assistant or chair group. Returns zero when Appointments is null. For
        /// example, status Scheduled with office 3 and the other filters zero counts every
        /// scheduled appointment in office 3.
        /// </summary>
        public int GetAppointmentCount(AppointmentStatusValue status, int officeFilterId, int orthodontistFilterId, int assistantFilterId, int chairGroupFilterId)
        {
            if (this.Appointments == null)
                return 0;
            // All filters must match together, so the count narrows as more non-zero ids are
            // passed.
            return this.Appointments.Where(app => app.Status == status 
                && (assistantFilterId == 0 || app.AssistantId == assistantFilterId)
                && (chairGroupFilterId == 0 || app.ChairGroupId == chairGroupFilterId)
                && (officeFilterId == 0 || app.OfficeId == officeFilterId)
                && (orthodontistFilterId == 0 || app.OrthodontistId == orthodontistFilterId)).Count();

        }

        /// <summary>
        /// Summarized list of AppointmentIds and their StatusValues
        /// Provides consistent counts
        /// </summary>
        [DataMember]
        public List<AppointmentSmall> Appointments
        { get; set; }

        /// <summary>
        /// The list of AppointmentIds that this Breakdown captures
        /// </summary>
        [DataMember]
        [Obsolete("This was deprecated in version 368")]
        public List<int> AppointmentIds
        { get; set; }

        /// <summary>
        /// Template that this breakdown covers
        /// </summary>
        [DataMember]
        public int TemplateId
        { get; set; }

        /// <summary>
        /// Date that this Template Breakdown covers
        /// </summary>
        [DataMember]
        public DateTime Date
        { get; set; }

        /// <summary>
        /// Dictionary of AppointmentStatusName vs Count that indicates how
        /// many appointments in this template are in each 
        /// </summary>
        [DataMember]
        [Obsolete("This was deprecated in version 368")]
        public Dictionary<AppointmentStatusValue, int> StatusCounts
        { get; set; }
    }
}
