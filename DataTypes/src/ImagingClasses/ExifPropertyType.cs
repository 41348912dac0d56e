/*
 * Maps image metadata property names to numeric EXIF tag identifiers, so casting a member to int
 * gives its tag id. The underlying type is int, and every value fits in 16 bits, which matches the
 * width of EXIF tag ids.
 */
namespace Dorvolor.DataTypes.ImagingClasses
{
    /// <summary>
    /// Enumeration ExifPropertyType
    /// </summary>
    public enum ExifPropertyType
    {
        /// <summary>
        /// Members are listed out of numeric order, so sort by value rather than by declaration
        /// wherever order matters. Every value is currently unique; keep it that way so
        /// Enum.GetName and ToString return a single, predictable name for each id.
        /// </summary>
        DateTaken = 0x9003,
        Comments = 0x9c9c,
        ImageWidth = 0x0100,
        ImageHeight = 0x0101,
        Annotations = 0xC44F,
        MorphMarkers = 0xC42A,
        CameraMake = 0x010f,
        CameraModel = 0x0110,
        ResolutionX = 0x011a,
        ResolutionY = 0x011b,
        ResolutionUnit = 0x0128,
        Orientation = 0x0112,
        Software = 0x0131,
        ExposureTime = 0x829a,
        FNumber = 0x829d,
        ExposureProgram = 0x8822,
        IsoSpeedRatings = 0x8827,
        ComponentsConfiguration = 0x9101,
        CompressedBitsPerPixel = 0x9102,
        ShutterSpeedValue = 0x9201,
        ApertureValue = 0x9202,
        BrightnessValue = 0x9203,
        ExposureBiasValue = 0x9204,
        MaxApertureValue = 0x9205,
        MeteringMode = 0x9207,
        LightSource = 0x9208,
        Flash = 0x9209,
        FocalLength = 0x920a,
        MakerNote = 0x927c,
        FlashpixVersion = 0xa000,
        ColorSpace = 0xa001,
        FocalPlaneXResolution = 0xa20e,
        FocalPlaneYResolution = 0xa20f,
        FocalPlaneResolutionUnit = 0xa210,
        SensingMethod = 0xa217,
        FileSource = 0xa300,
        SceneType = 0xa301,
        CustomRendered = 0xa401,
        ExposureMode = 0xa402,
        WhiteBalance = 0xa403,
        DigitalZoomRatio = 0xa404,
        FocalLengthIn35mmFilm = 0xa405,
        SceneCaptureType = 0xa406,
        Contrast = 0xa408,
        Saturation = 0xa409,
        Sharpness = 0xa40a,
        SubjectDistanceRange = 0xa40c,
    }
}
