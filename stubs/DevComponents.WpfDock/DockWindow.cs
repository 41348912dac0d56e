// Stand-in for the vendor's dock window (not served by any registry), written from its callers
// (MelsaFen): a tab of a DockWindowGroup with a header and, while CanClose, a close button. Closing
// may be cancelled; otherwise the window leaves its group and Closed follows. Selecting the window
// raises Activated; an auto-hidden window hides its group while every window of it is hidden.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace DevComponents.WpfDock
{
    public delegate void CancelSourceRoutedEventHandler(object sender, CancelSourceRoutedEventArgs e);

    public class CancelSourceRoutedEventArgs : RoutedEventArgs
    {
        public CancelSourceRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public bool Cancel { get; set; }
    }

    public class DockWindow : TabItem
    {
        public static readonly RoutedCommand CloseCommand = new RoutedCommand("Close", typeof(DockWindow));

        public static readonly RoutedEvent ClosingEvent =
            EventManager.RegisterRoutedEvent("Closing", RoutingStrategy.Bubble, typeof(CancelSourceRoutedEventHandler), typeof(DockWindow));
        public static readonly RoutedEvent ClosedEvent =
            EventManager.RegisterRoutedEvent("Closed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DockWindow));
        public static readonly RoutedEvent ActivatedEvent =
            EventManager.RegisterRoutedEvent("Activated", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DockWindow));

        public static readonly DependencyProperty CanCloseProperty =
            DependencyProperty.Register("CanClose", typeof(bool), typeof(DockWindow), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty IsAutoHideProperty =
            DependencyProperty.Register("IsAutoHide", typeof(bool), typeof(DockWindow), new FrameworkPropertyMetadata(false, OnIsAutoHideChanged));

        static DockWindow()
        {
            HeaderTemplateProperty.OverrideMetadata(typeof(DockWindow), new FrameworkPropertyMetadata(CreateHeaderTemplate()));
        }

        public DockWindow()
        {
            CommandBindings.Add(new CommandBinding(CloseCommand, (s, e) => Close(), (s, e) => e.CanExecute = CanClose));
        }

        public bool CanClose
        {
            get { return (bool)GetValue(CanCloseProperty); }
            set { SetValue(CanCloseProperty, value); }
        }

        /// <summary>An auto-hidden window does not take room in the dock site.</summary>
        public bool IsAutoHide
        {
            get { return (bool)GetValue(IsAutoHideProperty); }
            set { SetValue(IsAutoHideProperty, value); }
        }

        public event CancelSourceRoutedEventHandler Closing
        {
            add { AddHandler(ClosingEvent, value); }
            remove { RemoveHandler(ClosingEvent, value); }
        }

        public event RoutedEventHandler Closed
        {
            add { AddHandler(ClosedEvent, value); }
            remove { RemoveHandler(ClosedEvent, value); }
        }

        public event RoutedEventHandler Activated
        {
            add { AddHandler(ActivatedEvent, value); }
            remove { RemoveHandler(ActivatedEvent, value); }
        }

        /// <summary>Selects the window and moves the keyboard focus into its content.</summary>
        public void FocusContent()
        {
            IsSelected = true;
            UIElement content = Content as UIElement;
            if (content != null && !content.Focus())
                content.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        /// <summary>Raises Closing and, unless a handler cancels, takes the window out of its group and raises Closed.</summary>
        public void Close()
        {
            CancelSourceRoutedEventArgs closing = new CancelSourceRoutedEventArgs(ClosingEvent, this);
            RaiseEvent(closing);
            if (closing.Cancel)
                return;
            ItemsControl group = ItemsControl.ItemsControlFromItemContainer(this);
            if (group != null && group.Items.Contains(this))
                group.Items.Remove(this);
            RaiseEvent(new RoutedEventArgs(ClosedEvent, this));
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            RaiseEvent(new RoutedEventArgs(ActivatedEvent, this));
        }

        private static void OnIsAutoHideChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            DockWindowGroup group = ItemsControl.ItemsControlFromItemContainer(o) as DockWindowGroup;
            if (group != null)
                group.UpdateVisibility();
        }

        // The header shows the Header and, while CanClose, a button that runs CloseCommand.
        private static DataTemplate CreateHeaderTemplate()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
            FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(DockPanel.DockProperty, Dock.Right);
            button.SetValue(ContentControl.ContentProperty, "x");
            button.SetValue(FrameworkElement.MarginProperty, new Thickness(6, 0, 0, 0));
            button.SetValue(Control.PaddingProperty, new Thickness(3, 0, 3, 0));
            button.SetValue(ButtonBase.CommandProperty, CloseCommand);
            button.SetBinding(UIElement.VisibilityProperty, new Binding("CanClose")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DockWindow), 1),
                Converter = new BooleanToVisibilityConverter()
            });
            panel.AppendChild(button);
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetBinding(ContentPresenter.ContentProperty, new Binding());
            panel.AppendChild(header);
            return new DataTemplate { VisualTree = panel };
        }
    }
}
