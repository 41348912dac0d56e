using Dorvolor.DataTypes.Enumerations;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class OpenPatientRoutedEventArgs : RoutedEventArgs
    {
        public OpenPatientRoutedEventArgs()
        {
            // Home is the default tab, so a raiser that sets only PatientId or PrimaryCode
            // opens the folder on Home.
            this.InitialTab = PatientFolderSubPageType.Home;
        }

        public int PatientId { get; set; }

        public string PrimaryCode { get; set; }

        public PatientFolderSubPageType InitialTab { get; set; }

        public object State { get; set; }
    }
}
