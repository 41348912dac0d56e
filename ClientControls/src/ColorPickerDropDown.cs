/*
 * Drop-down color picker that keeps two dependency properties, SelectedColor and
 * SelectedColorBrush, in step with a templated combo box. The constructor builds the list: a first
 * entry that opens ColorPickerDialog, then every named color from Colors. After OnApplyTemplate
 * finds the combo box, a change to either property updates the other and then the selection. A
 * user pick flows back through ColorSelectionChanged, which sets SelectedColor and raises
 * ColorChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Reflection;
using Dorvolor.DataTypes.ExtensionMethods;


namespace Dorvolor.Client.Controls.ClientControls
{
    public class ColorPickerDropDown : OurBaseControl
    {
        /// <summary>
        /// The template must contain a ComboBox with this name, or OnApplyTemplate throws.
        /// </summary>
        private const string ComboBoxName = "PART_ColorContainer";

        /// <summary>
        /// The default is null, but each constructor assigns its own new list, so instances never
        /// share entries.
        /// </summary>
        public static readonly DependencyProperty ColorCollectionProperty = DependencyProperty.Register("ColorCollection", typeof(List<ColorClass>), typeof(ColorPickerDropDown), new UIPropertyMetadata(null));

        /// <summary>
        /// Raised only after a user pick changes SelectedColor. A value set from code re-selects an
        /// item whose color already matches, so it is not raised then.
        /// </summary>
        public event EventHandler<EventArgs> ColorChanged;

        static ColorPickerDropDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPickerDropDown), new FrameworkPropertyMetadata(typeof(ColorPickerDropDown)));
        }


        public ColorPickerDropDown()
        {
            FillColorList();
        }

        #region Combobox
        private ComboBox _cboColor;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _cboColor = (ComboBox)Template.FindName(ComboBoxName, this);

            if (_cboColor == null)
            {
                throw new ArgumentNullException("PART_ColorContainer missing from control template.");
            }

            _cboColor.SelectionChanged += ColorSelectionChanged;

            // Property callbacks that ran before the template existed returned early, so the
            // selection is synced here.
            SetSelectedColor();
        }
        #endregion

        #region Properties
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPickerDropDown),
                new FrameworkPropertyMetadata(Colors.White, FrameworkPropertyMetadataOptions.Inherits, OnSelectedColorPropertyChanged));

        public List<ColorClass> ColorCollection
        {
            get { return (List<ColorClass>)GetValue(ColorCollectionProperty); }
            set { SetValue(ColorCollectionProperty, value); }
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        static void OnSelectedColorPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var control = obj as ColorPickerDropDown;
            var newValue = (Color)args.NewValue;
            // Before the template is applied, the change is not passed on to the other property.
            if (control == null || control._cboColor == null) return;


            // When the brush differs, assigning it runs the brush callback. That callback sees
            // equal colors and calls SetSelectedColor, so the chain ends after one round. Example:
            // setting Red creates a red brush, and the brush callback then selects the Red entry.
            if (control.SelectedColorBrush == null || control.SelectedColorBrush.Color != newValue)
            {
                control.SelectedColorBrush = new SolidColorBrush(newValue);
            }
            else
            {
                control.SetSelectedColor();
            }
        }

        public static readonly DependencyProperty SelectedColorBrushProperty =
            DependencyProperty.Register("SelectedColorBrush", typeof(SolidColorBrush), typeof(ColorPickerDropDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnSelectedColorBrushPropertyChanged));

        public SolidColorBrush SelectedColorBrush
        {
            get { return (SolidColorBrush)GetValue(SelectedColorBrushProperty); }
            set { SetValue(SelectedColorBrushProperty, value); }
        }

        static void OnSelectedColorBrushPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var control = obj as ColorPickerDropDown;
            var newValue = args.NewValue as SolidColorBrush;
            if (control == null || control._cboColor == null || newValue == null) return;

            // Mirrors the color callback. A different color is pushed to SelectedColor, whose
            // callback finds a matching brush and updates the selection.
            if (control.SelectedColor != newValue.Color)
            {
                control.SelectedColor = newValue.Color;
            }
            else
            {
                control.SetSelectedColor();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Set SelectedIndex of combobox which has SelectedColor
        /// </summary>
        private void SetSelectedColor()
        {
            // The dialog entry is excluded so that the selection always moves off it, even when
            // its placeholder color matches.
            if (_cboColor.SelectedItem != null && ((ColorClass)_cboColor.SelectedItem).Color == SelectedColor
                && ((ColorClass)_cboColor.SelectedItem).Name != Dorvolor.DataTypes.Messages.NewCustomColor) return;


            bool isExistingColor = false;
            foreach (object item in _cboColor.Items)
            {
                ColorClass cc = (ColorClass)item;
                Color c = cc.Color;
                // The first match in list order wins, so when two named colors share a value, the
                // earlier one is selected.
                if (c == SelectedColor && cc.Name != Dorvolor.DataTypes.Messages.NewCustomColor)
                {
                    _cboColor.SelectedIndex = _cboColor.Items.IndexOf(item);
                    isExistingColor = true;
                    break;
                }
            }

            //Non standard color and is not in the box.
            if (!isExistingColor)
            {
                // An unlisted color gets a CustomColor entry just after the dialog entry, and
                // Refresh makes the combo box show the changed list. If the same color is set
                // again, the loop above finds it.
                ColorCollection.Insert(1, new ColorClass() { Color = SelectedColor, Name = Dorvolor.DataTypes.Messages.CustomColor });
                _cboColor.Items.Refresh();
                _cboColor.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Fire ColorChanged event
        /// </summary>
        private void OnColorPropertyChanged()
        {
            if (ColorChanged != null)
            {
                ColorChanged(this, new EventArgs());
            }
        }

        private void ColorSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_cboColor.SelectedItem == null) return;

            ColorClass cc = (ColorClass)_cboColor.SelectedItem;
            // Choosing the dialog entry opens ColorPickerDialog instead of applying its
            // placeholder White.
            if (cc.Name == Dorvolor.DataTypes.Messages.NewCustomColor)
            {
                ColorPickerDialog cpw = new ColorPickerDialog();
                if (cpw.ShowDialog() == true)
                {
                    if (SelectedColor != cpw.SelectedColor)
                    {
                        SelectedColor = cpw.SelectedColor;
                        OnColorPropertyChanged();
                    }
                    else
                    {
                        // If the same color is picked again, or the dialog is cancelled, the
                        // selection moves from the dialog entry back to the current color's entry.
                        SetSelectedColor();
                    }
                }
                else
                {
                    SetSelectedColor();
                }
            }
            else if (SelectedColor != cc.Color)
            {
                SelectedColor = cc.Color;
                OnColorPropertyChanged();
            }
        }

        private void FillColorList()
        {
            // Index 0 holds the dialog entry, and SetSelectedColor inserts custom colors after it.
            ColorCollection = new List<ColorClass>(){
                 new ColorClass()
                 {
                    Color = Colors.White,
                    Name = Dorvolor.DataTypes.Messages.NewCustomColor
                 }
            };


            // Colors has only static properties, so GetValue with a null target reads each one.
            PropertyInfo[] colorsPropertyInfo = typeof(Colors).GetProperties();
            ColorCollection.AddRange(colorsPropertyInfo.Select(prop => new ColorClass()
            {
                Name = prop.Name.AddSpaces(),
                Color = (Color)prop.GetValue(null, null)
            }));
        }
        #endregion
    }
}
