// Stand-in for the vendor's editors theme seed (not served by any registry), written from its
// caller (Dorvolor.Client's OurBaseTheme): the Office 2013 colour seed of the editors' theme.
namespace DevComponents.WpfEditors.Themes
{
    public enum Office2013DockThemeSeed
    {
        Default
    }
}
