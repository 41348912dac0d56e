/*
 * Routed event data carrying one professional id, which must be passed at construction and stays
 * writable afterward.
 */
using Dorvolor.DataTypes.Enumerations;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class OpenProfessionalRoutedEventArgs : RoutedEventArgs
    {
        public OpenProfessionalRoutedEventArgs(int professionalId)
        {
            this.ProfessionalId = professionalId;
        }

        public int ProfessionalId { get; set; }
    }
}
