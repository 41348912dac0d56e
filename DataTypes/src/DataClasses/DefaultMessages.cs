namespace Dorvolor.DataTypes.DataClasses
{
  /// <summary>
  /// The TwiML a new appointment reminder starts from, one per message type. The @ words are
  /// message variables, filled in when the reminder is sent.
  /// </summary>
  public static class DefaultMessages
  {
    public const string ARPhoneXml =
      "<Response><Say>Hello, this is @practicename calling to remind @phoneticname of an appointment on @apptdatelong at @appttime.</Say><Say machine=\"true\">Hello, this is @practicename with a reminder for @phoneticname of an appointment on @apptdatelong at @appttime. Please call @officephone with any questions.</Say></Response>";

    public const string ARSmsXml =
      "<Response><Sms>Reminder: @firstname has an appointment at @practicename on @apptdateshort at @appttime.</Sms></Response>";

    public const string AREmailXml =
      "<Response><Email template=\"Default\" subject=\"Appointment Reminder\">@firstname has an appointment at @practicename on @apptdatelong at @appttime.</Email></Response>";
  }
}
