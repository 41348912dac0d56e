using System.Collections.Generic;
using System.Threading;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.Server.PresentationLayer;
using ImagingLibrary;

namespace Dorvolor.Client
{
    /// <summary>
    /// The client's image access (Globals.Data.ImagingDataAccess): images come from the server's
    /// Imaging service, images to save go through the upload queue, and the local paths are the
    /// machine's settings.
    /// </summary>
    public class ImagingDataAccess : IImagingDataAccess
    {
        public bool IsDolphinIntegration
        {
            get { return DolphinPath.HasContent(); }
        }

        public string DolphinImagePath
        {
            get { return SettingsWrapper.Default.DolphinImagePath; }
            set { SettingsWrapper.Default.DolphinImagePath = value; }
        }

        public string DolphinPath
        {
            get { return SettingsWrapper.Default.DolphinPath; }
            set { SettingsWrapper.Default.DolphinPath = value; }
        }

        /// <summary>
        /// Images always come from the practice's server here.
        /// </summary>
        public bool IsStandAloneImaging
        {
            get { return false; }
        }

        public bool IsViewPointDatabase
        {
            get { return false; }
        }

        public string ImageCachePath
        {
            get { return SettingsWrapper.Default.ImageCachePath; }
            set { SettingsWrapper.Default.ImageCachePath = value; }
        }

        public OurImage GetDefaultImage(int patientId, string primaryCode, ImageFormat imageFormat)
        {
            return CommManager<IImaging>.Invoke("Imaging", client => client.GetDefaultImage(patientId, primaryCode, imageFormat));
        }

        public void GetDefaultImage(int patientId, string primaryCode, ImageFormat imageFormat, ReturnedImageDelegate returnedImageDelegate)
        {
            ThreadPool.QueueUserWorkItem(state => returnedImageDelegate(GetDefaultImage(patientId, primaryCode, imageFormat)));
        }

        public OurImage GetImage(int patientId, string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat)
        {
            return CommManager<IImaging>.Invoke("Imaging", client => client.GetImage(patientId, primaryCode, imageType.Id, timePoint.Id, imageFormat));
        }

        public void GetImage(int patientId, string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat, ReturnedImageDelegate returnedImageDelegate)
        {
            ThreadPool.QueueUserWorkItem(state => returnedImageDelegate(GetImage(patientId, primaryCode, timePoint, imageType, imageFormat)));
        }

        /// <summary>
        /// Nothing is cached here, so there is no cached image for the dates to expire.
        /// </summary>
        public void SetServerChangeDates(Dictionary<string, System.DateTimeOffset> serverChangeDates)
        {
        }

        public ImageType GetDefaultImageType()
        {
            return CommManager<IImaging>.Invoke("Imaging", client => client.GetDefaultImageType());
        }

        public List<ImageType> GetAllImageTypes()
        {
            return CommManager<IImaging>.Invoke("Imaging", client => client.GetImageTypes());
        }

        /// <summary>
        /// Queues the images for upload.
        /// </summary>
        public void SaveImages(List<OurImage> images)
        {
            Globals.UploadManager.Upload(images);
        }
    }
}
