/*
 * Serializable settings for appointment card emails: subject, intro, closing and HTML template
 * text, logo and return address, and flags choosing which appointment details to show and whether
 * to attach ICS files.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  public class FormEmailAppointmentCardSettings
  {
    [DataMember]
    public string Subject { get; set; }

    [DataMember]
    public string IntroText { get; set; }

    [DataMember]
    public string LogoUrl { get; set; }

    [DataMember]
    public string ClosingText { get; set; }

    [DataMember]
    public string HtmlTemplate { get; set; }

    [DataMember]
    public string ReturnAddress { get; set; }

    [DataMember]
    public bool AttachIcsFiles { get; set; }

    [DataMember]
    public bool ShowProcedureText { get; set; }

    [DataMember]
    public bool ShowProcedureLength { get; set; }

    [DataMember]
    public bool ShowProcedureReminder { get; set; }

    [DataMember]
    public bool ShowOfficeName { get; set; }

    /// <summary>
    /// Returns a new instance with all five flags true and sample subject, intro and closing text.
    /// LogoUrl, HtmlTemplate and ReturnAddress stay null. The @-prefixed tokens are stored as
    /// literal text; nothing here replaces them.
    /// </summary>
    public static FormEmailAppointmentCardSettings GetDefaultSettings()
    {
      return new FormEmailAppointmentCardSettings
      {
        AttachIcsFiles = true,
        ShowOfficeName = true,
        ShowProcedureLength = true,
        ShowProcedureReminder = true,
        ShowProcedureText = true,
        Subject = "Orthodontic appointment for @patientName",
        IntroText = "Thank you for scheduling your next appointment.  We look forward to seeing @patientName on:",
        ClosingText = "Please call the office at @officePhone if you need any assistance or have any questions.\r\n\r\nRegards,\r\n@practiceName"
      };
    }
  }
}
