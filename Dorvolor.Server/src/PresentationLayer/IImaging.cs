/*
 * Declares the WCF contract for patient imaging: fetching images by patient, primary code, time
 * point, image type or layout, managing time points, image types, layouts and gridlines, and
 * saving, transporting, archiving or deleting images. Most reads take a patientId and a
 * primaryCode together with an ImageFormat argument. Change dates come back as DateTimeOffset
 * values, keyed by string when several are returned. Layouts travel as whole strings, while
 * gridlines are edited one at a time by id.
 */
namespace Dorvolor.Server.PresentationLayer
{
	using System;
	using System.Collections.Generic;
	using Dorvolor.DataTypes;
	using Dorvolor.DataTypes.ImagingClasses;
	using Dorvolor.DataTypes.DataModel;

    [System.ServiceModel.ServiceContract()]
    public interface IImaging : IBasePresentationLayerContract, IBaseServiceContract
    {
        /// <summary>
        /// Picks the time point by a TimePoint object, whereas GetImage uses a timePointId and
        /// GetImageByTimePointName uses a name.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        List<OurImage> GetImagesByTimePoint(int patientId, string primaryCode, TimePoint timePoint, ImageFormat imageFormat);
        
        [System.ServiceModel.OperationContract()]
        int AddTimePoint(int patientId, TimePoint timePoint);
        
        [System.ServiceModel.OperationContract()]
        List<OurImage> GetImages(int patientId, string primaryCode, ImageFormat imageFormat);
        
        [System.ServiceModel.OperationContract()]
        List<OurImage> GetImagesForExternal(int patientId, string primaryCode, ImageFormat imageFormat);
        
        [System.ServiceModel.OperationContract()]
        List<OurImage> GetImagesByLayout(int patientId, string primaryCode, int layoutId, ImageFormat imageFormat);

        [System.ServiceModel.OperationContract()]
        List<TimePoint> GetTimePoints(int patientId);
        
        [System.ServiceModel.OperationContract()]
        TimePoint GetTimePoint(int patientId, int timePointId);
        
        [System.ServiceModel.OperationContract()]
        string GetLayouts();
        
        [System.ServiceModel.OperationContract()]
        string GetTreatmentChartLayout();

        /// <summary>
        /// Sends every layout as one string, so the implementation receives them all at once rather
        /// than one layout per call.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        void SaveLayouts(string layoutsXml);

        [System.ServiceModel.OperationContract()]
        List<ImageType> GetImageTypes();
        
        [System.ServiceModel.OperationContract()]
        List<ImageType> GetImageTypesByTimePoint(int patientId, string primaryCode, TimePoint timePoint);

        [System.ServiceModel.OperationContract()]
        OurImage GetDefaultImage(int patientId, string primaryCode, ImageFormat imageFormat);
        
        [System.ServiceModel.OperationContract()]
        ImageType GetDefaultImageType();

        /// <summary>
        /// Shares its full signature with GetDefaultImage; a WCF contract needs distinct operation
        /// names, so the two cannot be overloads.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        OurImage GetDefaultImageSync(int patientId, string primaryCode, ImageFormat imageFormat);

        /// <summary>
        /// WCF sends this Dictionary as a list of key and value pairs keyed by string.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        Dictionary<string, DateTimeOffset> GetImageChangeDates(int patientId, string primaryCode);
        
        [System.ServiceModel.OperationContract()]
        void SaveImage(OurImage image);

        /// <summary>
        /// Identifies the image by primary code, time point and image type without any patient id,
        /// and stores the Exif values with the given change date.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        void SaveMetaProperties(string primaryCode, TimePoint timePoint, ImageType imageType, DateTimeOffset changeDate, Dictionary<ExifPropertyType, string> properties);

        [System.ServiceModel.OperationContract()]
        OurImage GetImage(int patientId, string primaryCode, int imageTypeId, int timePointId, ImageFormat imageFormat);

        [System.ServiceModel.OperationContract()]
        OurImage GetImageByTimePointName(int patientId, string primaryCode, int imageTypeId, string timePointName, ImageFormat imageFormat);
        
        [System.ServiceModel.OperationContract()]
        void SaveImageTypes(List<ImageType> imageTypes);
        
        [System.ServiceModel.OperationContract()]
        List<DefaultTimePoint> GetDefaultTimePoints();
        
        [System.ServiceModel.OperationContract()]
        void SaveDefaultTimePoints(List<DefaultTimePoint> defaultTimePoints);
        
        [System.ServiceModel.OperationContract()]
        string GetPatientProfessionalEmailAddresses(int patientId);
        
        [System.ServiceModel.OperationContract()]
        string GetImageGridlines();

        [System.ServiceModel.OperationContract()]
        void DeleteImageGridline(int gridlineId);

        /// <summary>
        /// Changes only the ratio, so no operation in this contract alters a gridline's layout or
        /// orientation once AddImageGridline has set them.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        void MoveImageGridline(int gridlineId, double ratio);

        [System.ServiceModel.OperationContract()]
        int AddImageGridline(int layoutId, double ratio, bool isVertical);

        [System.ServiceModel.OperationContract()]
        DateTimeOffset GetImageChangeDate(string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat);

        [System.ServiceModel.OperationContract()]
        DateTimeOffset GetDefaultImageChangeDate(int patientId, string primaryCode);

        [System.ServiceModel.OperationContract()]
        void SaveTimePoint(int patientId, string primaryCode, TimePoint timepoint);

        [System.ServiceModel.OperationContract()]
        Dictionary<string, byte[]> GetMelsaFenData(string primaryCode);

        /// <summary>
        /// Applies a list of TransportAction items with one change date shared by all of them.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        void TransportImages(List<TransportAction> transportActions, DateTimeOffset changeDate);

        /// <summary>
        /// Passes the old primary code alongside the new one, since most imaging operations here
        /// identify images by primary code.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        void HandlePrimaryCodeChange(int patientId, string newPrimaryCode, string oldPrimaryCode);

        /// <summary>
        /// Needs a patientId along with the images, while DeleteImages takes the images alone.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        void ArchiveImages(int patientId, List<OurImage> images);

        [System.ServiceModel.OperationContract()]
        void DeleteImages(List<OurImage> images);
    }
}
