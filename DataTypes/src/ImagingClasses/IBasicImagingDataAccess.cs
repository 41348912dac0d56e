/*
 * Defines the imaging data access contract: path and mode settings, plus image lookups by patient
 * id and primary code. Each lookup comes in two forms. One returns an OurImage directly, and the
 * other hands the image to a ReturnedImageDelegate callback instead. The ImageFormat and
 * ImageLayoutType enums name the image sizes and view layouts that callers choose from.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes.ImagingClasses
{
    
    public interface IBasicImagingDataAccess
    {
        // Properties

        bool IsDolphinIntegration { get; }

        string DolphinImagePath { get; set; }

        string DolphinPath { get; set; }

        bool IsStandAloneImaging { get; }

        bool IsViewPointDatabase { get; }

        string ImageCachePath { get; set; }

       OurImage GetDefaultImage(int patientId, string primaryCode, ImageFormat imageFormat);

        /// <summary>
        /// This callback form returns void, so the image reaches the caller only through
        /// returnedImageDelegate.
        /// </summary>
        void GetDefaultImage(int patientId, string primaryCode, ImageFormat imageFormat,
            ReturnedImageDelegate returnedImageDelegate);

        OurImage GetImage(int patientId, string primaryCode, TimePoint timePoint, ImageType imageType,
            ImageFormat imageFormat);

        void GetImage(int patientId, string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat,
            ReturnedImageDelegate returnedImageDelegate);

       void SetServerChangeDates(Dictionary<string, DateTimeOffset> serverChangeDates);

        ImageType GetDefaultImageType();

    }
    
    public delegate void ReturnedImageDelegate(OurImage image);
    public delegate void ReturnedImagesDelegate(List<OurImage> images);

    
    public enum ImageFormat
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 names no format.
        /// </summary>
        Original = 1,
        Large,
        MediumOnServer,
        MediumOnClient,
        Small,
        None,
        ExternalFile,
        JpegFrontalSmiling
    }

    public enum ImageLayoutType
    {
        StaticLayout = 1,
        DynamicLayout,
        CardFlowLayout,
        CardFlipLayout,
        ComparisonLayout
    }
}
