/*
 * Optional criteria for finding prize-selector patients: birth month, birth day, card data.
 */
namespace Dorvolor.DataTypes.DataClasses {
    public class PrizeSelectorPatientFilter {
        public int?    BirthMonth      { get; set; }
        public int?    BirthDayOfMonth { get; set; }
        public string  CardData        { get; set; }
    }
}
