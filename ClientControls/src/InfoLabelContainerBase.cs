/*
 * Provides a base control with two parallel sets of styling dependency properties, one for data
 * text and one for label text, plus a Count that drives a read-only IsEmpty flag. Subclasses hand
 * InfoLabelItem instances to BindDataItemProperties or BindLabelItemProperties. Those methods bind
 * the item's styling properties one-way to this container, so one setting styles every bound item.
 * Count changes pass through OnCountChanged to SetIsEmpty, and IsEmpty changes reach the virtual
 * OnIsEmptyChanged, which does nothing here unless overridden.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class InfoLabelContainerBase : OurBaseControl
    {
        /// <summary>
        /// The Data* properties style the data items bound by BindDataItemProperties. Their
        /// defaults are size 12, normal style and weight, a black foreground, and no font family or
        /// decorations.
        /// </summary>
        public static readonly DependencyProperty DataFontFamilyProperty = DependencyProperty.Register("DataFontFamily", typeof(FontFamily), typeof(InfoLabelContainerBase), new UIPropertyMetadata(null));
        /// <summary>
        /// The default must be a double literal. The property is typed double, and an int default
        /// such as 12 would make registration throw when the type is initialised.
        /// </summary>
        public static readonly DependencyProperty DataFontSizeProperty = DependencyProperty.Register("DataFontSize", typeof(double), typeof(InfoLabelContainerBase), new UIPropertyMetadata(12.0));
        public static readonly DependencyProperty DataFontStyleProperty = DependencyProperty.Register("DataFontStyle", typeof(FontStyle), typeof(InfoLabelContainerBase), new UIPropertyMetadata(FontStyles.Normal));
        public static readonly DependencyProperty DataFontWeightProperty = DependencyProperty.Register("DataFontWeight", typeof(FontWeight), typeof(InfoLabelContainerBase), new UIPropertyMetadata(FontWeights.Normal));
        public static readonly DependencyProperty DataForegroundProperty = DependencyProperty.Register("DataForeground", typeof(Brush), typeof(InfoLabelContainerBase), new UIPropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty DataTextDecorationsProperty = DependencyProperty.Register("DataTextDecorations", typeof(TextDecorationCollection), typeof(InfoLabelContainerBase), new UIPropertyMetadata(null));

        /// <summary>
        /// The Label* properties style the items bound by BindLabelItemProperties. Their defaults
        /// match the data set except for the italic style.
        /// </summary>
        public static readonly DependencyProperty LabelFontFamilyProperty = DependencyProperty.Register("LabelFontFamily", typeof(FontFamily), typeof(InfoLabelContainerBase), new UIPropertyMetadata(null));
        public static readonly DependencyProperty LabelFontSizeProperty = DependencyProperty.Register("LabelFontSize", typeof(double), typeof(InfoLabelContainerBase), new UIPropertyMetadata(12.0));
        public static readonly DependencyProperty LabelFontStyleProperty = DependencyProperty.Register("LabelFontStyle", typeof(FontStyle), typeof(InfoLabelContainerBase), new UIPropertyMetadata(FontStyles.Italic));
        public static readonly DependencyProperty LabelFontWeightProperty = DependencyProperty.Register("LabelFontWeight", typeof(FontWeight), typeof(InfoLabelContainerBase), new UIPropertyMetadata(FontWeights.Normal));
        public static readonly DependencyProperty LabelForegroundProperty = DependencyProperty.Register("LabelForeground", typeof(Brush), typeof(InfoLabelContainerBase), new UIPropertyMetadata(Brushes.Black));
        /// <summary>
        /// Alignment and margin exist only for labels and default to right-aligned with zero
        /// margin. They bind to the label item's own layout properties.
        /// </summary>
        public static readonly DependencyProperty LabelHorizontalAlignmentProperty = DependencyProperty.Register("LabelHorizontalAlignment", typeof(HorizontalAlignment), typeof(InfoLabelContainerBase), new UIPropertyMetadata(HorizontalAlignment.Right));
        public static readonly DependencyProperty LabelTextDecorationsProperty = DependencyProperty.Register("LabelTextDecorations", typeof(TextDecorationCollection), typeof(InfoLabelContainerBase), new UIPropertyMetadata(null));
        public static readonly DependencyProperty LabelMarginProperty = DependencyProperty.Register("LabelMargin", typeof(Thickness), typeof(InfoLabelContainerBase), new UIPropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Registered read-only with a private key, so only this class and its subclasses can
        /// change it, through SetIsEmpty. Each change runs the instance hook OnIsEmptyChanged.
        /// </summary>
        private static readonly DependencyPropertyKey IsEmptyPropertyKey = DependencyProperty.RegisterReadOnly("IsEmpty", typeof(bool), typeof(InfoLabelContainerBase), new FrameworkPropertyMetadata(true, OnIsEmptyChanged));
        /// <summary>
        /// Public identifier for bindings, triggers and reads; it cannot be used to set the value.
        /// </summary>
        public static readonly DependencyProperty IsEmptyProperty = IsEmptyPropertyKey.DependencyProperty;

        /// <summary>
        /// Each wrapper only calls GetValue or SetValue. XAML and bindings set the property without
        /// going through the wrapper, so any logic added here would be skipped.
        /// </summary>
        public double LabelFontSize
        {
            get
            {
                return (double)GetValue(LabelFontSizeProperty);
            }
            set
            {
                SetValue(LabelFontSizeProperty, value);
            }
        }

        public double DataFontSize
        {
            get
            {
                return (double)GetValue(DataFontSizeProperty);
            }
            set
            {
                SetValue(DataFontSizeProperty, value);
            }
        }

        /// <summary>
        /// The default Brushes.Black is one frozen brush shared by all instances. To change the
        /// colour, assign a new brush instead of modifying the current one.
        /// </summary>
        public Brush LabelForeground
        {
            get
            {
                return (Brush)GetValue(LabelForegroundProperty);
            }
            set
            {
                SetValue(LabelForegroundProperty, value);
            }
        }

        public Brush DataForeground
        {
            get
            {
                return (Brush)GetValue(DataForegroundProperty);
            }
            set
            {
                SetValue(DataForegroundProperty, value);
            }
        }

        public FontFamily LabelFontFamily
        {
            get
            {
                return (FontFamily)GetValue(LabelFontFamilyProperty);
            }
            set
            {
                SetValue(LabelFontFamilyProperty, value);
            }
        }

        public FontFamily DataFontFamily
        {
            get
            {
                return (FontFamily)GetValue(DataFontFamilyProperty);
            }
            set
            {
                SetValue(DataFontFamilyProperty, value);
            }
        }

        public FontStyle LabelFontStyle
        {
            get
            {
                return (FontStyle)GetValue(LabelFontStyleProperty);
            }
            set
            {
                SetValue(LabelFontStyleProperty, value);
            }
        }

        public FontStyle DataFontStyle
        {
            get
            {
                return (FontStyle)GetValue(DataFontStyleProperty);
            }
            set
            {
                SetValue(DataFontStyleProperty, value);
            }
        }

        public FontWeight LabelFontWeight
        {
            get
            {
                return (FontWeight)GetValue(LabelFontWeightProperty);
            }
            set
            {
                SetValue(LabelFontWeightProperty, value);
            }
        }

        public FontWeight DataFontWeight
        {
            get
            {
                return (FontWeight)GetValue(DataFontWeightProperty);
            }
            set
            {
                SetValue(DataFontWeightProperty, value);
            }
        }

        public HorizontalAlignment LabelHorizontalAlignment
        {
            get
            {
                return (HorizontalAlignment)GetValue(LabelHorizontalAlignmentProperty);
            }
            set
            {
                SetValue(LabelHorizontalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Thickness is a struct, so no single instance can alter the shared default margin.
        /// </summary>
        public Thickness LabelMargin
        {
            get
            {
                return (Thickness)GetValue(LabelMarginProperty);
            }
            set
            {
                SetValue(LabelMarginProperty, value);
            }
        }

        public TextDecorationCollection LabelTextDecorations
        {
            get
            {
                return (TextDecorationCollection)GetValue(LabelTextDecorationsProperty);
            }
            set
            {
                SetValue(LabelTextDecorationsProperty, value);
            }
        }

        public TextDecorationCollection DataTextDecorations
        {
            get
            {
                return (TextDecorationCollection)GetValue(DataTextDecorationsProperty);
            }
            set
            {
                SetValue(DataTextDecorationsProperty, value);
            }
        }

        /// <summary>
        /// Virtual, so subclasses can map Count differently; an override that skips the base call
        /// leaves IsEmpty unchanged. Under the base rule, Count going from 0 to 3 sets false, 3 to
        /// 0 sets true, and -1 counts as not empty.
        /// </summary>
        protected virtual void OnCountChanged(DependencyPropertyChangedEventArgs e)
        {
            // IsEmpty starts true while Count starts 0, and this callback runs only when Count
            // changes. A container whose Count is never set reports empty.
            SetIsEmpty(Count == 0);
        }

        /// <summary>
        /// There is no setter; the value changes only through SetIsEmpty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return (bool)GetValue(IsEmptyProperty);
            }
        }

        /// <summary>
        /// Setting the value the property already has raises no change, so OnIsEmptyChanged runs
        /// only on a real transition.
        /// </summary>
        protected void SetIsEmpty(bool value)
        {
            SetValue(IsEmptyPropertyKey, value);
        }

        /// <summary>
        /// Forwards the static property callback to the instance's virtual hook.
        /// </summary>
        private static void OnIsEmptyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InfoLabelContainerBase)d).OnIsEmptyChanged(e);
        }

        /// <summary>
        /// Called after the new value is stored, so IsEmpty already reads the new value inside an
        /// override.
        /// </summary>
        protected virtual void OnIsEmptyChanged(DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Binds six styling properties of a data item one-way to this container's Data*
        /// properties. Later changes on the container restyle the item, but edits on the item never
        /// flow back. A null item is ignored, and calling again on the same item replaces the
        /// earlier bindings.
        /// </summary>
        protected void BindDataItemProperties(InfoLabelItem dataItem)
        {
            if (dataItem == null) return;

            var binding = new Binding("DataFontSize")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            // Binding paths are property names given as strings. Renaming a property without
            // updating its path leaves the item unstyled, with a binding error instead of a
            // compile error.
            dataItem.SetBinding(InfoLabelItem.ItemFontSizeProperty, binding);

            binding = new Binding("DataFontFamily")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            dataItem.SetBinding(InfoLabelItem.ItemFontFamilyProperty, binding);

            binding = new Binding("DataFontStyle")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            dataItem.SetBinding(InfoLabelItem.ItemFontStyleProperty, binding);

            binding = new Binding("DataFontWeight")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            dataItem.SetBinding(InfoLabelItem.ItemFontWeightProperty, binding);

            binding = new Binding("DataForeground")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            dataItem.SetBinding(InfoLabelItem.ItemForegroundProperty, binding);

            binding = new Binding("DataTextDecorations")
            {
                Source = this,
                Mode = BindingMode.OneWay,
            };

            dataItem.SetBinding(InfoLabelItem.ItemTextDecorationsProperty, binding);

        }

        /// <summary>
        /// Follows the same pattern for labels with eight bindings: the six shared styling
        /// properties plus alignment and margin.
        /// </summary>
        protected void BindLabelItemProperties(InfoLabelItem labelItem)
        {
            if (labelItem == null) return;

            var binding = new Binding("LabelFontSize")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            labelItem.SetBinding(InfoLabelItem.ItemFontSizeProperty, binding);

            binding = new Binding("LabelFontFamily")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            labelItem.SetBinding(InfoLabelItem.ItemFontFamilyProperty, binding);

            binding = new Binding("LabelFontStyle")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            labelItem.SetBinding(InfoLabelItem.ItemFontStyleProperty, binding);

            binding = new Binding("LabelFontWeight")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            labelItem.SetBinding(InfoLabelItem.ItemFontWeightProperty, binding);

            binding = new Binding("LabelForeground")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            labelItem.SetBinding(InfoLabelItem.ItemForegroundProperty, binding);

            binding = new Binding("LabelTextDecorations")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            labelItem.SetBinding(InfoLabelItem.ItemTextDecorationsProperty, binding);

            binding = new Binding("LabelHorizontalAlignment")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            // The unqualified identifier is the element layout property, applied to the label
            // item. The item's own alignment follows LabelHorizontalAlignment, and the container's
            // alignment is untouched.
            labelItem.SetBinding(HorizontalAlignmentProperty, binding);

            binding = new Binding("LabelMargin")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            // Likewise, the item's own margin follows LabelMargin.
            labelItem.SetBinding(MarginProperty, binding);

        }

        /// <summary>
        /// Count drives IsEmpty through OnCountChanged. It starts at 0 with IsEmpty true.
        /// </summary>
        public static readonly DependencyProperty CountProperty = DependencyProperty.Register("Count", typeof(int), typeof(InfoLabelContainerBase), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnCountChanged)));

        /// <summary>
        /// Every change to Count reaches the virtual OnCountChanged through the static callback
        /// below.
        /// </summary>
        public int Count
        {
            get { return (int)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }

        /// <summary>
        /// Static callback required by the property metadata; it forwards to the virtual overload.
        /// </summary>
        private static void OnCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InfoLabelContainerBase)d).OnCountChanged(e);
        }
    }
}
