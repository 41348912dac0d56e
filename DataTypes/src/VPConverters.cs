using System.Windows.Media;

namespace Dorvolor.DataTypes
{
    public static class VPConverters
    {
        /// <summary>
        /// Creates a color object from a color code.
        /// </summary>
        /// <param name="colorCode">A value that represents the color to be obtained.</param>
        /// <returns>Color</returns>
        public static Color GetColor(int colorCode)
        {
            var color = new Color();
            var bytes = System.BitConverter.GetBytes(colorCode);
            color.R = bytes[0];
            color.G = bytes[1];
            color.B = bytes[2];
            color.A = bytes[3];
            return color;
        }

        /// <summary>
        /// Creates a color object from a color code.  Missing alpha value will be considered zero, so it's automatically set to 255 if zero.
        /// </summary>
        /// <param name="colorCode">A value that represents the color to be obtained.</param>
        /// <returns>Color</returns>
        public static Color GetColorAddMissingAlpha(int colorCode)
        {
            var color = new Color();
            var bytes = System.BitConverter.GetBytes(colorCode);
            color.R = bytes[0];
            color.G = bytes[1];
            color.B = bytes[2];
            color.A = bytes[3];
            // A code with no alpha byte, such as 0x0000FF, would otherwise be fully transparent;
            // it becomes opaque instead.
            if (color.A == 0)
                color.A = 255;
            return color;
        }

        public static System.Drawing.Color GetSystemDrawingColor(int colorCode)
        {
            var bytes = System.BitConverter.GetBytes(colorCode);

            // Same byte layout as GetColor; FromArgb takes alpha first.
            return System.Drawing.Color.FromArgb(bytes[3], bytes[0], bytes[1], bytes[2]);
        }

        /// <summary>
        /// Inverse of GetColor: packs A, B, G, R from high byte to low, so
        /// GetColor(GetIntFromColor(c)) returns c. An alpha above 127 makes the result negative.
        /// </summary>
        public static int GetIntFromColor(Color color)
        {
            int result = 0;
            result |= color.A;
            result <<= 8;
            result |= color.B;
            result <<= 8;
            result |= color.G;
            result <<= 8;
            result |= color.R;

            return result;
        }
    }
}
