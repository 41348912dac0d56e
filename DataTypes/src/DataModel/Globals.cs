/*
 * Holds one process-wide, settable SQL timeout value that starts at 30.
 */
namespace Dorvolor.DataTypes.DataModel
{
    public static class Globals
    {
        public static int SqlTimeout
        {
            get { return _sqlTimeout; }
            set { _sqlTimeout = value; }
        }

        private static int _sqlTimeout = 30;
    }
}
