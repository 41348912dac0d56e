/*
 * Searches a visual tree depth first for the first ScrollViewer, checking the given element before
 * its children in index order.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;


namespace Dorvolor.Client.Controls.ClientControls.Helpers
{
    public static class ScrollViewerHelper
    {

        public static DependencyObject GetScrollViewer(DependencyObject o)
        {

            if (o is ScrollViewer)
            {
                return o;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = VisualTreeHelper.GetChild(o, i);
                var result = GetScrollViewer(child);
                // The first subtree that returns non-null wins; later children are not searched.
                if (result != null) { return result; }
            }

            return null;
        }
   
    }
}
