using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.ImagingClasses;


namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// WCF service interface providing operations on Imaging objects.
    /// </summary>
    [ServiceContract]
    public interface IImaging:IBaseDataLayerContract
    {
        /// <summary>
        /// Returns a list of types of Images that already exist in the given patient
        /// for the specified timepoint
        /// </summary>
        [OperationContract]
        List<ImageType> GetImageTypesByTimePoint( int patientId, string primaryCode, TimePoint timePoint );

        /// <summary>
        /// Returns a list of Images of the specified imageFormat that exist in the patient at the specified timepoint
        /// </summary>
        [OperationContract]
        List<OurImage> GetImagesByTimePoint( int patientId, string primaryCode, TimePoint timePoint, ImageFormat imageFormat );

        /// <summary>
        /// Adds the specified timepoint to the given patient
        /// </summary>
        [OperationContract]
        int AddTimePoint(int patientId, TimePoint timePoint);

        /// <summary>
        /// The timepoint is looked up by its id within the given patient.
        /// </summary>
        [OperationContract]
        TimePoint GetTimePoint(int patientId, int timePointId);

        /// <summary>
        /// Returns the patient's default image in the requested format.
        /// </summary>
        [OperationContract]
        OurImage GetDefaultImage(int patientId, string primaryCode, ImageFormat imageFormat);

        /// <summary>
        /// Retrieves all the images in the specified patient
        /// </summary>
        [OperationContract]
        List<OurImage> GetImages(int patientId, string primaryCode, ImageFormat imageFormat, bool isAllVisible);

        /// <summary>
        /// Returns only the images for the given layout.
        /// </summary>
        [OperationContract]
        List<OurImage> GetImagesByLayout(int patientId, string primaryCode, int layoutId, ImageFormat imageFormat);

        /// <summary>
        /// Returns all timepoints for the patient.
        /// </summary>
        [OperationContract]
        List<TimePoint> GetTimePoints(int patientId);

        /// <summary>
        /// Layouts are exchanged as XML strings in both directions; GetLayouts returns the same
        /// shape.
        /// </summary>
        [OperationContract]
        void SaveLayouts(string layoutsXml);

        /// <summary>
        /// Returns all layouts as an XML string.
        /// </summary>
        [OperationContract]
        string GetLayouts();

        /// <summary>
        /// Returns one layout as an XML string.
        /// </summary>
        [OperationContract]
        string GetLayout(int layoutId);

        /// <summary>
        /// returns the id of the treatment chart layout
        /// </summary>
        [OperationContract]
        int GetTreatmentChartLayoutId();

        /// <summary>
        /// Returns every image type, not only those already present for a patient.
        /// </summary>
        [OperationContract]
        List<ImageType> GetImageTypes();

        /// <summary>
        /// Change dates are keyed by string, not by image type.
        /// </summary>
        [OperationContract]
        Dictionary<string, System.DateTimeOffset> GetImageChangeDates(string primaryCode, List<TimePoint> timePoints);

        /// <summary>
        /// Saves a single image.
        /// </summary>
        [OperationContract]
        void SaveImage(OurImage image);

        /// <summary>
        /// Metadata is keyed by primaryCode, timePoint and imageType, with changeDate recorded
        /// along with the properties.
        /// </summary>
        [OperationContract]
        void SaveMetaProperties(string primaryCode, TimePoint timePoint, ImageType imageType, System.DateTimeOffset changeDate, Dictionary<ExifPropertyType, string> properties);

        /// <summary>
        /// Returns the requested image from the database
        /// </summary>
        [OperationContract]
        OurImage GetImage(int patientId, string primaryCode, int imageTypeId, int timePointId, ImageFormat imageFormat);

        /// <summary>
        /// Returns the requested image from the database
        /// </summary>
        [OperationContract]
        OurImage GetImageByTimePointName(int patientId, string primaryCode, int imageTypeId, string timePointName, ImageFormat imageFormat);

        /// <summary>
        /// Saves a batch of image types.
        /// </summary>
        [OperationContract]
        void SaveImageTypes(List<ImageType> imageTypes);

        /// <summary>
        /// Returns the default timepoints; SaveDefaultTimePoints writes them back.
        /// </summary>
        [OperationContract]
        List<DefaultTimePoint> GetDefaultTimePoints();

        /// <summary>
        /// Saves the list returned by GetDefaultTimePoints after it has been changed.
        /// </summary>
        [OperationContract]
        void SaveDefaultTimePoints(List<DefaultTimePoint> defaultTimePoints);

        /// <summary>
        /// Returns an XML list of all of the imageGridlines defined for the internal layoutIds from 1 through 12
        /// </summary>
        [OperationContract]
        string GetImageGridlines();

        /// <summary>
        /// Delete an imageGridline from the list of grindlines
        /// </summary>
        [OperationContract]
        void DeleteImageGridline(int gridlineId);

        /// <summary>
        /// Move an imageGridline to a new location
        /// </summary>
        [OperationContract]
        void MoveImageGridline(int gridlineId, double ratio);

        /// <summary>
        /// Add a new imageGridline to the list
        /// </summary>
        /// <returns>the gridlineId of the line being added</returns>
        [OperationContract]
        int AddImageGridline(int layoutId, double ratio, bool isVertical);

        /// <summary>
        /// Gets the ChangeDate for the requested image
        /// </summary>
        [OperationContract]
        System.DateTimeOffset GetImageChangeDate(string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat);

        /// <summary>
        /// Gets the ChangeDate for the requested image
        /// </summary>
        [OperationContract]
        System.DateTimeOffset GetDefaultImageChangeDate(int patientId, string primaryCode);

        /// <summary>
        /// Returns the default image type.
        /// </summary>
        [OperationContract]
        ImageType GetDefaultImageType();

        /// <summary>
        /// Save the given timepoint to the database
        /// </summary>
        [OperationContract]
        void SaveTimePoint(int patientId, string primaryCode, TimePoint timepoint);

        /// <summary>
        /// Returns all of the MelsaFen Data associated with this primary code
        /// </summary>
        [OperationContract]
        Dictionary<string, byte[]> GetMelsaFenData(string primaryCode);

        /// <summary>
        /// The bytes are passed already compressed.
        /// </summary>
        [OperationContract]
        void SaveCephData(string primaryCode, string filename, byte[] compressedBytes);

        /// <summary>
        /// Applies every transport action and stamps them with one shared changeDate.
        /// </summary>
        [OperationContract]
        void TransportImages(List<TransportAction> transportActions, System.DateTimeOffset changeDate);

        /// <summary>
        /// Takes both the old and the new primary code, because image data is keyed by primaryCode.
        /// </summary>
        [OperationContract]
        void HandlePrimaryCodeChange(int patientId, string newPrimaryCode, string oldPrimaryCode);

        /// <summary>
        /// Archives the given images for the patient.
        /// </summary>
        [OperationContract]
        void ArchiveImages(int patientId, List<OurImage> images);

        /// <summary>
        /// Deletes the given images; no patient id is passed.
        /// </summary>
        [OperationContract]
        void DeleteImages(List<OurImage> images);
    }
}
