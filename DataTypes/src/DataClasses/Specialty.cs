/*
 * Pairs a specialty name with its taxonomy code as a plain data holder.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    public class Specialty
    {
        public string SpecialtyName { get; set; }
        public string TaxonomyCode { get; set; }
    }
}
