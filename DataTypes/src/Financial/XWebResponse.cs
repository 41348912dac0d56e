/*
 * Pairs an integer response code with its text description.
 */
namespace Dorvolor.DataTypes.Financial
{
    public class XWebResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseDescription { get; set; }
    }
}
