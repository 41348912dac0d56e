/*
 * Image service keyed by patient id and primary code. GetTimePoints and GetImageTypes return
 * lists, and a single image is picked by image type id plus either a time point id or a time point
 * name. Each result comes in the requested ImageFormat, which is the type from the project's
 * imaging classes, not System.Drawing.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

using Dorvolor.DataTypes.ImagingClasses;

namespace Dorvolor.Server.WebPortalLayer
{
    [ServiceContract]
    public interface IImaging
    {
        [OperationContract]
        OurImage GetDefaultImage(int patientId, string primaryCode, ImageFormat imageFormat);

        [OperationContract]
        List<TimePoint> GetTimePoints(int patientId);

        [OperationContract]
        OurImage GetImageByTimePointName(int patientId, string primaryCode, int imageTypeId, string timePointName, ImageFormat imageFormat);

        [OperationContract]
        OurImage GetImage(int patientId, string primaryCode, int imageTypeId, int timePointId, ImageFormat imageFormat);

        [OperationContract]
        List<OurImage> GetImages(int patientId, string primaryCode, ImageFormat imageFormat, bool isAllVisible);

        [OperationContract]
        List<ImageType> GetImageTypes();
    }
}
