using System.Windows;

namespace ImagingLibrary
{
    /// <summary>
    /// A serializable stand-in for an annotation shape, turned back into its element on load.
    /// </summary>
    public interface IUISurrogate
    {
        /// <summary>
        /// Converts the surrogate to its UIElement.
        /// </summary>
        /// <returns>The UIElement.</returns>
        UIElement ToUIElement();
    }
}
