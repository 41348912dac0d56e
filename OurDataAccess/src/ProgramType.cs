/*
 * Defines two program types, Dorvolor and ViewPoint, as an enum.
 */
namespace OurDataAccess
{
    public enum ProgramType { Dorvolor, ViewPoint }
}
