namespace Dorvolor.DataTypes.DataClasses
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Data used to carry applied templates to UI Layer
    /// </summary>
    [DataContract]
    public class AppliedGridTemplateNote
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the template.
        /// </summary>
        /// <value>The name of the template.</value>
        [DataMember]
        public string TemplateName { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the note.
        /// </summary>
        /// <value>The note.</value>
        [DataMember]
        public string Note { get; set; }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the color of the template.
        /// </summary>
        /// <value>The color of the template.</value>
        [DataMember]
        public int TemplateColor { get; set; }


        /// <summary>
        /// Gets or sets the person who entered the note
        /// </summary>
        [DataMember]
        public string Operator { get; set; }


        /// <summary>
        /// Kept as DateTimeOffset so the entry moment keeps its offset when passed between service
        /// and UI.
        /// </summary>
        [DataMember]
        public DateTimeOffset EntryDate { get; set; }

        /// <summary>
        /// Read only and not a DataMember, so it is rebuilt on the receiving side from Operator and
        /// EntryDate.
        /// </summary>
        public string Header
        {
            // Converts to the local time zone and uses the UI culture's full pattern, for example
            // "Ann - Monday, June 15, 2009 1:45:30 PM" under en-US.
            get { return string.Format("{0} - {1}", Operator, EntryDate.ToLocalTime().ToString(System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern)); }
        }

        #endregion Public Properties
    }
}
