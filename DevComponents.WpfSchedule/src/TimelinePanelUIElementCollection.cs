/*
 * A children collection for TimelinePanel that, besides visual parenting, adds each
 * AppointmentView to the panel's logical tree on Add and takes it out after Remove. The base
 * receives a null logical parent, so the panel does its own logical parenting.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Overrides UIElementCollection to provide tracking of logical parent.
    /// </summary>
    public class TimelinePanelUIElementCollection : UIElementCollection
    {
        #region Private variables
        private TimelinePanel _LogicalParent;
        #endregion

        #region Constructor
        public TimelinePanelUIElementCollection(UIElement visualParent, FrameworkElement logicalParent)
            : base(visualParent, null)
        {
            // Null when the parent is not a TimelinePanel, in which case no logical parenting
            // happens.
            _LogicalParent = logicalParent as TimelinePanel;
        }
        #endregion

        #region Public methods
        public override int Add(UIElement element)
        {
            if (_LogicalParent != null && element is AppointmentView)
                _LogicalParent.SetLogicalParent(element);

            return base.Add(element);
        }
        public override void Remove(UIElement element)
        {
            base.Remove(element);

            if (_LogicalParent != null && element is AppointmentView)
                _LogicalParent.ClearLogicalParent(element);
        }
        #endregion
    }
}
