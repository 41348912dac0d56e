/*
 * Subclasses the WPF Canvas, adding only an empty parameterless constructor.
 */
using System.Windows.Controls;
using System.Windows;

namespace MelsaFen
{
    class ZoomCanvas : Canvas
    {
        public ZoomCanvas() {
        }
    }
}
