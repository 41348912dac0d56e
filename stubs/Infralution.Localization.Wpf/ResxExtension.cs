// Stand-in for Infralution.Localization.Wpf's Resx markup extension, written from its callers in
// ClientControls' XAML ({resx:Resx ResxName=..., Key=...}): it looks the key up in the named .resx
// resources of whichever loaded assembly embeds them, in the current UI culture, and gives
// bitmaps to WPF as image sources. That XAML's xmlns names no assembly, so WPF looks for the
// type in ClientControls itself: this file is compiled into ClientControls (a link in its
// csproj), not into an assembly of its own.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace Infralution.Localization.Wpf
{
    [MarkupExtensionReturnType(typeof(object))]
    public class ResxExtension : MarkupExtension
    {
        public ResxExtension()
        {
        }

        public ResxExtension(string key)
        {
            Key = key;
        }

        /// <summary>The base name of the resources, such as "ClientControls.Properties.Resources".</summary>
        public string ResxName { get; set; }

        public string Key { get; set; }

        /// <summary>The resource's value; null when no loaded assembly has the resources or the key.</summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var resourceFile = ResxName + ".resources";
            var assembly = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Contains(resourceFile));
            if (assembly == null || Key == null)
            {
                return null;
            }

            var value = new ResourceManager(ResxName, assembly).GetObject(Key, CultureInfo.CurrentUICulture);
            var bitmap = value as System.Drawing.Bitmap;
            if (bitmap == null)
            {
                return value;
            }

            var stream = new MemoryStream();
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }
}
