namespace Dorvolor.Client.Integrations.PatientReminders.MessageEditor
{
    /// <summary>
    /// An HTML page an e-mail message is shown in; "@body" in Html marks where the message goes.
    /// </summary>
    public class EmailMessageTemplate
    {
        public string Name { get; set; }

        public string Html { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
