/*
 * Routed event data naming one responsible party by id; there is no parameterless constructor, so
 * each raiser must supply it.
 */
using Dorvolor.DataTypes.Enumerations;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class OpenResponsiblePartyRoutedEventArgs : RoutedEventArgs
    {
        public OpenResponsiblePartyRoutedEventArgs(int responsiblePartyId)
        {
            this.ResponsiblePartyId = responsiblePartyId;
        }

        public int ResponsiblePartyId { get; set; }
    }
}
