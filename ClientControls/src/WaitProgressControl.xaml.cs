using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for WaitProgressControl.xaml
    /// </summary>
    public partial class WaitProgressControl : UserControl
    {
        public WaitProgressControl()
        {
            InitializeComponent();
        }

        // <summary>Occurs when the template is first applied.</summary>        
        public event RoutedEventHandler TemplateApplied
        {
            add { AddHandler(TemplateAppliedEvent, value); }
            remove { RemoveHandler(TemplateAppliedEvent, value); }
        }
        // <summary>Identifies the TemplateApplied routed event.</summary>       
        public static readonly RoutedEvent TemplateAppliedEvent = EventManager.RegisterRoutedEvent("TemplateApplied", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WaitProgressControl));

        /// <summary>
        /// The event is raised after the base call, so handlers run once the template's visual tree
        /// exists.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.RaiseTemplateAppliedEvent();
        }

        // <summary>Raises the TemplateApplied event over the routed event system.</summary>
        protected RoutedEventArgs RaiseTemplateAppliedEvent()
        {
            return RaiseTemplateAppliedEvent(this);
        }

        // <summary>Raises the TemplateApplied routed event on the specified target element.</summary>
        internal static RoutedEventArgs RaiseTemplateAppliedEvent(DependencyObject target)
        {
            // With a null target, no event is raised and callers get null instead of the
            // arguments.
            if (target == null)
                return null;
            RoutedEventArgs args = new RoutedEventArgs();
            args.RoutedEvent = WaitProgressControl.TemplateAppliedEvent;

            (target as FrameworkElement).RaiseEvent(args);
            // The arguments are returned so callers can inspect Handled after the route completes.
            return args;
        }
    }
}
