/*
 * Lookless content control that puts one wallpaper element into the Grid its template names
 * PART_PathContainer, with the WallpaperType dependency property choosing which one. A
 * WallpaperType change and the template being applied both call SetupWallpaper, which rebuilds the
 * grid's children from scratch. A change that arrives before the template exists takes effect when
 * OnApplyTemplate runs.
 */
using Dorvolor.DataTypes.Enumerations;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Content control that hosts the wallpaper chosen by WallpaperType.
    /// </summary>
    public class WallpaperContainer : ContentControl
    {
        private Grid _pathContainer;

        public static readonly DependencyProperty WallpaperTypeProperty;

        static WallpaperContainer()
        {
            WallpaperTypeProperty = DependencyProperty.Register("WallpaperType", typeof(WallpaperType), typeof(WallpaperContainer), new FrameworkPropertyMetadata(WallpaperType.None, OnWallpaperTypeChanged));
            // Overriding the default style key makes WPF look up the theme style keyed by this
            // type, and that style must supply a template containing PART_PathContainer.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(WallpaperContainer), new FrameworkPropertyMetadata(typeof(WallpaperContainer)));
        }

        public WallpaperContainer()
        {
        }

        protected virtual void OnWallpaperTypeChanged(DependencyPropertyChangedEventArgs e)
        {
            SetupWallpaper();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _pathContainer = GetTemplateChild("PART_PathContainer") as Grid;
            // If the template has no Grid by that name, this throws instead of leaving the control
            // empty.
            if (_pathContainer == null)
                throw new ArgumentNullException("Path container grid not found");

            SetupWallpaper();
        }

        private void SetupWallpaper()
        {
            // Before the template is applied there is nowhere to put a wallpaper; OnApplyTemplate
            // calls back here later.
            if (_pathContainer == null)
                return;

            UIElement diagramWallpaper = null;

            // Clearing first means None or any type not listed leaves the grid empty, and
            // switching, say, from DecorativeSwirls to RobotBackground replaces the old element
            // with a new instance.
            _pathContainer.Children.Clear();
            switch (WallpaperType)
            {
                default:
                    return;

                case WallpaperType.DecorativeSwirls:
                    diagramWallpaper = new Wallpapers.DecorativeSwirls();
                    break;

                case WallpaperType.RobotBackground:
                    diagramWallpaper = new Wallpapers.RobotBackground();
                    break;
            }
                       
            _pathContainer.Children.Add(diagramWallpaper);
        }

        public WallpaperType WallpaperType
        {
            get { return (WallpaperType)GetValue(WallpaperTypeProperty); }
            set { SetValue(WallpaperTypeProperty, value); }
        }

        private static void OnWallpaperTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WallpaperContainer)d).OnWallpaperTypeChanged(e);
        }
    }
}
