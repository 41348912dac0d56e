/*
 * Exposes a referrers list and a way to raise change notice by property name.
 */
using System.Collections.Generic;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IReferrers
    {
        List<Dorvolor.DataTypes.DataClasses.Referrer> Referrers { get; set; }
        void NotifyPropertyChanged(string info);
    }
}
