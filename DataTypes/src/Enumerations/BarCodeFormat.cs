/*
 * Bar code formats with explicit codes 1 to 3 and display names. Unknown is 0 and has an empty
 * description.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    public enum BarCodeFormat
    {
        [System.ComponentModel.DescriptionAttribute("")]
        Unknown = 0,
        [System.ComponentModel.DescriptionAttribute("Code 128")]
        CODE_128 = 1,
        [System.ComponentModel.DescriptionAttribute("QR Code")]
        QR_Code = 2,
        [System.ComponentModel.DescriptionAttribute("PDF 417")]
        PDF_417 = 3,
    }
}
