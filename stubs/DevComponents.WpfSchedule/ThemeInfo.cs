// Assembly attribute of the stand-in part of the schedule control: the control's default templates
// are the assembly's themes/generic.xaml (stubs/DevComponents.WpfSchedule/Themes/Generic.xaml).
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
