using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// A panel that an AutoResizePanelContainer lays out: the container sizes and places it, sorts it
    /// by Position and tells it its LayoutMode. Pressing the header (PART_Header) starts a drag;
    /// double-clicking it asks the container to expand the panel.
    /// </summary>
    public abstract class AutoResizePanel : HeaderedContentControl
    {
        private const string HeaderName = "PART_Header";

        public static readonly DependencyProperty LayoutModeProperty =
            DependencyProperty.Register("LayoutMode", typeof(OurBasePanelLayoutModes), typeof(AutoResizePanel),
                new FrameworkPropertyMetadata(OurBasePanelLayoutModes.Normal, OnLayoutModeChanged));
        public static readonly DependencyProperty CanExpandAndCollapseProperty =
            DependencyProperty.Register("CanExpandAndCollapse", typeof(bool), typeof(AutoResizePanel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty PanelMinWidthProperty =
            DependencyProperty.Register("PanelMinWidth", typeof(double), typeof(AutoResizePanel), new FrameworkPropertyMetadata(200d));
        public static readonly DependencyProperty PanelMinHeightProperty =
            DependencyProperty.Register("PanelMinHeight", typeof(double), typeof(AutoResizePanel), new FrameworkPropertyMetadata(250d));
        public static readonly DependencyProperty CollapsedHeightProperty =
            DependencyProperty.Register("CollapsedHeight", typeof(double), typeof(AutoResizePanel), new FrameworkPropertyMetadata(100d));
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(int), typeof(AutoResizePanel), new FrameworkPropertyMetadata(0));

        /// <summary>Raised when the user asks for this panel to be expanded (or, expanded, restored).</summary>
        public event EventHandler Expand;

        /// <summary>Raised when the user presses the header; the container starts dragging once the mouse moves.</summary>
        public event MouseButtonEventHandler DragStarted;

        public OurBasePanelLayoutModes LayoutMode
        {
            get { return (OurBasePanelLayoutModes)GetValue(LayoutModeProperty); }
            set { SetValue(LayoutModeProperty, value); }
        }

        public bool CanExpandAndCollapse
        {
            get { return (bool)GetValue(CanExpandAndCollapseProperty); }
            set { SetValue(CanExpandAndCollapseProperty, value); }
        }

        public double PanelMinWidth
        {
            get { return (double)GetValue(PanelMinWidthProperty); }
            set { SetValue(PanelMinWidthProperty, value); }
        }

        public double PanelMinHeight
        {
            get { return (double)GetValue(PanelMinHeightProperty); }
            set { SetValue(PanelMinHeightProperty, value); }
        }

        /// <summary>The height the container gives the panel while another one is expanded.</summary>
        public double CollapsedHeight
        {
            get { return (double)GetValue(CollapsedHeightProperty); }
            set { SetValue(CollapsedHeightProperty, value); }
        }

        /// <summary>The panel's place in the container's order (see BasePanelPositionSorter).</summary>
        public int Position
        {
            get { return (int)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var header = GetTemplateChild(HeaderName) as UIElement;
            if (header != null)
            {
                header.MouseLeftButtonDown += Header_MouseLeftButtonDown;
            }
        }

        protected virtual void OnLayoutModeChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnLayoutModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AutoResizePanel)d).OnLayoutModeChanged(e);
        }

        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                if (CanExpandAndCollapse && Expand != null)
                {
                    Expand(this, EventArgs.Empty);
                }
                return;
            }

            if (DragStarted != null)
            {
                DragStarted(this, e);
            }
        }
    }

    /// <summary>
    /// Orders panels by Position, lowest first.
    /// </summary>
    public class BasePanelPositionSorter : System.Collections.Generic.IComparer<AutoResizePanel>
    {
        public int Compare(AutoResizePanel x, AutoResizePanel y)
        {
            return x.Position.CompareTo(y.Position);
        }
    }
}
