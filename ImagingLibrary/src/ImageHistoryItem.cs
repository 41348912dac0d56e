/*
 * Extends the base history item with a snapshot of the workbook's size, offset, angle and color
 * settings, copied from the data object each time SetValues fills the item, and adds to ToString
 * whether the item altered the physical image.
 */
using Dorvolor.DataTypes.ImagingClasses;
using System.Windows;
using System.Windows.Media.Imaging;
namespace ImagingLibrary
{

    public class ImageHistoryItem : EditingHistoryItem
    {
        #region PROPERTIES
        public double VirtualSize { get; set; }
        public Point OffsetFactor { get; set; }
        public double WorkingAngle { get; set; }

        public int Brightness { get; set; }
        public int Contrast { get; set; }
        public int Gamma { get; set; }
        public int Hue { get; set; }
        public int Saturation { get; set; }
        /// <summary>
        /// StartPoint and EndPoint are never filled by SetValues and keep their defaults unless set
        /// from outside.
        /// </summary>
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }

        /// <summary>Indicates that image is known as different.</summary>
        /// <remarks>
        /// The main image is considered physically altered only if this option is true.
        /// </remarks>
        public bool IsPhysicalImageAltered { get { return !_isSharedTempImage; } }
        #endregion

        #region METHODS


        public override void SetValues(object imageDataObject, BitmapSource image, string actionDescription, BitmapSource actionImage, TransportAction transportAction, string sharedTempImagePath)
        {
            base.SetValues(imageDataObject, image, actionDescription, actionImage, transportAction, sharedTempImagePath);
            // The data object is cast with as, so any object that is not an ImageWorkbook gives
            // null and the next line throws a NullReferenceException.
            var workbook = imageDataObject as ImageWorkbook;

            VirtualSize = workbook.VirtualSize;
            OffsetFactor = new Point(workbook.VirtualOffsetFactor.X, workbook.VirtualOffsetFactor.Y);
            WorkingAngle = workbook.WorkingAngle;
            Brightness = workbook.Brightness;
            Contrast = workbook.Contrast;
            Gamma = workbook.Gamma;
            Hue = workbook.Hue;
            Saturation = workbook.Saturation;

        }

        public override string ToString()
        {
            // Appends the flag to the base text, for example ", IsPhysicalImageAltered=True".
            return base.ToString() + ", IsPhysicalImageAltered=" + IsPhysicalImageAltered;
        }
        #endregion
    }
}
