namespace Dorvolor.DataTypes.CustomerCode
{
    using System.Windows;
    using Dorvolor.DataTypes.LINQtoCSV;

    /// <summary>
    /// Import Data type for Taldalio Place
    /// </summary>
    public class BrireRelImportDataType2823
    {
        /// <summary>
        /// Gets or sets the Medicaid Id
        /// </summary>
        [CsvColumn(FieldIndex = 1)]
        public string Medicaid { get; set; }

        /// <summary>
        /// Gets or sets the Num Invoices
        /// </summary>
        [CsvColumn(FieldIndex = 2)]
        public int InvoiceNumb { get; set; }

        /// <summary>
        /// Gets or sets the PractInv num
        /// </summary>
        [CsvColumn(FieldIndex = 3)]
        public string PractInvNum { get; set; }

        /// <summary>
        /// Gets or sets the DOS 
        /// </summary>
        [CsvColumn(FieldIndex = 4)]
        public string DOS { get; set; }

        /// <summary>
        /// Gets or sets the procedure code
        /// </summary>
        [CsvColumn(FieldIndex = 5)]
        public string procedureCode { get; set; }

        /// <summary>
        /// Gets or sets the Fee Charged
        /// </summary>
        [CsvColumn(FieldIndex = 6)]
        public double FeeCharged { get; set; }

        /// <summary>
        /// Gets or sets the Fee Paid
        /// </summary>
        [CsvColumn(FieldIndex = 7)]
        public double FeePaid { get; set; }

        /// <summary>
        /// Gets or sets the date paid
        /// </summary>
        [CsvColumn(FieldIndex = 8)]
        public string DOP { get; set; }

        /// <summary>
        /// Gets or sets the TCN number
        /// </summary>
        [CsvColumn(FieldIndex = 9)]
        public string TCN { get; set; }

        /// <summary>
        /// Gets or sets the cycle
        /// </summary>
        [CsvColumn(FieldIndex = 10)]
        public string Cycle { get; set; }
    }
}
