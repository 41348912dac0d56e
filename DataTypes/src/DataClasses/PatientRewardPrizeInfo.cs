/*
 * Pairs a prize's id and description with its point cost.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    public class PatientRewardPrizeInfo
    {
        public int PointCost { get; set; }
        public int Id { get; set; }
        public string Description { get; set; }
    }
}
