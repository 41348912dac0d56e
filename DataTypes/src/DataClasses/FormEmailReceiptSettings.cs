/*
 * Describes the text and layout of a receipt email: subject, intro and closing text, an HTML
 * template, a logo URL, a return address and two display flags. GetDefaultSettings supplies
 * starter values.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class FormEmailReceiptSettings
    {

        [DataMember]
        public string ClosingText { get; set; }

        [DataMember]
        public string HtmlTemplate { get; set; }

        [DataMember]
        public string IntroText { get; set; }

        [DataMember]
        public string LogoUrl { get; set; }

        [DataMember]
        public string ReturnAddress { get; set; }

        [DataMember]
        public bool ShowBalance { get; set; }

        [DataMember]
        public bool ShowAmountDue { get; set; }

        [DataMember]
        public string Subject { get; set; }

        public static FormEmailReceiptSettings GetDefaultSettings()
        {
            return new FormEmailReceiptSettings
            {
                Subject = "Receipt from @practiceName",
                ShowBalance = true,
                ShowAmountDue = true,
                IntroText = "Thank you for your payment.  ",
                ClosingText = "Please call the office at @officePhone if you need any assistance or have any questions.\r\n\r\nRegards,\r\n@practiceName",
            };
        }
        
    }
}
