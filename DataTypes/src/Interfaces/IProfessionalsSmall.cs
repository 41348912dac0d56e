/*
 * Exposes a professionals list and a way to raise change notice by property name.
 */
using System.Collections.Generic;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IProfessionalsSmall
    {
        List<DataClasses.ProfessionalSmall> Professionals { get; set; }

        void NotifyPropertyChanged(string info);
    }
}
