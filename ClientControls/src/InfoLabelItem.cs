using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// One label or value shown by an InfoLabelContainerBase, which binds the Item* text settings.
    /// When a PopupControl is set, hovering the item raises PopupOpening (so the content can be
    /// filled) and opens the popup beside it.
    /// </summary>
    public class InfoLabelItem : ContentControl
    {
        public static readonly DependencyProperty ItemFontSizeProperty = DependencyProperty.Register("ItemFontSize", typeof(double), typeof(InfoLabelItem), new FrameworkPropertyMetadata(12.0));
        public static readonly DependencyProperty ItemFontFamilyProperty = DependencyProperty.Register("ItemFontFamily", typeof(FontFamily), typeof(InfoLabelItem), new FrameworkPropertyMetadata(SystemFonts.MessageFontFamily));
        public static readonly DependencyProperty ItemFontStyleProperty = DependencyProperty.Register("ItemFontStyle", typeof(FontStyle), typeof(InfoLabelItem), new FrameworkPropertyMetadata(FontStyles.Normal));
        public static readonly DependencyProperty ItemFontWeightProperty = DependencyProperty.Register("ItemFontWeight", typeof(FontWeight), typeof(InfoLabelItem), new FrameworkPropertyMetadata(FontWeights.Normal));
        public static readonly DependencyProperty ItemForegroundProperty = DependencyProperty.Register("ItemForeground", typeof(Brush), typeof(InfoLabelItem), new FrameworkPropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty ItemTextDecorationsProperty = DependencyProperty.Register("ItemTextDecorations", typeof(TextDecorationCollection), typeof(InfoLabelItem), new FrameworkPropertyMetadata(null));

        static InfoLabelItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InfoLabelItem), new FrameworkPropertyMetadata(typeof(InfoLabelItem)));
        }

        /// <summary>Raised on hover, before PopupControl opens.</summary>
        public event EventHandler<EventArgs> PopupOpening;

        public OurPopupControl PopupControl { get; set; }

        public double ItemFontSize
        {
            get { return (double)GetValue(ItemFontSizeProperty); }
            set { SetValue(ItemFontSizeProperty, value); }
        }

        public FontFamily ItemFontFamily
        {
            get { return (FontFamily)GetValue(ItemFontFamilyProperty); }
            set { SetValue(ItemFontFamilyProperty, value); }
        }

        public FontStyle ItemFontStyle
        {
            get { return (FontStyle)GetValue(ItemFontStyleProperty); }
            set { SetValue(ItemFontStyleProperty, value); }
        }

        public FontWeight ItemFontWeight
        {
            get { return (FontWeight)GetValue(ItemFontWeightProperty); }
            set { SetValue(ItemFontWeightProperty, value); }
        }

        public Brush ItemForeground
        {
            get { return (Brush)GetValue(ItemForegroundProperty); }
            set { SetValue(ItemForegroundProperty, value); }
        }

        public TextDecorationCollection ItemTextDecorations
        {
            get { return (TextDecorationCollection)GetValue(ItemTextDecorationsProperty); }
            set { SetValue(ItemTextDecorationsProperty, value); }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            if (PopupControl == null)
                return;

            if (PopupOpening != null)
                PopupOpening(this, EventArgs.Empty);

            PopupControl.PopupPlacementTarget = this;
            PopupControl.IsOpen = true;
        }
    }
}
