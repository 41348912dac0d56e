/*
 * Routed event data carrying one OtherReferrerId, required by the constructor though its public
 * setter still allows later changes.
 */
using Dorvolor.DataTypes.Enumerations;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class OpenOtherReferrerRoutedEventArgs : RoutedEventArgs
    {
        public OpenOtherReferrerRoutedEventArgs(int otherReferrerId)
        {
            this.OtherReferrerId = otherReferrerId;
        }

        public int OtherReferrerId { get; set; }
    }
}
