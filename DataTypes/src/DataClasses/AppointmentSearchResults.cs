namespace Dorvolor.DataTypes.DataClasses
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Wrapper for appointment search return value
    /// </summary>
    [DataContract]
    [KnownType(typeof(AppointmentSearchResult))]
    [KnownType(typeof(GridNote))]
    public class AppointmentSearchResults
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppointmentSearchResults"/> class.
        /// </summary>
        public AppointmentSearchResults()
        {
            // Starts empty so callers can add notes without a null check; a deserialized instance
            // may still have null here, since data contract deserialization does not run
            // constructors.
            Notes = new Dictionary<int, List<GridNote>>();
        }

        /// <summary>
        /// Gets or sets the notes dictionary ( the key is an appointment id).
        /// </summary>
        /// <value>The notes.</value>
        [DataMember]
        public Dictionary<int, List<GridNote>> Notes { get; set; }

        /// <summary>
        /// Gets or sets the search results.
        /// </summary>
        /// <value>The search results.</value>
        [DataMember]
        public List<AppointmentSearchResult> SearchResults { get; set; }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        [DataMember]
        public DateTime Date { get; set; }
    }
}
