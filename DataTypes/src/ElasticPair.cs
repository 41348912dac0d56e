using System.Windows;
using System.Linq;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Tooth1 and Tooth2 hold Tooth Ids, not displayed numbers. ToothChart.Create fills them from a
    /// "tooth,tooth,color" column.
    /// </summary>
    public class ElasticPair
    {
        /// <summary>
        /// The first tooth which the elastic is to be drawn from.
        /// </summary>
        public int Tooth1 { get; set; }

        /// <summary>
        /// The second tooth which the elastic is to be drawn to.
        /// </summary>
        public int Tooth2 { get; set; }

        /// <summary>
        /// The color of the elastic being drawn.
        /// </summary>
        public int ElasticColor { get; set; }

        public string TypeName { get; set; }
    }
}
