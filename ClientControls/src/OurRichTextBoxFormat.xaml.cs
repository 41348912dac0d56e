/*
 * A ribbon panel of font controls that edits the current selection of an attached OurRichTextBox
 * and mirrors that selection's formatting back into the controls. Attaching a box subscribes to
 * its SelectionChanged, and detaching unsubscribes. Control handlers apply a property or editing
 * command to the selection and then return focus to the box. When the selection moves,
 * SelectionChanged reads the formatting and writes it into the controls, raising
 * _updatingSelection so that those writes do not reapply formatting to the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DevComponents.WpfRibbon;
using Dorvolor.Client.Controls.ClientControls.Primitives;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for OurRichTextBoxFormat.xaml
    /// </summary>
    public partial class OurRichTextBoxFormat : RibbonBarPanel
    {
        /// <summary>
        /// Defaults to "Font".
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(OurRichTextBoxFormat), new FrameworkPropertyMetadata("Font"));
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        public static readonly DependencyProperty OurRichTextBoxProperty = DependencyProperty.Register("OurRichTextBox", typeof(OurRichTextBox), typeof(OurRichTextBoxFormat), new FrameworkPropertyMetadata(null, OnOurRichTextBoxChanged));
        public OurRichTextBox OurRichTextBox
        {
            get { return (OurRichTextBox)GetValue(OurRichTextBoxProperty); }
            set { SetValue(OurRichTextBoxProperty, value); }
        }
        static void OnOurRichTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurRichTextBoxFormat)d).OnOurRichTextBoxChanged(e);
        }

        /// <summary>
        /// The old box is unsubscribed and the new one subscribed. Its selection changes drive the
        /// panel's displayed formatting.
        /// </summary>
        protected virtual void OnOurRichTextBoxChanged(DependencyPropertyChangedEventArgs e)
        {
            // The old value is read from the event args, because the property already holds the
            // new box.
            OurRichTextBox oldBox = e.OldValue as OurRichTextBox;
            if (oldBox != null)
            {
                oldBox.SelectionChanged -= new RoutedEventHandler(OurRichTextBox_SelectionChanged);
            }
            // Setting the property to null only detaches, leaving no box subscribed.
            if (OurRichTextBox != null)
            {
                OurRichTextBox.SelectionChanged += new RoutedEventHandler(OurRichTextBox_SelectionChanged);
            }
        }

        /// <summary>
        /// Whole points only, with a default of 8. Setting it applies the size to the selection
        /// unless the value came from reading the selection.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Register("FontSize", typeof(int), typeof(OurRichTextBoxFormat), new FrameworkPropertyMetadata(8, OnFontSizeChanged));
        public int FontSize
        {
            get { return (int)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        static void OnFontSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurRichTextBoxFormat)d).OnFontSizeChanged(e);
        }

        protected virtual void OnFontSizeChanged(DependencyPropertyChangedEventArgs e)
        {
            if (!_updatingSelection && OurRichTextBox != null)
            {
                // The int is widened to double because the document's FontSize property is a
                // double.
                double size = Convert.ToDouble((int)e.NewValue);
                OurRichTextBox.Selection.ApplyPropertyValue(Control.FontSizeProperty, size);
                // Focus goes back to the box so typing continues after using the panel, as in the
                // other handlers.
                OurRichTextBox.Focus();
            }
        }

        /// <summary>
        /// True only during SelectionChanged. Every handler that edits the selection checks it, so
        /// setting controls from the selection is not fed back into the text.
        /// </summary>
        private bool _updatingSelection;


        /// <summary>
        /// Defaults to 1.
        /// </summary>
        public static readonly DependencyProperty ColorThemeIdProperty = DependencyProperty.Register("ColorThemeId", typeof(int), typeof(OurRichTextBoxFormat), new FrameworkPropertyMetadata(1));
        public int ColorThemeId
        {
            get { return (int)GetValue(ColorThemeIdProperty); }
            set { SetValue(ColorThemeIdProperty, value); }
        }

        public OurRichTextBoxFormat()
        {
            InitializeComponent();
        }
        private void btnHighlightColor_ColorChanged(object sender, ColorChangedEventArgs e)
        {
            if (OurRichTextBox != null && !_updatingSelection)
            {
                // A new solid brush of the picked colour becomes the selection's background.
                OurRichTextBox.Selection.ApplyPropertyValue(
                    TextElement.BackgroundProperty,
                    new SolidColorBrush { Color = e.Color });
                OurRichTextBox.Focus();
            }
        }

        private void btnFontColor_ColorChanged(object sender, ColorChangedEventArgs e)
        {
            if (OurRichTextBox != null && !_updatingSelection)
            {
                OurRichTextBox.Selection.ApplyPropertyValue(
                    TextElement.ForegroundProperty,
                    new SolidColorBrush { Color = e.Color });
                OurRichTextBox.Focus();
            }
        }

        private void TextDecoration_Click(object sender, RoutedEventArgs e)
        {
            // Each button toggles its formatting on the selection, as the editing keys do.
            if (OurRichTextBox == null || _updatingSelection)
                return;

            if (sender == btnFontBold)
                EditingCommands.ToggleBold.Execute(null, OurRichTextBox);
            else if (sender == btnFontItalic)
                EditingCommands.ToggleItalic.Execute(null, OurRichTextBox);
            else if (sender == btnUnderline)
                EditingCommands.ToggleUnderline.Execute(null, OurRichTextBox);
            else if (sender == btnSubscript)
                EditingCommands.ToggleSubscript.Execute(null, OurRichTextBox);
            else if (sender == btnSuperscript)
                EditingCommands.ToggleSuperscript.Execute(null, OurRichTextBox);
            // Runs even when the sender matches none of the five buttons.
            OurRichTextBox.Focus();
        }

        private void cmbFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((OurRichTextBox != null) && (cmbFont.SelectedValue != null) && (!_updatingSelection))
            {
                // The combo's selected value is used as a FontFamily, and only its Source name is
                // applied.
                string fontName = ((FontFamily)cmbFont.SelectedValue).Source;
                OurRichTextBox.Selection.ApplyPropertyValue(Control.FontFamilyProperty, fontName);
                OurRichTextBox.Focus();
            }
        }

        private void OurRichTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Only the event is used; the sender is not needed because the attached box is read
            // from the property.
            SelectionChanged();
        }
        private void SelectionChanged()
        {
            // Raised first so that every control assignment below skips its apply-to-selection
            // handler.
            _updatingSelection = true;

            #region Font Family
            FontFamily family = null;
            // These defaults are shown whenever the selection has no single value, such as mixed
            // fonts.
            string fontName = "Tahoma";
            #endregion
            #region Font Size
            int fontSize = 8;
            #endregion
            #region Font Style
            bool bo = false;
            bool italic = false;
            bool unl = false;
            #endregion
            #region Font Color and Highlight Color
            Color fontColor = Colors.Transparent;
            Color highlightColor = Colors.Transparent;

            #endregion

            TextRange tr = new TextRange(OurRichTextBox.Selection.Start, OurRichTextBox.Selection.End);
            #region Font Family
            // A selection with mixed values yields DependencyProperty.UnsetValue rather than a
            // FontFamily, so the cast gives null and "Tahoma" stays.
            family = tr.GetPropertyValue(TextElement.FontFamilyProperty) as FontFamily;
            #endregion
            #region Font Size
            object obSize = tr.GetPropertyValue(TextElement.FontSizeProperty);
            // Only a uniform double is used. Convert.ToInt32 rounds it, so 12.0 shows as 12, 10.5
            // as 10 and 11.5 as 12.
            if (obSize != null && obSize.GetType() == typeof(double))
            {
                fontSize = Convert.ToInt32(obSize);
            }
            #endregion
            if (family != null)
            {
                fontName = family.Source;
            }

            #region Font Color
            object fc = tr.GetPropertyValue(TextElement.ForegroundProperty);
            if (fc != null && fc is SolidColorBrush)
            {
                fontColor = ((SolidColorBrush)fc).Color;
            }
            else
            {
                // When the selection's brush is mixed or not solid, the box's own foreground is
                // shown and is cast as a solid brush.
                fontColor = ((SolidColorBrush)OurRichTextBox.Foreground).Color;
            }
            #endregion

            #region Highlight Color
            object hc = tr.GetPropertyValue(TextElement.BackgroundProperty);
            if (hc != null && hc is SolidColorBrush)
            {
                highlightColor = ((SolidColorBrush)hc).Color;
            }
            else
            {
                // The box's own background is used in the same way when the selection has no
                // single solid highlight.
                highlightColor = ((SolidColorBrush)OurRichTextBox.Background).Color;
            }
            #endregion
            #region Font Style

            object bold = tr.GetPropertyValue(TextElement.FontWeightProperty);

            // Only a weight whose name is exactly "Bold" checks the button, so SemiBold or Black
            // leave it unchecked.
            if (bold != null && bold.ToString() == "Bold")
            {
                bo = true;
            }
            object fs = tr.GetPropertyValue(TextElement.FontStyleProperty);
            if (fs != null && fs.ToString() == "Italic")
            {
                italic = true;
            }
            object dec = tr.GetPropertyValue(Inline.TextDecorationsProperty);
            // This is a reference comparison, so only that exact Underline collection instance
            // counts as underlined.
            if (dec != null && dec == TextDecorations.Underline)
            {
                unl = true;
            }
            #endregion

            // This assignment runs OnFontSizeChanged, which does nothing while _updatingSelection
            // is set.
            FontSize = fontSize;
            cmbFont.SelectedValue = new System.Windows.Media.FontFamily(fontName);
            btnFontBold.IsChecked = bo;
            btnFontItalic.IsChecked = italic;
            btnUnderline.IsChecked = unl;
            btnHighlightColor.SelectedColor = highlightColor;
            btnFontColor.SelectedColor = fontColor;

            // Cleared only after every control has been updated. From here on, user changes to the
            // controls apply to the text again.
            _updatingSelection = false;
        }
    }
}
