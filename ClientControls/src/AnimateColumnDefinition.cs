/*
 * Mirrors a plain double dependency property, which standard WPF animations can target, into the
 * column's star width, so animating the double resizes the column.
 */
using System.Windows.Controls;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class AnimateColumnDefinition : ColumnDefinition
    {
        /// <summary>
        /// The default of 0 raises no change callback, so Width keeps its own value until
        /// AnimateWidth is first set.
        /// </summary>
        public static readonly DependencyProperty AnimateWidthProperty =
            DependencyProperty.Register("AnimateWidth",
            typeof(double), typeof(AnimateColumnDefinition),
            new FrameworkPropertyMetadata((double)0, OnAnimateWidthChanged));

        /// <summary>
        /// Forwards to the virtual instance method so subclasses can override the reaction.
        /// </summary>
        private static void OnAnimateWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnimateColumnDefinition)d).OnAnimateWidthChanged(e);
        }

        protected virtual void OnAnimateWidthChanged(DependencyPropertyChangedEventArgs e)
        {
            // GridLength rejects negatives, so values below zero are clamped: -0.3 gives 0*, 2.5
            // gives 2.5*.
            this.Width = new GridLength((this.AnimateWidth < 0 ? 0 : AnimateWidth), GridUnitType.Star);
        }

        public double AnimateWidth
        {
            get { return (double)this.GetValue(AnimateWidthProperty); }
            set { this.SetValue(AnimateWidthProperty, value); }
        }
    }
}
