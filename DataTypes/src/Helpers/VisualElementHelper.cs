/*
 * Walks up from an element to the nearest ancestor, or the element itself, of a given type,
 * following the visual tree and using the logical parent where there is no visual one; returns
 * null when nothing matches.
 */
using System;

using System.Windows;
using System.Windows.Media;

namespace Dorvolor.DataTypes.Helpers
{
    public static class VisualElementHelper
    {
        public static FrameworkElement GetParentElement(DependencyObject element, Type parentType)
        {
            if (element == null)
                return null;

            DependencyObject parentElement;

            while (element != null && !parentType.IsInstanceOfType(element))
            {
                parentElement = VisualTreeHelper.GetParent(element);
                // At a visual root GetParent gives null, so a FrameworkElement's logical Parent
                // keeps the walk going.
                if (parentElement == null && element is FrameworkElement)
                    parentElement = (element as FrameworkElement).Parent;

                element = parentElement;
            }

            return element as FrameworkElement;
        }

        /// <summary>
        /// A match that is not a FrameworkElement comes back null, because the non-generic method
        /// casts its result to FrameworkElement.
        /// </summary>
        public static T GetParentElement<T>(DependencyObject element) where T : DependencyObject
        {
            if (element == null)
                return null;

            Type parentType = typeof(T);

            return GetParentElement(element, parentType) as T;
        }
    }
}
