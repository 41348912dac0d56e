/*
 * Holds the name-and-color pair that the drop-down lists, plus an event argument that carries a
 * color.
 */
using System;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// This is a struct, so casting a combo box item to it yields a copy.
    /// </summary>
    public struct ColorClass
    {
        public string Name
        {
            get;
            set;
        }
        public System.Windows.Media.Color Color
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The color is set at construction and is read-only afterwards.
    /// </summary>
    public class ColorChangedEventArgs : System.EventArgs
    {
        private Color color;

        public ColorChangedEventArgs(Color c)
        {
            color = c;
        }

        public Color Color
        {
            get { return color; }
        }
    }
}
