/*
 * Requires ribbon tab types to provide a Cleanup method that callers can invoke.
 */
namespace Dorvolor.DataTypes.Interfaces
{
    public interface IOurRibbonTab

    {
        void Cleanup();
    }
}
