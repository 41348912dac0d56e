using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A professional with the patients and referrals linked to it.
    /// </summary>
    [DataContract]
    public class ProfessionalExpanded
    {
    }
}
