// Stand-in for the vendor's docking theme seed (not served by any registry), written from its
// caller (Dorvolor.Client's OurBaseTheme): the Office 2013 colour seed of the docking theme.
namespace DevComponents.WpfDock.themes
{
    public enum Office2013DockThemeSeed
    {
        Default
    }
}
