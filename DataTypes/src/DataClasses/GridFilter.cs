/*
 * Holds four integer filter ids; each is 0 until set.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    public class GridFilter
    {
        public int OfficeFilterId { get; set; }

        public int OrthodontistFilterId { get; set; }

        public int AssistantFilterId { get; set; }

        public int ChairGroupFilterId { get; set; }
    }
}
