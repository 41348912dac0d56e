/*
 * Shows a clickable link that, when clicked, copies its current destination kind, id and object
 * into a GotoLinkEventArgs and raises a navigation routed event through OurRoutedEventManager, so
 * an ancestor does the actual navigation. The id and object properties have change callbacks that
 * forward to empty virtual hooks. A derived control can override these to react, for example by
 * refreshing what it shows, without registering its own metadata.
 */
using System.Windows;
using System.Windows.Input;

using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Controls.ClientControls
{
    public partial class GotoLink : OurBaseUserControl
    {
        #region properties

        /// <summary>
        /// The default is the enum's zero value, so an unset link reports that member as its
        /// destination.
        /// </summary>
        public static readonly DependencyProperty LinkDestinationProperty =
            DependencyProperty.Register("LinkDestination", typeof(GotoLinkDestination), typeof(GotoLink),
                new FrameworkPropertyMetadata(default(GotoLinkDestination)));
        public static readonly DependencyProperty LinkToolTipProperty =
            DependencyProperty.Register("LinkToolTip", typeof(string), typeof(GotoLink),
                new FrameworkPropertyMetadata(string.Empty));
        /// <summary>
        /// The id defaults to 0. Together with a null LinkDestinationObject, this describes a link
        /// that has no target set.
        /// </summary>
        public static readonly DependencyProperty LinkDestinationIdProperty =
            DependencyProperty.Register("LinkDestinationId", typeof(int), typeof(GotoLink),
                new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnLinkDestinationIdChanged)));
        public static readonly DependencyProperty LinkDestinationObjectProperty =
            DependencyProperty.Register("LinkDestinationObject", typeof(object), typeof(GotoLink),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnLinkDestinationObjectChanged)));

        #endregion properties

        public GotoLink()
        {
            InitializeComponent();
        }

        #region jump

        /// <summary>
        /// The args are built at click time, so the handler always sees the latest bound values
        /// rather than values cached earlier.
        /// </summary>
        private void Goto_Click(object sender, MouseButtonEventArgs e)
        {
            GotoLinkEventArgs args = new GotoLinkEventArgs()
            {
                Destination = LinkDestination,
                LinkId = LinkDestinationId,
                LinkObject = LinkDestinationObject
            };
            OurRoutedEventManager.RaiseNavigateToGotoLinkEvent(this, args);
        }

        #endregion

        #region change callbacks

        /// <summary>
        /// These do nothing here. They exist only as override points and run after the dependency
        /// property system has stored the new value.
        /// </summary>
        protected virtual void OnLinkDestinationIdChanged(DependencyPropertyChangedEventArgs e)
        {
        }
        protected virtual void OnLinkDestinationObjectChanged(DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion

        #region public properties

        public GotoLinkDestination LinkDestination
        {
            get
            {
                return (GotoLinkDestination)GetValue(LinkDestinationProperty);
            }
            set
            {
                SetValue(LinkDestinationProperty, value);
            }
        }

        public string LinkToolTip
        {
            get
            {
                return (string)GetValue(LinkToolTipProperty);
            }
            set
            {
                SetValue(LinkToolTipProperty, value);
            }
        }

        /// <summary>
        /// Because this is an int dependency property, assigning the same value again does not
        /// raise OnLinkDestinationIdChanged.
        /// </summary>
        public int LinkDestinationId
        {
          get
          {
            return (int)GetValue(LinkDestinationIdProperty);
          }
          set
          {
            SetValue(LinkDestinationIdProperty, value);
          }
        }
        /// <summary>
        /// The cast holds because this callback is registered only in metadata owned by GotoLink,
        /// so d is always a GotoLink or a subclass.
        /// </summary>
        private static void OnLinkDestinationIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GotoLink)d).OnLinkDestinationIdChanged(e);
        }

        public object LinkDestinationObject
        {
          get
          {
            return GetValue(LinkDestinationObjectProperty);
          }
          set
          {
            SetValue(LinkDestinationObjectProperty, value);
          }
        }
        /// <summary>
        /// As with the id callback, this static method only dispatches to the virtual instance hook
        /// so that subclasses can react.
        /// </summary>
        private static void OnLinkDestinationObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GotoLink)d).OnLinkDestinationObjectChanged(e);
        }
        #endregion
    }
}
