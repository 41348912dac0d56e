using System.Windows;
using System.Windows.Data;

namespace Dorvolor.DataTypes.ExtensionMethods {
    /// <summary>
    /// Provides additional extension methods to the FrameworkElement object.
    /// </summary>
    /// <remarks>
    /// 	<para>Added: 12-08-2008</para>
    /// </remarks>
    public static class FrameworkExtensionMethods {
        /// <summary>
        /// This method causes a CollectionViewSource binding to refresh itself.  This can be useful when a WPF user control
        /// needs to refresh the data source binding to itself and all of its child controls.
        /// </summary>
        /// <param name="baseElement">The base element from which to start the resource lookup.</param>
        /// <param name="viewSourceName">The name of the CollectionViewSource resource.</param>
        /// <remarks>
        /// 	<para>Added: 12-08-2008</para>
        /// </remarks>
        public static void RefreshCollectionViewSource(this FrameworkElement baseElement, string viewSourceName) {
            // FindResource throws when the key is not found in the element, its ancestors or the
            // application resources. The null checks below only cover a resource of another type
            // or a source whose view is not yet created.
            var vs = baseElement.FindResource(viewSourceName) as CollectionViewSource;
            if (vs == null || vs.View == null) {
                return;
            }

            vs.View.Refresh();
        }
    }
}
