/*
 * Exposes contact details and a way to raise change notice by property name.
 */
using System.Collections.Generic;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IContactDetails
    {
        List<DataClasses.ContactDetail> ContactDetails { get; set; }
        void NotifyPropertyChanged(string info);
    }
}
