/*
 * Pairs an id with the raw bytes of a thumbnail image, without any behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.DataTypes.DataClasses
{
    public class ThumbnailWrapper
    {
        public int Id { get; set; }
        public byte[] ImageBytes { get; set; }
    }
}
