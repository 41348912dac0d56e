using System;
using System.Collections.Generic;
using System.Data;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.Enumerations;
using System.IO;
using System.Linq;

namespace Dorvolor.DataTypes.ImagingClasses
{
    /// <summary>
    /// All of the data access stuff to access the database and the file system for Dolphin Imaging information
    /// </summary>
    public class ImagingHelper
    {
        /// <summary>
        /// Loaded lazily from SQL by DefaultImageType; it stays null until the first read, and is
        /// re-read whenever the database returns no default type.
        /// </summary>
        private ImageType _defaultImageType;
        private string _imagingPath;
        private ImagingFileAccess _imagingFileAccess;
        private ImagingSqlAccess _imagingSqlAccess;

        #region Initialization

        /// <summary>
        /// Null when no image type is the default; callers treat null as having no thumbnail to
        /// maintain.
        /// </summary>
        public ImageType DefaultImageType
        {
            get
            {
                if (_defaultImageType == null)
                {
                    // Get Default Image Type
                    _defaultImageType = this._imagingSqlAccess.GetDefaultImageType();
                }
                return this._defaultImageType;
            }
        }

        public ImagingHelper(string imagingPath, string sqlConnectionString, int sqlTimeout, bool isStandAloneImaging)
        {
            // A trailing backslash is appended so later code can build paths by plain
            // concatenation of the primary code and file name.
            if (!imagingPath.EndsWith("\\"))
            {
                imagingPath += "\\";
            }
            _imagingPath = imagingPath;
            _imagingFileAccess = new ImagingFileAccess(this._imagingPath);
            _imagingSqlAccess = new ImagingSqlAccess(sqlConnectionString, sqlTimeout, isStandAloneImaging);
        }

        /// <summary>
        /// Recomputes a patient's thumbnail from the newest visit that has a small image of the
        /// default type, then stores its file name and write time in the patient record.
        /// </summary>
        public void UpdateDefaultImage(int patientId, string primaryCode)
        {
            // Patient id zero or a null primary code means there is no record or folder to update,
            // so nothing is touched.
            if (patientId == 0 || primaryCode == null)
            {
                return;
            }
            string fileName = "";
            // 1900-01-01 UTC with an empty file name is what gets stored when no visit has a
            // default-type image.
            DateTimeOffset changeDate = new DateTimeOffset(1900, 1, 1, 0, 0, 0, new TimeSpan());
            TimePoint latestTimePoint = this.GetLatestTimePoint(patientId, primaryCode, this.DefaultImageType, ImageFormat.Small);
            // The file copy is updated before the SQL fields, so the write time read below
            // reflects the new file.
            this._imagingFileAccess.UpdateDefaultImageFile(primaryCode, latestTimePoint, this.DefaultImageType);
            if (latestTimePoint != null)
            {
                fileName = OurImage.GetDefaultFileName(primaryCode, this.DefaultImageType);
                changeDate = (DateTimeOffset)File.GetLastWriteTime(this._imagingFileAccess.GetDefaultImagePath(primaryCode, this.DefaultImageType));
            }
            this._imagingSqlAccess.SetDefaultImageFields(patientId, fileName, changeDate);
        }

        /// <summary>
        /// If the stored default is stale it is rebuilt once and then read without checking its
        /// validity again.
        /// </summary>
        public DateTimeOffset GetDefaultImageChangeDate(int patientId, string primaryCode)
        {
            if (this.IsDefaultImageValid(patientId, primaryCode))
            {
                return this._imagingFileAccess.GetDefaultImageChangeDate(primaryCode, this.DefaultImageType);
            }
            this.UpdateDefaultImage(patientId, primaryCode);
            return this._imagingFileAccess.GetDefaultImageChangeDate(primaryCode, this.DefaultImageType);
        }

        /// <summary>
        /// Same rebuild-once pattern as GetDefaultImageChangeDate.
        /// </summary>
        public OurImage GetDefaultImage(int patientId, string primaryCode)
        {
            OurImage result;
            if (this.IsDefaultImageValid(patientId, primaryCode))
            {
                result = this._imagingFileAccess.GetDefaultImage(patientId, primaryCode, this.DefaultImageType);
            }
            else
            {
                this.UpdateDefaultImage(patientId, primaryCode);
                result = this._imagingFileAccess.GetDefaultImage(patientId, primaryCode, this.DefaultImageType);
            }
            return result;
        }

        /// <summary>
        /// Valid when there is no default type, when the stored name is empty (no image exists), or
        /// when it matches the expected name and the file is on disk. A null stored name is always
        /// invalid and forces a rebuild.
        /// </summary>
        private bool IsDefaultImageValid(int patientId, string primaryCode)
        {
            if (this.DefaultImageType == null)
            {
                return true;
            }
            string fileName = this._imagingSqlAccess.GetDefaultImageFile(patientId);
            return fileName != null
                && (fileName == "" || (fileName == OurImage.GetDefaultFileName(primaryCode, this.DefaultImageType) && File.Exists(this._imagingFileAccess.GetDefaultImagePath(primaryCode, this.DefaultImageType))));
        }

        public List<OurImage> GetImages(int patientId, string primaryCode, ImageFormat format, bool isAllVisible)
        {
            List<TimePoint> timePoints = this.GetTimePoints(patientId);
            List<ImageType> imageTypes = this.GetImageTypes();
            // Hidden, external and inactive types are filtered out unless every type is requested;
            // a null type list is passed through as is.
            if (!isAllVisible && imageTypes != null)
            {
                imageTypes = imageTypes.Where(i => !i.IsHidden && !i.IsExternalFile && !i.IsInactive).ToList();
            }
            return this._imagingFileAccess.GetImages(patientId, primaryCode, format, imageTypes, timePoints);
        }

        /// <summary>
        /// Gets a list of our image objects that are in one of the panels in the layout, to do this we need to
        /// find all of the imagetypes that are in the panels, and pass them into ImagingFileAccess.GetImages
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="primaryCode"></param>
        /// <param name="layoutId"></param>
        /// <returns></returns>
        public List<OurImage> GetImagesByLayout(int patientId, string primaryCode, int layoutId, ImageFormat imageFormat)
        {
            List<ImageType> imageTypes = this._imagingSqlAccess.GetImageTypesByLayout(layoutId);
            List<TimePoint> timePoints = GetTimePoints(patientId);

            return this._imagingFileAccess.GetImages(patientId, primaryCode, imageFormat, imageTypes, timePoints);
        }

        /// <summary>
        /// Gets a list of our ImageType objects that are associated with the given time point
        /// </summary>
        /// <param name="timePoint"></param>
        /// <returns></returns>
        public List<ImageType> GetImageTypesByTimePoint(int patientId, string primaryCode, TimePoint timePoint)
        {
            return this._imagingFileAccess.GetImageTypesByTimePoint(patientId, primaryCode, timePoint, this.GetImageTypes());
        }

        /// <summary>
        /// Gets a list of our images objects that are associated with the given timepoint
        /// </summary>
        /// <param name="timePoint"></param>
        /// <returns></returns>
        public List<OurImage> GetImagesByTimePoint(int patientId, string primaryCode, TimePoint timePoint, ImageFormat imageFormat)
        {
            List<ImageType> imageTypes = GetImageTypes();
            List<TimePoint> timePoints = new List<TimePoint>();
            timePoints.Add(timePoint);

            return this._imagingFileAccess.GetImages(patientId, primaryCode, imageFormat, imageTypes, timePoints);
        }

        /// <summary>
        /// Gets the XML that represents all of the layouts
        /// </summary>
        /// <returns></returns>
        public string GetLayouts()
        {
            return this._imagingSqlAccess.GetLayouts();
        }

        public string GetLayout(int layoutId)
        {
            return this._imagingSqlAccess.GetLayout(layoutId);
        }

        /// <summary>
        /// Saves the layouts contained in layoutsXml to the sql database
        /// </summary>
        /// <param name="layoutsXml"></param>
        public void SaveLayouts(string layoutsXml)
        {
            this._imagingSqlAccess.SaveLayouts(layoutsXml);
        }

        /// <summary>
        /// Gets the id of one of the layouts, this lets us create new screengrabs in that layout.
        /// </summary>
        /// <returns>Treatment Chart Id</returns>
        public int GetTreatmentChartLayoutId()
        {
            return this._imagingSqlAccess.GetTreatmentChartLayoutId();
        }

        /// <summary>
        /// Returns the time point associated with patientId with the given timePointName
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="timePointName"></param>
        /// <returns></returns>
        public TimePoint GetTimePoint(int patientId, string timePointName)
        {
            return this._imagingSqlAccess.GetTimePoint(patientId, timePointName);
        }
        /// <summary>
        /// Gets the time point using the given timepoint id (not the order)
        /// </summary>
        /// <param name="timePointId"></param>
        /// <returns></returns>
        public TimePoint GetTimePoint(int patientId, int timePointId)
        {
            return this._imagingSqlAccess.GetTimePoint(patientId, timePointId);
        }

        /// <summary>
        /// Saves an image to the imaging file structure
        /// </summary>
        /// <param name="image"></param>
        public void SaveImage(OurImage image)
        {
            this._imagingFileAccess.SaveImage(image, false);
            if (image.IsDefaultImage)
            {
                UpdateDefaultImage(image.PatientId, image.PrimaryCode);
            }
        }

        public void SaveMetaProperties(string primaryCode, TimePoint timePoint, ImageType imageType, DateTimeOffset changeDate,Dictionary<ExifPropertyType,string> properties )
        {
            this._imagingFileAccess.SaveMetaProperties(primaryCode, timePoint, imageType, changeDate, properties);
        }

        /// <summary>
        /// Returns the id of an existing visit with the same name before adding a new one, so
        /// repeated calls with one name do not create duplicates. Returns 0 for a null visit or a
        /// failed insert.
        /// </summary>
        public int AddTimePoint(int patientId, TimePoint timePoint)
        {
            if (timePoint == null)
                return 0;

            // if id is positive, the timepoint is started with an id, so we should just return it now.
            if (timePoint.Id > 0)
                return timePoint.Id;
            TimePoint tp = this._imagingSqlAccess.GetTimePoint(patientId, timePoint.Name);
            if (tp == null)
            {
                tp = this._imagingSqlAccess.AddTimePoint(patientId, timePoint.Name, timePoint.Timestamp);
            }
            if (tp == null)
                return 0;
            return tp.Id;
        }

        /// <summary>
        /// Gets a particular image off the disk
        /// </summary>
        /// <param name="primaryCode">The primary code of the patient</param>
        /// <param name="imageTypeId">The image to display</param>
        /// <param name="timePointId">The current tp the user is viewing</param>
        /// <param name="imageFormat">Full or thumb</param>
        /// <returns>The whole image</returns>
        public OurImage GetImage(int patientId, string primaryCode, int imageTypeId, int timePointId, ImageFormat imageFormat)
        {
            ImageType imageType = this._imagingSqlAccess.GetImageType(imageTypeId);
            TimePoint timePoint = GetTimePoint(patientId, timePointId);
            return GetImage(patientId, primaryCode, imageType, timePoint, imageFormat);
        }
        public OurImage GetImage(int patientId, string primaryCode, ImageType imageType, TimePoint timePoint, ImageFormat imageFormat)
        {
            return this._imagingFileAccess.GetImage(patientId, primaryCode, imageType, timePoint, imageFormat);
        }
        public OurImage GetImageByTimePointName(int patientId, string primaryCode, int imageTypeId, string timePointName, ImageFormat imageFormat)
        {
            ImageType imageType = this._imagingSqlAccess.GetImageType(imageTypeId);
            TimePoint timePoint;
            // The literal name "Latest" selects the newest visit holding an image of this type
            // rather than a visit named that way.
            if (timePointName == "Latest")
            {
                timePoint = GetLatestTimePoint(patientId, primaryCode, imageType, imageFormat);
            }
            else
            {
                timePoint = this._imagingSqlAccess.GetTimePoint(patientId, timePointName);
            }
            return this._imagingFileAccess.GetImage(patientId, primaryCode, imageType, timePoint, imageFormat);
        }

        /// <summary>
        /// Saves the new image types, delets the old ones, and creates new image types where needed.
        /// </summary>
        /// <param name="newImageTypes"></param>
        public void SaveImageTypes(List<ImageType> newImageTypes)
        {
            // The old default is read before saving, since the cached property would otherwise be
            // compared with itself.
            ImageType oldDefaultImageType = this.DefaultImageType;

            this._imagingSqlAccess.SaveImageTypes(newImageTypes);

            ImageType newDefaultImageType = this.GetDefaultImageType();
            this._defaultImageType = newDefaultImageType;

            // if new default image type is null, don't update everything.
            if (newDefaultImageType == null)
            {
                return;
            }

            // if the returns are off then the current default image is null, set all the defaultimagefileds to null
            if ((oldDefaultImageType == null && newDefaultImageType != null)
                || (oldDefaultImageType.Id != newDefaultImageType.Id))
            {
                this._imagingSqlAccess.ClearDefaultImageFileField();
            }
        }

        /// <summary>
        /// Saves the new default time points in the database.
        /// </summary>
        /// <param name="newDefaultTimePoints"></param>
        public void SaveDefaultTimePoints(List<DefaultTimePoint> newDefaultTimePoints)
        {
            this._imagingSqlAccess.SaveDefaultTimePoints(newDefaultTimePoints);
        }

        public List<DefaultTimePoint> GetDefaultTimePoints()
        {
            return this._imagingSqlAccess.GetDefaultTimePoints();
        }

        public string GetImageGridlines()
        {
            return this._imagingSqlAccess.GetImageGridlines();
        }

        /// <summary>
        /// Returns the time the image on disk was last touched, this includes edits.
        /// </summary>
        /// <param name="primaryCode"></param>
        /// <param name="timePoints"></param>
        /// <returns></returns>
        public Dictionary<string,DateTimeOffset> GetImageChangeDates(string primaryCode, List<TimePoint> timePoints)
        {
            return this._imagingFileAccess.GetServerImageChangeDates(primaryCode, timePoints);
        }

        public List<ImageType> GetImageTypes()
        {
            return this._imagingSqlAccess.GetImageTypes();
        }

        /// <summary>
        /// Gets a list of the image types that have images in the given timepoint
        /// </summary>
        /// <param name="timePoint"></param>
        /// <returns></returns>
        public List<ImageType> GetImageTypes(int patientId, string primaryCode, TimePoint timePoint)
        {
            // don't include external files
            List<ImageType> types = this.GetImageTypes().Where(it => !it.IsExternalFile).ToList();
            List<TimePoint> timePoints = GetTimePoints(patientId);

            List<OurImage> ourImages = this._imagingFileAccess.GetImages(patientId, primaryCode, ImageFormat.None, types, timePoints);

            List<ImageType> imageTypes = new List<ImageType>();
            if (timePoint != null)
            {
                foreach (OurImage image in ourImages)
                {
                    if (image.TimePoint.Id == timePoint.Id)
                    {
                        imageTypes.Add(image.ImageType);
                    }
                }
            }
            return imageTypes;
        }

        public ImageType GetImageType(int imageTypeId)
        {
            return this._imagingSqlAccess.GetImageType(imageTypeId);
        }

        /// <summary>
        /// Deletes an image gridline by id
        /// </summary>
        /// <param name="gridlineId"></param>
        public void DeleteImageGridline(int gridlineId)
        {
            this._imagingSqlAccess.DeleteImageGridline(gridlineId);
        }

        /// <summary>
        /// Lets the user changed the location of the gridline
        /// </summary>
        /// <param name="gridlineId"></param>
        /// <param name="ratio"></param>
        /// Very important... 0=top, 1=bottom, .5=middile
        public void MoveImageGridline(int gridlineId, double ratio)
        {
            this._imagingSqlAccess.MoveImageGridline(gridlineId, ratio);
        } // MoveImageGridline()


        /// <summary>
        /// add a new gridline
        /// </summary>
        /// <param name="layoutId"></param>
        /// <param name="ratio"></param>
        /// <param name="isVertical"></param>
        /// <returns></returns>
        public int AddImageGridline(int layoutId, double ratio, bool isVertical)
        {
            return this._imagingSqlAccess.AddImageGridline(layoutId, ratio, isVertical);
        } // AddImageGridline()

        /// <summary>
        /// This looks up the last write date of the image file
        /// </summary>
        /// <param name="primaryCode"></param>
        /// <param name="timePoint"></param>
        /// <param name="imageType"></param>
        /// <returns>Last write date of the image file</returns>
        public DateTimeOffset GetImageChangeDate(string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat)
        {
            return this._imagingFileAccess.GetImageChangeDate(primaryCode, timePoint, imageType, imageFormat, true);
        }

        /// <summary>
        /// Gets the default image type.
        /// </summary>
        /// <returns></returns>
        public ImageType GetDefaultImageType()
        {
            return this._imagingSqlAccess.GetDefaultImageType();
        }

        /// <summary>
        /// This handles saving changes to timepoints
        /// </summary>
        /// <param name="patientId"></param>
        public void SaveTimePoint(int patientId, string primaryCode, TimePoint timepoint)
        {
            // The newest visit is found before the change, so deleting or renaming the visit that
            // supplied the thumbnail triggers a rebuild afterwards.
            TimePoint latestTimePoint = this.GetLatestTimePoint(patientId, primaryCode, DefaultImageType, ImageFormat.Small);
            bool isDefaultChanged = latestTimePoint == null ? false : timepoint.Id == latestTimePoint.Id;
            if (timepoint.IsDeleted)
            {
                this._imagingSqlAccess.DeleteTimePoint(timepoint);
                this._imagingFileAccess.DeleteImagesForTimePoint(primaryCode, timepoint, this.GetImageTypes());
            }
            else
            {
                // The old name is read before saving; folders are renamed only when the name
                // differs ignoring case.
                TimePoint oldTimePoint = GetTimePoint(patientId, timepoint.Id);
                this._imagingSqlAccess.SaveTimePoint(patientId, timepoint);
                if (timepoint.Name.ToLower() != oldTimePoint.Name.ToLower())
                {
                    this._imagingFileAccess.HandleTimePointNameChange(patientId, primaryCode, timepoint.Name, oldTimePoint.Name);
                }
            }
            if (isDefaultChanged)
            {
                this.UpdateDefaultImage(patientId, primaryCode);
            }
        } // SaveTimePoint()

        #region MelsaFen

        /// <summary>
        /// Returns each XML file in the patient folder keyed by file name with GZip-compressed
        /// contents; null when no imaging path is set.
        /// </summary>
        public Dictionary<string, byte[]> GetMelsaFenData(string primaryCode)
        {
            if (this._imagingPath == null)
            {
                return null;
            }
            string patientFolder = this._imagingPath + primaryCode;
            // Rejects primary codes such as ".." that would resolve outside the imaging folder.
            if (!IsInsideFolder(patientFolder, this._imagingPath))
            {
                throw new ArgumentException("The primary code does not name a folder inside the imaging folder.", "primaryCode");
            }
            Dictionary<string, byte[]> dictionary = new Dictionary<string, byte[]>();
            foreach (string filePath in Directory.GetFiles(patientFolder, "*.xml"))
            {
                dictionary.Add(Path.GetFileName(filePath), Compression.Compress(filePath.ReadFromFile(), CompressionType.GZip));
            }
            return dictionary;
        }

        public void SaveCephData(string primaryCode, string filename, byte[] compressedBytes)
        {
            if (this._imagingPath == null)
            {
                return;
            }
            string patientFolder = this._imagingPath + primaryCode + "\\";
            if (!IsInsideFolder(patientFolder, this._imagingPath))
            {
                throw new ArgumentException("The primary code does not name a folder inside the imaging folder.", "primaryCode");
            }
            string filePath = patientFolder + filename;
            // The file name is checked against the patient folder separately, so a name like
            // "..\x.xml" cannot escape it.
            if (!IsInsideFolder(filePath, patientFolder))
            {
                throw new ArgumentException("The file name does not name a file inside the patient folder.", "filename");
            }
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            Compression.Decompress(compressedBytes).WriteToFile(filePath);
        }

        /// <summary>
        /// Compares full paths case-insensitively with a trailing separator, so "C:\Img2" is not
        /// taken as inside "C:\Img". A path equal to the folder itself counts as inside.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            string fullFolder = Path.GetFullPath(folder);
            if (!fullFolder.EndsWith("\\"))
            {
                fullFolder += "\\";
            }
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.EndsWith("\\") && string.Equals(fullPath + "\\", fullFolder, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        /// <summary>
        /// Transports images from one timepoint to another
        /// </summary>
        /// <param name="transportActions"></param>
        /// <param name="changeDate"></param>
        public void TransportImages(List<TransportAction> transportActions, DateTimeOffset changeDate)
        {
            if (transportActions == null || transportActions.Count == 0)
            {
                return;
            }
            this._imagingFileAccess.TransportImages(transportActions, changeDate);
            // handle updating the default image.
            UpdateDefaultImage(transportActions[0].TargetPatientId, transportActions[0].TargetPrimaryCode);
        }
        #endregion

        #region Get image details

        /// <summary>
        /// Gets the latest time point for a given patient and its default imagetype. 
        /// This looks to see what time point has the last image taken with the default image type.
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="primaryCode"></param>
        /// <param name="imageType"></param>
        /// <param name="imageFormat"></param>
        /// <returns></returns>
        public TimePoint GetLatestTimePoint(int patientId, string primaryCode, ImageType imageType, ImageFormat imageFormat)
        {
            if (imageType == null)
            {
                return null;
            }
            List<TimePoint> timePoints = GetTimePoints(patientId);
            if (primaryCode == null)
            {
                return null;
            }
            // Visits are scanned from the end of the list, so the result depends on GetTimePoints
            // returning them in ascending order.
            for (int i = timePoints.Count - 1; i >= 0; i--)
            {
                if (File.Exists(this._imagingFileAccess.GetImageReadPath(primaryCode, timePoints[i], imageType, imageFormat)))
                {
                    return timePoints[i];
                }
            }
            return null;
        }

        public TimePoint GetLatestTimePoint(int patientId)
        {
            return this._imagingSqlAccess.GetLatestTimePoint(patientId);
        }

        public List<TimePoint> GetTimePoints(int patientId)
        {
            return this._imagingSqlAccess.GetTimePoints(patientId);
        }

        /// <summary>
        /// Sends a search off to the SQL access layer
        /// </summary>
        /// <param name="searchString"></param>        
        /// <param name="searchParameters"></param>
        /// <param name="searchType"></param>
        /// <param name="selectionType"></param>
        /// <param name="statusFilterIds"></param>
        /// <returns></returns>
        public DataTable GetPatients(string searchString, List<FastFindParameter> searchParameters, ReportTableType searchType, ReportTableType selectionType, List<int> statusFilterIds, bool isViewPointDatabase)
        {
            return this._imagingSqlAccess.GetPatients(searchString, searchParameters, searchType, selectionType, statusFilterIds, isViewPointDatabase);
        }

        /// <summary>
        /// Fills any null or not set default image file name and date to the 
        /// latest timepoints default image
        /// </summary>
        /// <param name="table"></param>
        public void FillNullDefaultImageFields(DataTable table)
        {
            // Rows are updated in place as well as in SQL, so the caller's table shows the filled
            // values without a reload.
            foreach (DataRow row in table.Rows)
            {
                if (row["paDefaultImageChangeDate"] == DBNull.Value
                    || row["paDefaultImageFile"] == DBNull.Value)
                {
                    int patientId = (int)row["paid"];
                    string primaryCode = row["paPrimaryCode"].ToString();
                    string fileName = "";
                    DateTimeOffset changeDate = new DateTimeOffset(1900, 1, 1, 0, 0, 0, new TimeSpan());
                    TimePoint latestTimePoint = this.GetLatestTimePoint(patientId, primaryCode, this.DefaultImageType, ImageFormat.Small);
                    if (latestTimePoint != null)
                    {
                        fileName = OurImage.GetFileName(primaryCode, latestTimePoint, this.DefaultImageType, ImageFormat.Small, null);
                        changeDate = (DateTimeOffset)File.GetLastWriteTime(this._imagingPath + primaryCode + "\\" + fileName);
                    }
                    this._imagingSqlAccess.SetDefaultImageFields(patientId, fileName, changeDate);
                    row["paDefaultImageFile"] = fileName;
                    row["paDefaultImageChangeDate"] = changeDate;
                }
            }
        }
        #endregion

        #region Patients

        public Patient GetPatient(int patientId, bool isViewPointDatabase)
        {
            return this._imagingSqlAccess.GetPatient(patientId, isViewPointDatabase);
        }

        public void SavePatient(Patient patient)
        {
            this._imagingSqlAccess.SavePatient(patient);
        }

        public int GetPatientId(string primaryCode)
        {
            return this._imagingSqlAccess.GetPatientId(primaryCode);
        }

        public void DeletePatient(int patientId)
        {
            this._imagingSqlAccess.DeletePatient(patientId);
        }
        /// <summary>
        /// This is responsible for both updating the database and updating the actual files that are stored on disc.
        /// Make sure to call this method when ever you need to change the PrimaryCode in the database, since it
        /// handles both.
        /// </summary>
        /// <param name="newPrimaryCode"></param>
        /// <param name="oldPrimaryCode"></param>
        public void HandlePrimaryCodeChange(int patientId, string newPrimaryCode, string oldPrimaryCode)
        {
            // Files are moved first so the thumbnail rebuild looks in the folder of the new code.
            this._imagingFileAccess.HandlePrimaryCodeChange(patientId, newPrimaryCode, oldPrimaryCode);
            UpdateDefaultImage(patientId, newPrimaryCode);
        } // HandlePrimaryCodeChange()

        public void SetPrimaryCode(int patientid, string primaryCode)
        {
            this._imagingSqlAccess.SetPrimaryCode(patientid, primaryCode);
        }

        #endregion
    } // class ImagingHelper
} // namespace Dorvolor.DataTypes.ImagingClasses
