/*
 * Holds one vacation period's accrual figures; all values are set by callers except TotalAccrued.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    public class VacationAccrued
    {
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public double Accrued { get; set; }
        public double Used { get; set; }
        /// <summary>
        /// Computed on each read: Accrued 10 and Used 3 give 7. Available is stored separately, not
        /// derived.
        /// </summary>
        public double TotalAccrued { get { return Accrued - Used; } }
        public double Available { get; set; }
    }
}
