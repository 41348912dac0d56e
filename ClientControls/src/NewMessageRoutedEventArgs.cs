/*
 * Routed event data for a new message: recipients, body text, and optional patient and
 * correspondence references, all filled in through one constructor whose parameters are all
 * optional.
 */
using Dorvolor.DataTypes;
using System.Collections.Generic;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class NewMessageRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Omitted arguments leave Recipients null, both strings empty and both ids zero; every
        /// property keeps a public setter, so values can still change after construction.
        /// </summary>
        public NewMessageRoutedEventArgs(List<MessageOperator> recipients = null, string message = "", int patientId = 0, string patientFullname = "", int correspondenceHistoryId = 0, string correspondenceName = "")
        {
            this.Recipients = recipients;
            this.Message = message;
            this.PatientId = patientId;
            this.PatientFullname = patientFullname;
            this.CorrespondenceHistoryId = correspondenceHistoryId;
            this.CorrespondenceName = correspondenceName;
        }

        public List<MessageOperator> Recipients { get; set; }
        
        public string Message { get; set; }

        public int PatientId { get; set; }

        public string PatientFullname { get; set; }

        public int CorrespondenceHistoryId { get; set; }

        public string CorrespondenceName { get; set; }
    }
}
