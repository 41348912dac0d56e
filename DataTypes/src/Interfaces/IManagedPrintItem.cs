using System.Windows;

namespace Dorvolor.DataTypes.Interfaces
{
    /// <summary>
    /// Interface for a printable item that can be used as an item in <see cref="PrintSystem"/> (i.e. Print Special)
    /// </summary>
    public interface IManagedPrintItem
    {
        /// <summary>
        /// Gets the print visual for this item
        /// </summary>
        FrameworkElement GetPrintVisual();

        /// <summary>
        /// Gets the desired size for this item
        /// </summary>
        Size? GetDesiredSize(Size pageSize, double headerHeight, double footerHeight);

        /// <summary>
        /// Callback that gets called back at the end of printing
        /// </summary>
        void OnPrintComplete();

        /// <summary>
        /// Gets the header for this item if there is one
        /// </summary>
        /// <returns></returns>
        FrameworkElement GetHeader();

        /// <summary>
        /// Indicates whether there is a custom page break
        /// </summary>
        bool HasCustomPageBreaks { get; }

        /// <summary>
        /// Gets the next vertical page break for this item
        /// </summary>
        /// <param name="verticalStartPoint">The top point of the page</param>
        /// <param name="suggestedVerticalEndpoint">The bottom point of the page</param>
        /// <returns>The vertical page break location if there is one where the start and bottom points of the page
        /// will be adjusted to ensure there isn't overlap. This can be null if no break is needed from this
        /// <see cref="IManagedPrintItem"/></returns>
        double? GetSuggestedVerticalPageBreak(double verticalStartPoint, double suggestedVerticalEndpoint);

        /// <summary>
        /// Gets the next horizontal page break for this item
        /// </summary>
        /// <param name="horizontalStartPoint">The left point of the page</param>
        /// <param name="suggestedHorizontalEndpoint">The right point of the page</param>
        /// <returns>The horizontal page break location if there is one where the start and bottom points of the page
        /// will be adjusted to ensure there isn't overlap. This can be null if no break is needed from this
        /// <see cref="IManagedPrintItem"/></returns>
        double? GetSuggestedHorizontalPageBreak(double horizontalStartPoint, double suggestedHorizontalEndpoint);
    }
}
