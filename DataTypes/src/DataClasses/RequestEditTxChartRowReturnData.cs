/*
 * Result fields for a request to edit a treatment chart row.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    public class RequestEditTxChartRowReturnData
    {
        public int twid;
        public bool OlderThan24Hours;
        public bool AlreadySigned;
    }
}
