using System;
using System.Collections.Generic;
using System.ServiceModel;
using DefaultTimePoint = Dorvolor.DataTypes.ImagingClasses.DefaultTimePoint;
using ImageType = Dorvolor.DataTypes.ImagingClasses.ImageType;
using OurImage = Dorvolor.DataTypes.ImagingClasses.OurImage;
using TimePoint = Dorvolor.DataTypes.ImagingClasses.TimePoint;

namespace Dorvolor.Server.BusinessLayer {
    /// <summary>
    /// Business layer for Imaging.
    /// </summary>
    [ServiceContract]
    public interface IImaging : IBaseBusinessLayerContract {

        /// <summary>
        /// Gets the image types for formatting by timePoint.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="primaryCode">The primary code.</param>
        /// <param name="timePoint">The time point.</param>
        /// <returns>A list of image types for formatting.</returns>
        [OperationContract]
        List<ImageType> GetImageTypesByTimePoint(int patientId, string primaryCode, TimePoint timePoint);


        /// <summary>
        /// Gets the images by timepoint.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="primaryCode">The primary code.</param>
        /// <param name="timePoint">The time point.</param>
        /// <param name="imageFormat">The image format.</param>
        /// <returns>A list of images ordered by sequence number.</returns>
        [OperationContract]
        List<OurImage> GetImagesByTimePoint(int patientId, string primaryCode, TimePoint timePoint,
                                            DataTypes.ImagingClasses.ImageFormat imageFormat);


        /// <summary>
        /// Adds a time point.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="timePoint">The time point.</param>
        /// <returns>The timePointId of the inserted TimePoint object.</returns>
        [OperationContract]
        int AddTimePoint(int patientId, TimePoint timePoint);


        /// <summary>
        /// Gets the time point.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="timePointId">The time point id.</param>
        /// <returns>A specific time point by timePointId.</returns>
        [OperationContract]
        TimePoint GetTimePoint(int patientId, int timePointId);


        /// <summary>
        /// Gets all images by patient id and format.
        /// Use this call to retrieve patient images for the Image Manager.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="primaryCode">The patient's primary code.</param>
        /// <param name="format">The image format required by the Image Manager.</param>
        /// <param name="isAllVisible">The is all visible.</param>
        /// <returns>A list of images from the database.</returns>
        [OperationContract]
        List<OurImage> GetImages(int patientId, string primaryCode, DataTypes.ImagingClasses.ImageFormat format, Boolean isAllVisible);


        /// <summary>
        /// Gets images by layout.
        /// Used to retrieve the default images for layouts on demand.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="primaryCode">The patient's primary code.</param>
        /// <param name="layoutId">The layout id.</param>
        /// <param name="imageFormat">The image format.</param>
        /// <returns>A list of images from the database.</returns>
        [OperationContract]
        List<OurImage> GetImagesByLayout(int patientId, string primaryCode, int layoutId, DataTypes.ImagingClasses.ImageFormat imageFormat);


        /// <summary>
        /// Gets the time points.
        /// Use this call to retrieve patient timepoints for the Image Maanger.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <returns>A list of timepoint from the database.</returns>
        [OperationContract]
        List<TimePoint> GetTimePoints(int patientId);


        /// <summary>
        /// Gets the image layouts.
        /// </summary>
        [OperationContract]
        string GetLayouts();
        /// <summary>
        /// Returns the treatment chart layout as a string, in the same string form as GetLayouts.
        /// </summary>
        [OperationContract]
        string GetTreatmentChartLayout();

        /// <summary>
        /// Saves the tile spaces.
        /// </summary>
        /// <param name="layoutsXml">The layouts XML.</param>
        [OperationContract]
        void SaveLayouts(string layoutsXml);


        /// <summary>
        /// Gets the image types.
        /// </summary>
        /// <returns>A list of image types from the database.</returns>
        [OperationContract]
        List<ImageType> GetImageTypes();


        /// <summary>
        /// Gets the default image.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="primaryCode">The primary code.</param>
        /// <param name="imageFormat">The image format.</param>
        /// <returns>The default image for a patient.</returns>
        [OperationContract]
        OurImage GetDefaultImage(int patientId, string primaryCode, DataTypes.ImagingClasses.ImageFormat imageFormat);


        /// <summary>
        /// Gets the default images.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="primaryCode">The primary code.</param>
        /// <param name="imageFormat">The image format.</param>
        /// <returns>A list of the default images needed for display by the Image Manager and Dictations.</returns>
        [OperationContract]
        List<OurImage> GetDefaultImages(int patientId, string primaryCode, DataTypes.ImagingClasses.ImageFormat imageFormat);


        /// <summary>
        /// Gets the image change dates.
        /// Returns a list of OurImages where the values are empty.
        /// The InsertDate is used as the change date and is the last 
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="primaryCode">The primary code.</param>
        /// <returns>
        /// A dictionary containing keys of ImageTypeId_TimePointId_ImageFormatCounterpartId_LayoutId and values of changeDate.
        /// </returns>
        [OperationContract]
        Dictionary<string, DateTimeOffset> GetImageChangeDates(int patientId, string primaryCode);


        /// <summary>
        /// Saves the image.
        /// </summary>
        /// <param name="image">The image to save.</param>
        [OperationContract]
        void SaveImage(OurImage image);


        /// <summary>
        /// Saves the meta properties.
        /// </summary>
        /// <param name="primaryCode">The primary code.</param>
        /// <param name="timePoint">The time point.</param>
        /// <param name="imageType">Type of the image.</param>
        /// <param name="changeDate">The change date.</param>
        /// <param name="properties">The properties.</param>
        [OperationContract]
        void SaveMetaProperties(string primaryCode, TimePoint timePoint, ImageType imageType, DateTimeOffset changeDate, Dictionary<DataTypes.ImagingClasses.ExifPropertyType, string> properties);


        /// <summary>
        /// Gets an image by patient id, primary code, image type, time point and image format.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="primaryCode">The primary code.</param>
        /// <param name="imageTypeId">The image type id.</param>
        /// <param name="timePointId">The time point id.</param>
        /// <param name="imageFormat">The image format.</param>
        /// <returns></returns>
        [OperationContract]
        OurImage GetImage(int patientId, string primaryCode, int imageTypeId, int timePointId, DataTypes.ImagingClasses.ImageFormat imageFormat);


        /// <summary>
        /// Gets the image by time point name.
        /// Used to populate the Imaging History for dictations and lists of perioprocedure evaluation.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="primaryCode">The primary code.</param>
        /// <param name="imageTypeId">The image type id.</param>
        /// <param name="timePointName">Name of the time point.</param>
        /// <param name="imageFormat">The image format.</param>
        /// <returns></returns>
        [OperationContract]
        OurImage GetImageByTimePointName(int patientId, string primaryCode, int imageTypeId, string timePointName, DataTypes.ImagingClasses.ImageFormat imageFormat);


        /// <summary>
        /// Saves the image types.
        /// </summary>
        /// <param name="imageTypes">The image types.</param>
        [OperationContract]
        void SaveImageTypes(List<ImageType> imageTypes);

        /// <summary>
        /// Gets the default time points.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<DefaultTimePoint> GetDefaultTimePoints();

        /// <summary>
        /// Saves the default time points.
        /// </summary>
        /// <param name="defaultTimePoints">The default time points.</param>
        [OperationContract]
        void SaveDefaultTimePoints(List<DefaultTimePoint> defaultTimePoints);

        /// <summary>
        /// Gets the image gridlines.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetImageGridlines();


        /// <summary>
        /// Deletes a gridline.
        /// </summary>
        /// <param name="gridlineId">The gridline id.</param>
        [OperationContract]
        void DeleteImageGridline(int gridlineId);

        /// <summary>
        /// Moves the image gridline.
        /// </summary>
        /// <param name="gridlineId">The gridline id.</param>
        /// <param name="ratio">The ratio.</param>
        [OperationContract]
        void MoveImageGridline(int gridlineId, double ratio);

        /// <summary>
        /// Adds the image gridline.
        /// </summary>
        /// <param name="layoutId">The layout id.</param>
        /// <param name="ratio">The ratio.</param>
        /// <param name="isVertical">if set to <c>true</c> [is vertical].</param>
        /// <returns></returns>
        [OperationContract]
        int AddImageGridline(int layoutId, double ratio, bool isVertical);

        /// <summary>
        /// Returns the last change date for one image, identified by primary code, time point,
        /// image type and format. The separate change-date calls let a client check whether its
        /// cached image is stale before downloading it again.
        /// </summary>
        [OperationContract]
        DateTimeOffset GetImageChangeDate(string primaryCode, TimePoint timePoint, ImageType imageType, DataTypes.ImagingClasses.ImageFormat imageFormat);

        /// <summary>
        /// Returns the change date of the patient's default image, so a client can compare dates
        /// without fetching the image itself.
        /// </summary>
        [OperationContract]
        DateTimeOffset GetDefaultImageChangeDate(int patientId, string primaryCode);

        /// <summary>
        /// Returns the image type used as the default.
        /// </summary>
        [OperationContract]
        ImageType GetDefaultImageType();

        /// <summary>
        /// Saves a time point for a patient. It takes both patientId and primaryCode, so the two
        /// must identify the same patient.
        /// </summary>
        [OperationContract]
        void SaveTimePoint(int patientId, string primaryCode, TimePoint timepoint);

        /// <summary>
        /// Gets the melsafen data.
        /// Retrieves all of the cephalometric data on a computer, if available.
        /// </summary>
        /// <param name="primaryCode">The primary code.</param>
        /// <returns>A dictionary of byte arrays containing the data points for each tracing.</returns>
        [OperationContract]
        Dictionary<string, byte[]> GetMelsaFenData(string primaryCode);


        /// <summary>
        /// Saves the ceph data.
        /// </summary>
        /// <param name="primaryCode">The primary code.</param>
        /// <param name="filename">The filename.</param>
        /// <param name="compressedBytes">The compressed bytes.</param>
        [OperationContract]
        void SaveCephData(string primaryCode, string filename, byte[] compressedBytes);

        /// <summary>
        /// Transports the image.
        /// </summary>
        /// <param name="transportActions">The transport actions containing the image id and the new sequence number.</param>
        /// <param name="changeDate">The change date.</param>
        [OperationContract]
        void TransportImages(List<DataTypes.ImagingClasses.TransportAction> transportActions, DateTimeOffset changeDate);

        /// <summary>
        /// Handles the primary code change.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="newPrimaryCode">The new primary code.</param>
        /// <param name="oldPrimaryCode">The old primary code.</param>
        [OperationContract]
        void HandlePrimaryCodeChange(int patientId, string newPrimaryCode, string oldPrimaryCode);

        /// <summary>
        /// Archives the images.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <param name="images">The images.</param>
        [OperationContract]
        void ArchiveImages(int patientId, List<OurImage> images);

        /// <summary>
        /// Deletes the images.
        /// </summary>
        /// <param name="images">The images.</param>
        [OperationContract]
        void DeleteImages(List<OurImage> images);

    }
}
