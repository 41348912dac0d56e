// Stand-ins for the vendor's ribbon button (not served by any registry), written from its callers
// (ClientControls, MelsaFen): a menu item that runs its Click and Command, can be checked,
// drops down its Items, and shows an Image; RibbonCommandManager gives the buttons of a command the
// header and image registered for it.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DevComponents.WpfRibbon
{
    public enum eButtonImagePosition
    {
        Left,
        Top,
        Right,
        Bottom
    }

    public class ButtonDropDown : MenuItem
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(object), typeof(ButtonDropDown), new FrameworkPropertyMetadata(null, OnImageChanged));
        public static readonly DependencyProperty ImagePositionProperty =
            DependencyProperty.Register("ImagePosition", typeof(eButtonImagePosition), typeof(ButtonDropDown), new FrameworkPropertyMetadata(eButtonImagePosition.Left));

        /// <summary>The image: an ImageSource, or an element such as an Image or a Rectangle.</summary>
        public object Image
        {
            get { return GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public eButtonImagePosition ImagePosition
        {
            get { return (eButtonImagePosition)GetValue(ImagePositionProperty); }
            set { SetValue(ImagePositionProperty, value); }
        }

        /// <summary>The element that shows the Image.</summary>
        public UIElement RenderImage { get; private set; }

        /// <summary>The popup of the drop down items, or null.</summary>
        public Popup Popup
        {
            get
            {
                ApplyTemplate();
                return GetTemplateChild("PART_Popup") as Popup;
            }
        }

        public void SetImageWidthHeight(double width, double height)
        {
            FrameworkElement image = RenderImage as FrameworkElement;
            if (image != null)
            {
                image.Width = width;
                image.Height = height;
            }
        }

        private static void OnImageChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ButtonDropDown button = (ButtonDropDown)o;
            ImageSource source = e.NewValue as ImageSource;
            button.RenderImage = source != null ? new Image { Source = source, Stretch = Stretch.Uniform } : e.NewValue as UIElement;
            button.Icon = button.RenderImage;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            ButtonDropDownCommandExtender extender;
            if (e.Property == CommandProperty && e.NewValue != null && RibbonCommandManager.TryGetExtender((ICommand)e.NewValue, out extender))
            {
                if (Header == null)
                    Header = extender.Header;
                if (Image == null)
                    Image = extender.LoadImage();
            }
        }
    }

    /// <summary>The header and image of the ribbon buttons of a command.</summary>
    public class ButtonDropDownCommandExtender
    {
        // Paths of the images in the application's resources, such as "/images/Save32.png".
        private readonly string _ImagePath, _SmallImagePath;

        public ButtonDropDownCommandExtender(string header, string imagePath)
            : this(header, imagePath, null)
        {
        }

        public ButtonDropDownCommandExtender(string header, string imagePath, string smallImagePath)
        {
            Header = header;
            _ImagePath = imagePath;
            _SmallImagePath = smallImagePath;
        }

        public string Header { get; private set; }

        /// <summary>The image, or null when the application has no such resource.</summary>
        internal ImageSource LoadImage()
        {
            try
            {
                return new BitmapImage(new Uri("pack://application:,,," + _ImagePath));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public static class RibbonCommandManager
    {
        private static readonly Dictionary<ICommand, ButtonDropDownCommandExtender> _Extenders = new Dictionary<ICommand, ButtonDropDownCommandExtender>();

        /// <summary>Registers the header and image of the buttons whose Command is the command.</summary>
        public static void Connect(ICommand command, ButtonDropDownCommandExtender extender)
        {
            _Extenders[command] = extender;
        }

        internal static bool TryGetExtender(ICommand command, out ButtonDropDownCommandExtender extender)
        {
            return _Extenders.TryGetValue(command, out extender);
        }
    }
}
