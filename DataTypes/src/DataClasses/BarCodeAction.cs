/*
 * Three explicit bar code action codes, where zero means Unknown.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    public enum BarCodeAction
    {
        Unknown = 0,
        Appliance = 1,
        Patient = 2,
    }
}
