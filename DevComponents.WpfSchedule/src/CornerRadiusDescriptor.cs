/*
 * Turns a CornerRadius and a border Thickness into eight radii, two per corner, each tied to one
 * adjoining edge. For an outer edge, every nonzero corner grows by half the thickness of the
 * matching border side, and a zero corner stays at zero on both sides. For an inner edge, every
 * radius shrinks by half that thickness and is clamped at zero.
 */
using System;
using System.Windows;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Each field name gives the edge first and then the corner. LeftTop is the top-left corner
    /// paired with the left border, and TopLeft is the same corner paired with the top border.
    /// </summary>
    internal struct CornerRadiusDescriptor
    {
        internal CornerRadiusDescriptor(CornerRadius radius, Thickness borders, bool outer)
        {
            // These are half the left, top, right and bottom border thicknesses.
            double hw = 0.5 * borders.Left;
            double hn = 0.5 * borders.Top;
            double he = 0.5 * borders.Right;
            double hs = 0.5 * borders.Bottom;
            if (outer)
            {
                // A zero radius is not grown, so a square corner stays square however thick its
                // borders are.
                if (DrawingHelpers.IsZero(radius.TopLeft))
                    this.LeftTop = this.TopLeft = 0;
                else
                {
                    // With radius 4, a left border of 2 and a top border of 6, LeftTop becomes 5
                    // and TopLeft becomes 7.
                    this.LeftTop = radius.TopLeft + hw;
                    this.TopLeft = radius.TopLeft + hn;
                }

                if (DrawingHelpers.IsZero(radius.TopRight))
                    this.TopRight = this.RightTop = 0;
                else
                {
                    this.TopRight = radius.TopRight + hn;
                    this.RightTop = radius.TopRight + he;
                }

                if (DrawingHelpers.IsZero(radius.BottomRight))
                    this.RightBottom = this.BottomRight = 0;
                else
                {
                    this.RightBottom = radius.BottomRight + he;
                    this.BottomRight = radius.BottomRight + hs;
                }

                if (DrawingHelpers.IsZero(radius.BottomLeft))
                    this.BottomLeft = this.LeftBottom = 0;
                else
                {
                    this.BottomLeft = radius.BottomLeft + hs;
                    this.LeftBottom = radius.BottomLeft + hw;
                }
            }
            else
            {
                // With radius 4 and a left border of 10, 4 − 5 = −1, which is clamped to 0.
                this.LeftTop = Math.Max(0, radius.TopLeft - hw);
                this.TopLeft = Math.Max(0, radius.TopLeft - hn);

                this.TopRight = Math.Max(0, radius.TopRight - hn);
                this.RightTop = Math.Max(0, radius.TopRight - he);

                this.RightBottom = Math.Max(0, radius.BottomRight - he);
                this.BottomRight = Math.Max(0, radius.BottomRight - hs);

                this.BottomLeft = Math.Max(0, radius.BottomLeft - hs);
                this.LeftBottom = Math.Max(0, radius.BottomLeft - hw);
            }
        }

        internal double LeftTop;
        internal double TopLeft;
        internal double TopRight;
        internal double RightTop;
        internal double RightBottom;
        internal double BottomRight;
        internal double BottomLeft;
        internal double LeftBottom;
    }
}
