using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Walks the visual tree up to a typed ancestor or down to every typed descendant.
    /// </summary>
    public static class VisualWalker
    {
        /// <summary>
        /// The nearest ancestor of type T (the element itself included), or null. Elements outside
        /// the visual tree (such as content elements) are walked through their logical parent.
        /// </summary>
        public static T FindTypedParentInVisualTree<T>(this DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                element = (element is Visual) ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return element as T;
        }

        /// <summary>
        /// Every descendant of type T in the visual tree, depth first.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null)
                yield break;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if (child is T)
                    yield return (T)child;

                foreach (T descendant in FindVisualChildren<T>(child))
                    yield return descendant;
            }
        }
    }
}
