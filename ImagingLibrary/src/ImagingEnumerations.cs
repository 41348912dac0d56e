using System.Collections.Generic;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.ImagingClasses;

namespace ImagingLibrary
{
    /// <summary>
    /// Values are stored as ints in the layout XML (ilICTid).
    /// </summary>
    public enum ImageControlType
    {
        ImageControl
    }

    /// <summary>
    /// Values are stored as ints in the layout XML (ilPrintOrientation).
    /// </summary>
    public enum ImagePrintOrientation
    {
        Portrait
    }

    /// <summary>
    /// Values are stored as ints in the layout XML (isiItemType). Item is 0, so a new item and an
    /// empty grid slot are of the Item kind.
    /// </summary>
    public enum StaticLayoutItemType
    {
        Item,
        Image,
        CustomCaption
    }

    /// <summary>
    /// Patient and image details a caption line can show.
    /// </summary>
    public enum CaptionType
    {
        PatientFullName,
        PatientAge,
        TimePointName,
        TimePointDate,
        ImageDate
    }

    /// <summary>
    /// Stored by name in the office settings.
    /// </summary>
    public enum LayoutExportSize
    {
        NoSize
    }

    public delegate void ReturnedTimePointsDelegate(List<TimePoint> timePoints);
    public delegate void ReturnedProfessionalsDelegate(List<ProfessionalSmall> professionals);
}
