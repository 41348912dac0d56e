namespace Dorvolor.DataTypes.CustomerCode
{
    using System;
    using System.Data.SqlClient;
    using System.Windows;
    using Dorvolor.DataTypes.LINQtoCSV;

    /// <summary>
    /// Export data type for Taldalio place
    /// </summary>
    public class BrireRelExportDataType2823
    {
        /// <summary>
        /// Gets or sets the patient id
        /// </summary>
        [CsvColumn(FieldIndex = 1)]
        public int paid { get; set; }

        /// <summary>
        /// Gets or sets the patient primary code
        /// </summary>
        [CsvColumn(FieldIndex = 2)]
        public string paPrimaryCode { get; set; }

        /// <summary>
        /// Gets or sets the patient full name
        /// </summary>
        [CsvColumn(FieldIndex = 3)]
        public string paFullName { get; set; }

        /// <summary>
        /// Gets or sets the patient title
        /// </summary>
        [CsvColumn(FieldIndex = 4)]
        public string paTitle { get; set; }

        /// <summary>
        /// Gets or sets the patient first name
        /// </summary>
        [CsvColumn(FieldIndex = 5)]
        public string paFirstName { get; set; }

        /// <summary>
        /// Gets or sets the middle initial
        /// </summary>
        [CsvColumn(FieldIndex = 6)]
        public string paMiddleInitial { get; set; }

        /// <summary>
        /// Gets or sets the patient last name
        /// </summary>
        [CsvColumn(FieldIndex = 7)]
        public string paLastName { get; set; }

        /// <summary>
        /// Gets or sets the patient address1
        /// </summary>
        [CsvColumn(FieldIndex = 8)]
        public string paAddr1 { get; set; }

        /// <summary>
        /// Gets or sets the patient address2
        /// </summary>
        [CsvColumn(FieldIndex = 9)]
        public string paAddr2 { get; set; }

        /// <summary>
        /// Gets or sets the patient city
        /// </summary>
        [CsvColumn(FieldIndex = 10)]
        public string paCity { get; set; }

        /// <summary>
        /// Gets or sets the patient state
        /// </summary>
        [CsvColumn(FieldIndex = 11)]
        public string paState { get; set; }

        /// <summary>
        /// Gets or sets the patient zip code
        /// </summary>
        [CsvColumn(FieldIndex = 12)]
        public string paZip { get; set; }

        /// <summary>
        /// Gets or sets the patient phone number
        /// </summary>
        [CsvColumn(FieldIndex = 13)]
        public string paPhone { get; set; }

        /// <summary>
        /// Gets or sets the birthdate
        /// </summary>
        [CsvColumn(FieldIndex = 14, OutputFormat = "MM-dd-yyyy")]
        public DateTime? paBirthdate { get; set; }

        /// <summary>
        /// Gets or sets the gender
        /// </summary>
        [CsvColumn(FieldIndex = 15)]
        public string paGender { get; set; }

        /// <summary>
        /// Gets or sets the MEDICAL ID/ MINOR TYPE
        /// </summary>
        [CsvColumn(FieldIndex = 16)]
        public string paUserDefText1 { get; set; }


        /// <summary>
        /// Gets or sets the Minor type (D1) description
        /// </summary>
        [CsvColumn(FieldIndex = 17)]
        public string paud1Descr { get; set; }

        /// <summary>
        /// Gets or sets the state abbreviation
        /// </summary>
        [CsvColumn(FieldIndex = 18)]
        public string paSTabbr { get; set; }

        /// <summary>
        /// Gets or sets the OF abbreviation
        /// </summary>
        [CsvColumn(FieldIndex = 19)]
        public string paOFAbbr { get; set; }

        /// <summary>
        /// Gets the lastkept appointment date
        /// </summary>
        [CsvColumn(FieldIndex = 20, OutputFormat = "MM-dd-yyyy")]
        public DateTime? LastKeptApptDate { get; set;}

        /// <summary>
        /// Gets the date records were received by the office
        /// </summary>
        [CsvColumn(FieldIndex = 21, OutputFormat = "MM-dd-yyyy")]
        public DateTime? RecordsDate { get; set; }

        /// <summary>
        /// Gets the start date
        /// </summary>
        [CsvColumn(FieldIndex = 22, OutputFormat = "MM-dd-yyyy")]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets the expected number of months
        /// </summary>
        [CsvColumn(FieldIndex = 23)]
        public int? ExpectedMonths { get; set; }

        /// <summary>
        /// Gets or sets the guarantor full name
        /// </summary>
        [CsvColumn(FieldIndex = 24)]
        public string pfFullName { get; set; }

        /// <summary>
        /// Gets or sets the guarantor title
        /// </summary>
        [CsvColumn(FieldIndex = 25)]
        public string pfTitle { get; set; }

        /// <summary>
        /// Gets or sets the guarantor first name
        /// </summary>
        [CsvColumn(FieldIndex = 26)]
        public string pfFirstName { get; set; }

        /// <summary>
        /// Gets or sets the guarantor middle initial
        /// </summary>
        [CsvColumn(FieldIndex = 27)]
        public string pfMiddleInitial { get; set; }

        /// <summary>
        /// Gets or sets the guarantor last name
        /// </summary>
        [CsvColumn(FieldIndex = 28)]
        public string pfLastName { get; set; }
    }
}
