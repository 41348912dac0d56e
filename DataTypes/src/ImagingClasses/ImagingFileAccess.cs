/*
 * Stores and reads patient images as files under one root folder, with one subfolder per primary
 * code and file names built by OurImage from the code, time point, image type and format. Reads
 * fill OurImage objects with bytes, or with a one-byte marker that only signals the file exists,
 * while writes, deletes and renames go through a retry loop that sleeps on IOException. Change
 * dates come from file last-write times and are compared by IsServerNewer to decide whether server
 * copies should replace cached ones. Every path is built from _imagingPath, so SetImagingPath must
 * run before any other call, which the constructor ensures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.ExtensionMethods;
using System.Diagnostics;
using System.Threading;
using Dorvolor.DataTypes.Enumerations;
using System.Drawing;

namespace Dorvolor.DataTypes.ImagingClasses
{
    /// <summary>
    /// Serializable so an instance, and with it its root path and delimiter, can be copied across
    /// process or cache boundaries; it keeps no other state.
    /// </summary>
    [Serializable]
    public class ImagingFileAccess
    {
        /// <summary>
        /// Separator placed between the root, the primary-code folder and the file name; fixed to a
        /// backslash by the constructor.
        /// </summary>
        protected string _folderDelimiter;
        /// <summary>
        /// Root folder, kept ending in the delimiter unless empty, so that _imagingPath +
        /// primaryCode yields a folder path directly.
        /// </summary>
        protected string _imagingPath;

        #region preamble

        /// <summary>
        /// The delimiter must be set before SetImagingPath, because that method checks and appends
        /// it.
        /// </summary>
        public ImagingFileAccess(string imagingPath)
        {
            _folderDelimiter = "\\";
            SetImagingPath(imagingPath);
        }

        /// <summary>
        /// Normalises the root so later string concatenation never needs its own separator.
        /// </summary>
        protected void SetImagingPath(string imagingPath)
        {
            // For example "C:\Images" becomes "C:\Images\", "C:\Images\" is left as is, and an
            // empty path stays empty so that relative paths are not turned into a root-relative
            // one.
            if ((imagingPath != "") && !imagingPath.EndsWith(_folderDelimiter))
            {
                imagingPath += _folderDelimiter;
            }
            _imagingPath = imagingPath;
        }

        #endregion

        #region read/retrieve

        /// <summary>
        /// Builds one image per time point and image type, with time points in the outer loop, so
        /// results are grouped by time point in the order given.
        /// </summary>
        public List<OurImage> GetImages(int patientId, string primaryCode, ImageFormat imageFormat, List<ImageType> imageTypes, List<TimePoint> timePoints)
        {
            List<OurImage> images = new List<OurImage>();
            OurImage image;
            foreach (TimePoint tp in timePoints)
            {
                foreach (ImageType imageType in imageTypes)
                {
                    // Logo types are never read per time point here and are skipped.
                    if (!imageType.IsLogo)
                    {
                        image = GetImage(patientId, primaryCode, imageType, tp, imageFormat);
                        // Images whose file does not exist come back with null bytes and are left
                        // out, so the list holds only images present on disk.
                        if (image != null && image.ImageBytes != null)
                        {
                            images.Add(image);
                        }
                    }
                }
            }
            return images;
        }

        /// <summary>
        /// Reads the single default image for a primary code and type, which has no time point of
        /// its own.
        /// </summary>
        public OurImage GetDefaultImage(int patientId, string primaryCode, ImageType defaultImageType)
        {
            string filePath = GetDefaultImagePath(primaryCode, defaultImageType);

            OurImage oi = new OurImage();
            oi.PatientId = patientId;
            oi.PrimaryCode = primaryCode;
            oi.ImageBytes = GetImageBytes(filePath);
            // A one-byte file is treated as an empty placeholder rather than real image data,
            // matching the way one-byte files are handled elsewhere.
            if (oi.ImageBytes != null && oi.ImageBytes.Length == 1)
            {
                oi.ImageBytes = null;
            }
            // An empty TimePoint is set because the default image is not tied to any real time
            // point.
            oi.TimePoint = new TimePoint();
            oi.ImageType = defaultImageType;
            oi.ImageFormat = ImageFormat.Small;
            oi.FileName = Path.GetFileName(filePath);
            // A missing file gives DateTimeOffset.MinValue, which IsServerNewer treats as "no
            // date" when both sides carry it.
            try
            {
                //NB: this is performance intensive!!!!! (file locking, when run with update...)
                oi.ChangeDate = (File.Exists(filePath) ? File.GetLastWriteTime(filePath) : DateTimeOffset.MinValue);
            }
            catch (Exception ex)
            {
                Exception loggedException = new Exception("Problem reading file '" + filePath + "'", ex);
                GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
            }
            return oi;
        }

        /// <summary>
        /// Fills an OurImage for one time point, type and format; large-file dimensions and size
        /// are always read from the Large file, whatever format was asked for.
        /// </summary>
        public virtual OurImage GetImage(int patientId, string primaryCode, ImageType imageType, TimePoint timePoint, ImageFormat imageFormat)
        {
            // The Large path is resolved as well, because the thumbnail fallback and the size and
            // dimension fields depend on it.
            string filePath = GetImageReadPath(primaryCode, timePoint, imageType, imageFormat);
            string largePath = GetImageReadPath(primaryCode, timePoint, imageType, ImageFormat.Large);

            OurImage oi = new OurImage();
            oi.PatientId = patientId;
            oi.PrimaryCode = primaryCode;
            oi.TimePoint = timePoint;
            oi.ImageType = imageType;
            oi.ImageFormat = imageFormat;
            oi.FileName = Path.GetFileName(filePath);

            // External files are not resized into formats, so a Small or None request only reports
            // existence with a one-byte marker instead of loading the whole file.
            if (imageType.IsExternalFile)
            {
                if (imageFormat == ImageFormat.Small || imageFormat == ImageFormat.None)
                {
                    oi.ImageBytes = File.Exists(filePath) ? new byte[1] : null;
                }
                else
                {
                    oi.ImageBytes = GetImageBytes(filePath);
                }
            }
            else if (imageFormat == ImageFormat.None)
            {
                oi.ImageBytes = File.Exists(filePath) ? new byte[1] : null;
            }
            else
            {
                oi.ImageBytes = GetImageBytes(filePath);
                // A stored one-byte file is a placeholder fragment, not an image, so it is
                // reported as missing.
                if (oi.ImageBytes != null && oi.ImageBytes.Length == 1)
                {
                    oi.ImageBytes = null;
                }
                // A missing thumbnail with an existing Large file is rebuilt on demand;
                // CreateMissingThumb asks for the Large format, so this branch is not entered
                // again from there.
                if (imageFormat == ImageFormat.Small && oi.ImageBytes == null && File.Exists(largePath))
                {
                    oi.ImageBytes = CreateMissingThumb(patientId, primaryCode, imageType, timePoint);
                }
            }

            try
            {
                if (File.Exists(largePath))
                {
                    // Dimensions are read from JPEG metadata only for non-external files, because
                    // external files can have any extension.
                    if (!imageType.IsExternalFile)
                    {
                        Size dimensions = ExifQuickReader.GetJpegDimensions(largePath);
                        oi.LargePixelWidth = dimensions.Width;
                        oi.LargePixelHeight = dimensions.Height;
                    }
                    // ImageSize is the byte length of the Large file even when a Small or None
                    // image was requested.
                    oi.ImageSize = new FileInfo(largePath).Length;
                }
            }
            catch (Exception ex)
            {
                Exception loggedException = new Exception("Problem reading dimensions of file '" + largePath + "'", ex);
                GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Warning, DorvolorServerEventSource.Imaging);
            }

            try
            {
                //NB: this is performance intensive!!!!! (file locking, when run with update...)
                oi.ChangeDate = (File.Exists(filePath) ? File.GetLastWriteTime(filePath) : DateTimeOffset.MinValue);
            }
            catch (Exception ex)
            {
                Exception loggedException = new Exception("Problem reading file '" + filePath + "'", ex);
                GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
            }
            return oi;
        }

        /// <summary>
        /// Rebuilds a Small image from the Large one, saves it to disk and returns its bytes, or
        /// null when building or saving fails.
        /// </summary>
        private byte[] CreateMissingThumb(int patientId, string primaryCode, ImageType imageType, TimePoint timePoint)
        {
            // External files have no thumbnail of their own, so a one-byte existence marker is
            // returned instead.
            if (imageType.IsExternalFile)
            {
                return new byte[1];
            }
            // The write path is resolved only so the log message can name the thumbnail that could
            // not be created.
            string filepath = GetImageWritePath(primaryCode, timePoint, imageType, ImageFormat.Small, null);

            try
            {

                OurImage oi = GetImage(patientId, primaryCode, imageType, timePoint, ImageFormat.Large);
                OurImage image = oi.CreateImageForFormat(ImageFormat.Small);
                // isInvalidPathIgnored is false here, so a null write path is not silently skipped
                // by the early return in SaveImageInternal.
                SaveImage(image, false);
                return image.ImageBytes;

            }
            catch (Exception ex)
            {
                Exception loggedException = new Exception("Problem creating missing thumbnail '" + filepath + "'", ex);
                GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
            }
            return null;
        }

        /// <summary>
        /// Passing a null time point makes UpdateDefaultImageFile delete the default file without
        /// copying a new one.
        /// </summary>
        public void ClearDefaultImageFile(string primaryCode, ImageType defaultImageType)
        {
            UpdateDefaultImageFile(primaryCode, null, defaultImageType);
        }

        /// <summary>
        /// Replaces the default image file with a copy of the Small image of the given time point,
        /// or only removes it when timePoint is null.
        /// </summary>
        public void UpdateDefaultImageFile(string primaryCode, TimePoint timePoint, ImageType defaultImageType)
        {
            string filePath = GetDefaultImagePath(primaryCode, defaultImageType);

            int count = 0;
            // IOException is retried with 500 ms pauses: count reaches 1, 2 and 3 with a sleep
            // each time, and the fourth failure is logged and ends the loop, so at most four
            // attempts are made.
            while (true)
            {
                try
                {
                    if (File.Exists(filePath))
                    {
                        // The old file is deleted first because File.Copy below is called without
                        // overwrite and would fail on an existing target.
                        File.Delete(filePath);
                    }
                    if (timePoint != null)
                    {
                        string tpPath = GetImageReadPath(primaryCode, timePoint, defaultImageType, ImageFormat.Small);
                        string tpName = Path.GetFileName(tpPath);
                        // The source write time is read before copying and put on the copy, so the
                        // default image carries the same change date as the time-point image it
                        // came from.
                        DateTime tpLastTimeChanged = File.GetLastWriteTime(tpPath);
                        File.Copy(tpPath, filePath);
                        if (File.Exists(filePath))
                        {
                            File.SetLastWriteTime(filePath, tpLastTimeChanged);
                        }
                    }
                            break;
                }
                catch (IOException ex)
                {
                    count++;
                    if (count > 3)
                    {
                        IOException loggedException = new IOException("Problem updating default imaging file, '" + filePath + "'", ex);
                        GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
                        break;
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }
                }
                catch (Exception ex)
                {
                    Exception loggedException = new Exception("Problem updating default imaging file, '" + filePath + "'", ex);
                    GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
                    break;
                }
            }

        }

        #endregion

        #region static read/retrieve

        /// <summary>
        /// Returns null for a missing file, so callers can tell "no file" apart from file contents.
        /// </summary>
        public static byte[] GetImageBytes(string filepath)
        {
            if (!File.Exists(filepath))
            {
                return null;
            }
            byte[] imageBytes = filepath.ReadFromFile();
            return imageBytes;
        }

        #endregion

        #region change dates
        /// <summary>
        /// Maps each cached file name in the primary-code folder to its last write time, keeping
        /// external files under a "name.*" key so they compare with server keys built the same way.
        /// </summary>
        public virtual Dictionary<string, DateTimeOffset> GetCacheImageChangeDates(string primaryCode, ImageFormat imageFormat, List<ImageType> imageTypes)
        {
            Dictionary<string, DateTimeOffset> imageChangeDates = new Dictionary<string, DateTimeOffset>();

            // No folder for the code means nothing is cached, and the empty dictionary makes every
            // server entry look newer.
            string tpPath = (_imagingPath + primaryCode);
            if (!Directory.Exists(tpPath))
            {
                return imageChangeDates;
            }

            // Holds the last file touched so an IOException can be logged with the file that was
            // in use.
            string lastFilepath = "";
            try
            {
                DirectoryInfo dir = new DirectoryInfo(tpPath);
                // get all the image for this primary code
                FileInfo[] fis = dir.GetFiles("*." + OurImage.GetImageExtension(imageFormat));
                foreach (FileInfo fi in fis)
                {
                    lastFilepath = fi.FullName;
                    // A one-byte file is a leftover placeholder: it is deleted and recorded with
                    // MinValue, so any real server date counts as newer.
                    if (fi.Length == 1)
                    {
                        File.Delete(fi.FullName);
                        imageChangeDates[fi.Name] = DateTimeOffset.MinValue;
                    }
                    else
                    {
                        imageChangeDates[fi.Name] = fi.LastWriteTime;
                    }
                }

                // get all the external image types for this primary code (and convert them to the '*' notation)
                List<ImageType> externalTypes = imageTypes.Where(it => it.IsExternalFile).ToList();
                foreach (ImageType externalType in externalTypes)
                {
                    // A "*" time point with a ".*" extension yields a search pattern that matches
                    // this external type for every time point and every extension.
                    string externalPath = GetImageWritePath(primaryCode, new TimePoint("*"), externalType, imageFormat, ".*");
                    DirectoryInfo dirExternal = new DirectoryInfo(Path.GetDirectoryName(externalPath));
                    FileInfo[] fisExternal = dirExternal.GetFiles(Path.GetFileName(externalPath));
                    foreach (FileInfo fi in fisExternal)
                    {
                        // Extensions are dropped from the key, and when several files share a base
                        // name only the newest write time is kept.
                        string key = Path.GetFileNameWithoutExtension(fi.Name) + ".*";
                        if (!imageChangeDates.ContainsKey(key) || fi.LastWriteTime > imageChangeDates[key])
                        {
                            imageChangeDates[key] = fi.LastWriteTime;
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                Exception loggedException = new Exception("Problem reading file '" + lastFilepath + "'", ex);
                GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
            }
            return imageChangeDates;
        }

        /// <summary>
        /// Collects server-side change dates for the given time points, using the same key scheme
        /// as GetCacheImageChangeDates so both dictionaries can be compared by key.
        /// </summary>
        public virtual Dictionary<string, DateTimeOffset> GetServerImageChangeDates(string primaryCode, List<TimePoint> timePoints)
        {
            Dictionary<string, DateTimeOffset> imageChangeDates = new Dictionary<string, DateTimeOffset>();

            string tpPath = (_imagingPath + primaryCode);
            if (!Directory.Exists(tpPath))
            {
                return imageChangeDates;
            }

            string lastFilepath = "";
            try
            {
                DirectoryInfo dir = new DirectoryInfo(tpPath);
                foreach (TimePoint tp in timePoints)
                {
                    // Pattern "code-timepoint-*" matches every file of that time point, for every
                    // type and format.
                    string searchPattern = primaryCode + "-" + tp.Name + "-*";
                    FileInfo[] fis = dir.GetFiles(searchPattern);
                    foreach (FileInfo fi in fis)
                    {
                        string key = fi.Name;
                        string extension = Path.GetExtension(key);
                        // Only the three listed JPEG-style extensions keep their real extension in
                        // the key; any other extension is treated as an external file and keyed as
                        // "name.*".
                        if (extension != ".jpe" && extension != ".jpg" && extension != ".jps")
                        {
                            key = Path.GetFileNameWithoutExtension(key) + ".*";
                        }
                        // When files differ only in extension, the newest write time wins for the
                        // shared key.
                        if (!imageChangeDates.ContainsKey(key) || fi.LastWriteTime > imageChangeDates[key])
                        {
                            imageChangeDates[key] = fi.LastWriteTime;
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                Exception loggedException = new Exception("Problem reading file '" + lastFilepath + "'", ex);
                GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
            }
            return imageChangeDates;
        }
        #endregion

        #region write/save

        /// <summary>
        /// Deletes one format of an image, all of its formats when imageFormat is None, or exactly
        /// filePathOverride when one is given.
        /// </summary>
        public void DeleteImage(string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat, string filePathOverride = null)
        {
            // Updated before each delete so the log names the file that was in use when a failure
            // happened.
            string filepath = "";

            // Same retry scheme as UpdateDefaultImageFile: up to four attempts on IOException with
            // 500 ms pauses, and one attempt for any other exception.
            int count = 0;
            while (true)
            {
                try
                {
                    if (filePathOverride != null)
                    {
                        filepath = filePathOverride;
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }
                    }
                    else if (imageFormat == ImageFormat.None)
                    {
                        // External files may exist under any extension, so every file matching the
                        // resolved path or pattern is removed.
                        if (imageType.IsExternalFile)
                        {
                            filepath = GetImageReadPath(primaryCode, timePoint, imageType, ImageFormat.Large);
                            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(filepath));
                            FileInfo[] fis = dir.GetFiles(Path.GetFileName(filepath));
                            foreach (FileInfo externalFile in fis)
                            {
                                File.Delete(externalFile.FullName);
                            }
                        }
                        else
                        {
                            // For normal images, format None means removing the Small, Large and
                            // Original files in turn; files already absent are skipped.
                            filepath = GetImageReadPath(primaryCode, timePoint, imageType, ImageFormat.Small);
                            if (File.Exists(filepath))
                            {
                                File.Delete(filepath);
                            }
                            filepath = GetImageReadPath(primaryCode, timePoint, imageType, ImageFormat.Large);
                            if (File.Exists(filepath))
                            {
                                File.Delete(filepath);
                            }
                            filepath = GetImageReadPath(primaryCode, timePoint, imageType, ImageFormat.Original);
                            if (File.Exists(filepath))
                            {
                                File.Delete(filepath);
                            }
                        }
                    }
                    else
                    {
                        filepath = GetImageReadPath(primaryCode, timePoint, imageType, imageFormat);
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }
                    }
                    break;
                }
                catch (IOException ex)
                {
                    count++;
                    if (count > 3)
                    {
                        IOException loggedException = new IOException("Problem deleting file '" + filepath + "'", ex);
                        GlobalLoggerServer.WriteLog(loggedException, System.Diagnostics.EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
                        break;
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }
                }
                catch (Exception ex)
                {
                    Exception loggedException = new Exception("Problem deleting file '" + filepath + "'", ex);
                    GlobalLoggerServer.WriteLog(loggedException, System.Diagnostics.EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
                    break;
                }
            }
        }

        /// <summary>
        /// Stamps the same metadata and change date on both the Large and Small files so they stay
        /// in step.
        /// </summary>
        public void SaveMetaProperties(string primaryCode, TimePoint timePoint, ImageType imageType, DateTimeOffset changeDate, Dictionary<ExifPropertyType, string> properties)
        {
            SaveMetaProperties(primaryCode, timePoint, imageType, ImageFormat.Large, changeDate, properties);
            SaveMetaProperties(primaryCode, timePoint, imageType, ImageFormat.Small, changeDate, properties);
        }

        public void SaveMetaProperties(string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat, DateTimeOffset changeDate, Dictionary<ExifPropertyType, string> properties)
        {
            // External files are left untouched, since EXIF properties are written only to the
            // image formats handled here.
            if (imageType.IsExternalFile)
            {
                return;
            }
            string filepath = GetImageReadPath(primaryCode, timePoint, imageType, imageFormat);
            int count = 0;
            while (true)
            {
                try
                {
                    // A read-only flag is cleared first so that writing the EXIF data and setting
                    // the write time can succeed.
                    if (File.Exists(filepath) && (File.GetAttributes(filepath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        File.SetAttributes(filepath, FileAttributes.Normal);
                    }
                    ExifReadWriter.AddExifProperties(filepath, properties);

                    // set change time, because it's hashed and we don't want collisions!
                    File.SetLastWriteTime(filepath, changeDate.LocalDateTime);
                    break;
                }
                catch (IOException ex)
                {
                    count++;
                    if (count > 3)
                    {
                        IOException loggedException = new IOException("Problem saving image properties for '" + filepath + "'", ex);
                        GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
                        break;
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }
                }
                catch (Exception ex)
                {
                    Exception loggedException = new Exception("Problem saving image properties for '" + filepath + "'", ex);
                    GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
                    break;
                }
            }
        }

        /// <summary>
        /// Writes an image to its time-point path; null bytes mean the image was removed and its
        /// file is deleted instead.
        /// </summary>
        public void SaveImage(OurImage image, bool isInvalidPathIgnored = true)
        {
            if (image == null)
            {
                return;
            }
            if (image.ImageBytes == null)
            {
                DeleteImage(image.PrimaryCode, image.TimePoint, image.ImageType, image.ImageFormat);
                return;
            }
            // Format None carries only existence markers, never real bytes, so nothing is written.
            if (image.ImageFormat == ImageFormat.None)
            {
                return;
            }
            // The extension from the image's own file name is passed on, which lets external files
            // keep their original extension.
            string extension = Path.GetExtension(image.FileName);
            string filepath = GetImageWritePath(image.PrimaryCode, image.TimePoint, image.ImageType, image.ImageFormat, extension);
            // The current change date is read without deleting one-byte fragments, so a save call
            // never removes files as a side effect.
            SaveImageInternal(image, filepath, GetImageChangeDate(image, false), isInvalidPathIgnored);
        }

        /// <summary>
        /// Same rules as SaveImage, but the image is written to the default-image path of its
        /// primary code and type.
        /// </summary>
        public void SaveDefaultImage(OurImage image, bool isInvalidPathIgnored = true)
        {
            if (image == null)
            {
                return;
            }
            if (image.ImageBytes == null)
            {
                // The override path makes DeleteImage remove exactly the default file rather than
                // the time-point files.
                DeleteImage(image.PrimaryCode, image.TimePoint, image.ImageType, image.ImageFormat, GetDefaultImagePath(image.PrimaryCode, image.ImageType));
                return;
            }
            if (image.ImageFormat == ImageFormat.None)
            {
                return;
            }
            string filepath = GetDefaultImagePath(image.PrimaryCode, image.ImageType);
            SaveImageInternal(image, filepath, GetDefaultImageChangeDate(image.PrimaryCode, image.ImageType), isInvalidPathIgnored);
        }

        /// <summary>
        /// Writes the bytes only when the image's change date beats the date of the file already on
        /// disk, then sets the file's write time to that change date.
        /// </summary>
        private void SaveImageInternal(OurImage image, string filepath, DateTimeOffset existingChangeDate, bool isInvalidPathIgnored)
        {
            if (filepath == null)
            {
                // A null path returns early only when isInvalidPathIgnored is true.
                if (isInvalidPathIgnored)
                {
                    return;
                }
            }

            // With no file on disk existingChangeDate is MinValue, so any real change date is
            // written, while a MinValue change date on both sides writes nothing.
            if (!IsServerNewer(image.ChangeDate, existingChangeDate))
            {
                return;
            }

            image.ImageBytes.WriteToFile(filepath);

            // The write time is set to the image's change date so that later date comparisons see
            // the server's date and not the moment of writing.
            if (File.Exists(filepath))
            {
                File.SetLastWriteTime(filepath, image.ChangeDate.LocalDateTime);
            }
        }
        #endregion

        #region IsServerNewer

        /// <summary>
        /// Keeps only entries whose image type is in the given list and whose extension fits the
        /// requested format.
        /// </summary>
        private static Dictionary<string, DateTimeOffset> GetImageChangeDatesByType(Dictionary<string, DateTimeOffset> imageChangeDates, ImageFormat imageFormat, List<ImageType> validImageTypes)
        {
            string targetExtension = "." + OurImage.GetImageExtension(imageFormat);

            return imageChangeDates.Where(kvp => FilterChangeDate(kvp.Key, targetExtension, validImageTypes)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        /// <summary>
        /// The type is found from the id parsed out of the file name; names whose type is not in
        /// the list are dropped.
        /// </summary>
        private static bool FilterChangeDate(string filename, string targetExtension, List<ImageType> validImageTypes)
        {
            ImageType imageType = validImageTypes.Find(it => it != null && it.Id == OurImage.GetImageTypeIdFromFileName(filename));
            if (imageType == null)
            {
                return false;
            }
            // External files are kept whatever the extension, because their keys end in ".*"
            // rather than a format extension.
            if (imageType.IsExternalFile)
            {
                return true;
            }
            return (Path.GetExtension(filename) == targetExtension);
        }

        /// <summary>
        /// Filters both dictionaries to the relevant types and format before comparing, so entries
        /// of other formats or types cannot trigger an update.
        /// </summary>
        public static bool IsServerNewer(Dictionary<string, DateTimeOffset> serverChangeDates, Dictionary<string, DateTimeOffset> cacheChangeDates, ImageFormat imageFormat, List<ImageType> imageTypes)
        {
            serverChangeDates = GetImageChangeDatesByType(serverChangeDates, imageFormat, imageTypes);
            cacheChangeDates = GetImageChangeDatesByType(cacheChangeDates, imageFormat, imageTypes);
            return IsServerNewer(serverChangeDates, cacheChangeDates);
        }

        /// <summary>
        /// True when any server key is missing from the cache or is newer than its cache entry; an
        /// empty server dictionary always gives false, while extra cache keys are ignored.
        /// </summary>
        public static bool IsServerNewer(Dictionary<string, DateTimeOffset> serverChangeDates, Dictionary<string, DateTimeOffset> cacheChangeDates)
        {
            foreach (KeyValuePair<string, DateTimeOffset> kvp in serverChangeDates)
            {
                if ((!cacheChangeDates.ContainsKey(kvp.Key)) || ImagingFileAccess.IsServerNewer(kvp.Value, cacheChangeDates[kvp.Key]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares local times field by field from year down to minute, and within the same minute
        /// needs the server to be at least two seconds ahead.
        /// </summary>
        public static bool IsServerNewer(DateTimeOffset serverChangeDate, DateTimeOffset cacheChangeDate)
        {
            // Two MinValue dates mean neither side has a file, so there is nothing newer.
            if (serverChangeDate == DateTimeOffset.MinValue && cacheChangeDate == DateTimeOffset.MinValue)
            {
                return false;
            }
            // Offsets are removed by converting both dates to local time before comparing, and
            // milliseconds play no part in the result.
            DateTime serverDateLocal = serverChangeDate.LocalDateTime;
            DateTime cacheDateLocal = cacheChangeDate.LocalDateTime;

            if (serverDateLocal.Year != cacheDateLocal.Year)
            {
                return (serverDateLocal.Year > cacheDateLocal.Year);
            }
            if (serverDateLocal.Month != cacheDateLocal.Month)
            {
                return (serverDateLocal.Month > cacheDateLocal.Month);
            }
            if (serverDateLocal.Day != cacheDateLocal.Day)
            {
                return (serverDateLocal.Day > cacheDateLocal.Day);
            }
            if (serverDateLocal.Hour != cacheDateLocal.Hour)
            {
                return (serverDateLocal.Hour > cacheDateLocal.Hour);
            }
            if (serverDateLocal.Minute != cacheDateLocal.Minute)
            {
                return (serverDateLocal.Minute > cacheDateLocal.Minute);
            }

            // For example a server at 10 seconds against a cache at 8 gives 9 > 8 and true, while
            // 10 against 9 gives 9 > 9 and false.
            return serverDateLocal.Second- 1 > cacheDateLocal.Second;
        }
        #endregion

        #region file paths

        /// <summary>
        /// Returns the default file's write time, or MinValue when the file is missing or only a
        /// one-byte placeholder.
        /// </summary>
        public DateTimeOffset GetDefaultImageChangeDate(string primaryCode, ImageType defaultImageType)
        {
            string filePath = GetDefaultImagePath(primaryCode, defaultImageType);

            if (filePath == null || !File.Exists(filePath))
            {
                return DateTimeOffset.MinValue;
            }

            FileInfo fi = new FileInfo(filePath);
            // A one-byte default file is deleted here as a side effect, so reading a date can
            // change the disk.
            if (fi.Length == 1)
            {
                File.Delete(fi.FullName);
                return DateTimeOffset.MinValue;
            }

            return fi.LastWriteTime;
        }

        /// <summary>
        /// Pass clearFileFragments false to read a date without deleting one-byte files.
        /// </summary>
        public DateTimeOffset GetImageChangeDate(OurImage image, bool clearFileFragments = true)
        {
            return GetImageChangeDate(image.PrimaryCode, image.TimePoint, image.ImageType, image.ImageFormat, clearFileFragments);
        }

        /// <summary>
        /// Like GetDefaultImageChangeDate, but for a time-point image, and one-byte files are
        /// deleted only when clearFileFragments is true.
        /// </summary>
        public DateTimeOffset GetImageChangeDate(string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat, bool clearFileFragments = true)
        {
            string filePath = GetImageReadPath(primaryCode, timePoint, imageType, imageFormat);

            // A null path comes from a missing time point or a folder that could not be created,
            // and both count as no file.
            if (filePath == null || !File.Exists(filePath))
            {
                return DateTimeOffset.MinValue;
            }
            FileInfo fi = new FileInfo(filePath);
            if (clearFileFragments && fi.Length == 1)
            {
                File.Delete(fi.FullName);
                return DateTimeOffset.MinValue;
            }
            return fi.LastWriteTime;
        }

        /// <summary>
        /// Builds the default-image path and creates the code folder if needed, so callers can
        /// write to it at once.
        /// </summary>
        public string GetDefaultImagePath(string primaryCode, ImageType defaultImageType)
        {
            string filePath = null;
            try
            {
                filePath = _imagingPath + primaryCode + _folderDelimiter + OurImage.GetDefaultFileName(primaryCode, defaultImageType);
                if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                }
            }
            catch (Exception)
            {
            }
            return filePath;
        }

        /// <summary>
        /// Returns null when there is no time point or the folder cannot be created, and callers
        /// read null as "no file".
        /// </summary>
        public string GetImageWritePath(string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat, string externalExt)
        {
            if (timePoint == null)
            {
                return null;
            }

            // externalExt is handed to OurImage.GetFileName; the ".*" value used by other methods
            // here turns the result into a search pattern instead of a concrete name.
            string filePath = _imagingPath + primaryCode + _folderDelimiter + OurImage.GetFileName(primaryCode, timePoint, imageType, imageFormat, externalExt);
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                try
                {
                    // attempt to create missing folder (directories, in fact)
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                }
                catch
                {
                    // fail nice if error
                    return null;
                }
            }
            return filePath;
        }

        /// <summary>
        /// For normal images the read path equals the write path; for external images it is the
        /// newest file matching the "name.*" pattern.
        /// </summary>
        public string GetImageReadPath(string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat)
        {
            string filePath = GetImageWritePath(primaryCode, timePoint, imageType, imageFormat, ".*");
            if (filePath == null)
            {
                return null;
            }
            if (imageType.IsExternalFile)
            {
                DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(filePath));
                // The file-name part of the path holds a wildcard, so GetFiles returns every
                // extension stored for this image.
                FileInfo[] externals = dir.GetFiles(Path.GetFileName(filePath));
                if (externals.Length > 0)
                {
                    // When several extensions exist, the one written last is taken as the current
                    // file.
                    DateTime latestTime = externals.Max(f => f.LastWriteTime);
                    FileInfo externalFile = externals.First(f => f.LastWriteTime == latestTime);
                    if (externalFile == null)
                    {
                        // shouldn't happen, but if it does, return original
                        return filePath;
                    }
                    return externalFile.FullName;
                }
                else
                {
                    // With no match, the pattern path itself is returned; File.Exists is false for
                    // it, so callers treat the image as missing.
                    return filePath;
                }

            }

            return filePath;
        }

        #endregion

        #region delete

        /// <summary>
        /// Format None makes DeleteImage remove every stored format of each listed type for the
        /// time point.
        /// </summary>
        public void DeleteImagesForTimePoint(string primaryCode, TimePoint timepoint, List<ImageType> imageTypes)
        {
            foreach (ImageType imageType in imageTypes)
            {
                DeleteImage(primaryCode, timepoint, imageType, ImageFormat.None);
            }
        }

        public void DeleteDefaultImage(string primaryCode, ImageType defaultImageType)
        {

            // Same call as ClearDefaultImageFile: a null time point deletes the default file and
            // copies nothing.
            UpdateDefaultImageFile(primaryCode, null, defaultImageType);
        }

        #endregion


        #region copy/move/rename

        /// <summary>
        /// Copies files from source names to target names relative to the root and stamps each
        /// target with changeDate.
        /// </summary>
        public void TransportImages(List<TransportAction> transportActions, DateTimeOffset changeDate)
        {
            List<TransportAction> flattened = GetFlattenedTransportActions(transportActions);

            // Every distinct source is copied to a ".tmp" file first, so a target that is also a
            // source, as in a swap of A to B and B to A, is still filled from its original
            // contents.
            IEnumerable<string> sourcesForCopy = flattened.Select(a =>a.SourceName).Distinct();
            foreach (string source in sourcesForCopy)
            {
                string sourcePath = _imagingPath + source;
                string sourceTemp = _imagingPath + source + ".tmp";
                // A stale temp file from an earlier run is removed before the fresh copy is made.
                if (File.Exists(sourceTemp))
                {
                    File.Delete(sourceTemp);
                }
                if (File.Exists(sourcePath))
                {
                    File.Copy(sourcePath, sourceTemp, true);
                }
            }
            foreach (TransportAction action in flattened)
            {
                string sourceTemp = _imagingPath + action.SourceName + ".tmp";
                string targetPath = _imagingPath + action.TargetName;
                if (!Directory.Exists(Path.GetDirectoryName(targetPath)))
                {
                    // attempt to create missing folder (directories, in fact)
                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                }
                // The target is deleted before copying; when the source has no temp copy the
                // target is left deleted.
                if (File.Exists(targetPath))
                {
                    File.Delete(targetPath);
                }
                if (File.Exists(sourceTemp))
                {
                    File.Copy(sourceTemp, targetPath, true);
                    File.SetLastWriteTime(targetPath, changeDate.LocalDateTime);
                }
            }
            // Temp copies are removed only after every target has been written, since several
            // actions can share one source.
            foreach (string source in sourcesForCopy)
            {
                string sourceTemp = _imagingPath + source + ".tmp";
                if (File.Exists(sourceTemp))
                {
                    File.Delete(sourceTemp);
                }
            }
        }

        /// <summary>
        /// Works on clones so the caller's list is not changed, and folds chained moves into single
        /// source-to-target actions.
        /// </summary>
        private List<TransportAction> GetFlattenedTransportActions(List<TransportAction> transportActions)
        {
            List<TransportAction> flattened = new List<TransportAction>();
            for (int i = 0; i < transportActions.Count; i++)
            {
                TransportAction action1 = transportActions[i].Clone();
                if (!action1.IsLinked)
                {
                    flattened.Add(action1);
                    continue;
                }
                // A linked action is taken with the next entry as its partner; the partner is
                // handled here and skipped by the i++ at the end.
                TransportAction action2 = transportActions[i + 1].Clone();
                // An earlier action whose target is this action's source means the file would move
                // twice, so the two moves are joined.
                TransportAction existing1 = flattened.Find(ta => action1.SourceName == ta.TargetName);
                TransportAction existing2 = flattened.Find(ta => action2.SourceName == ta.TargetName);

                if (existing1 == null)
                {
                    flattened.Add(action1);
                }
                else
                {
                    // If the partner is inactive, this action starts from the earlier action's
                    // source; otherwise the earlier action is redirected to this action's target.
                    if (action2.IsInactive)
                    {
                        action1.SourceName = existing1.SourceName;
                        flattened.Add(action1);
                    }
                    else
                    {
                        existing1.TargetName = action1.TargetName;
                    }
                }
                if (existing2 == null)
                {
                    flattened.Add(action2);
                }
                else
                {
                    if (action1.IsInactive)
                    {
                        action2.SourceName = existing2.SourceName;
                        flattened.Add(action2);
                    }
                    else
                    {
                        existing2.TargetName = action2.TargetName;
                    }
                }
                i++;
            }

            // Inactive actions only help to join chains and are dropped at the end; walking
            // backwards keeps indexes valid during RemoveAt.
            for (int i = (flattened.Count - 1); i >= 0; i--)
            {
                if (flattened[i].IsInactive)
                {
                    flattened.RemoveAt(i);
                }
            }

            return flattened;
        }

        /// <summary>
        /// Moves the folder of the old primary code to the new code and renames each file starting
        /// with "old-" to start with "new-".
        /// </summary>
        public void HandlePrimaryCodeChange(int patientId, string newPrimaryCode, string oldPrimaryCode)
        {
            // A missing or empty old code means no files exist yet, so there is nothing to move.
            if (oldPrimaryCode == null || oldPrimaryCode == "")
            {
                //new dirs will be created as needed
                return;
            }

            if (!Directory.Exists(_imagingPath + oldPrimaryCode))
            {
                //should not be needed, but also shouldn't hurt, either - renaming dirs will be created as needed
                return;
            }

            int count = 0;
            string filepath = null;
            while (true)
            {
                try
                {
                    // Checked again inside the loop because a retry after a failed rename must not
                    // try to move the folder a second time.
                    if (Directory.Exists(_imagingPath + oldPrimaryCode))
                    {
                        Directory.Move(_imagingPath + oldPrimaryCode, _imagingPath + newPrimaryCode);
                    }

                    DirectoryInfo dir = new DirectoryInfo(_imagingPath + newPrimaryCode);
                    foreach (FileInfo fi in dir.GetFiles(oldPrimaryCode + "-*"))
                    {
                        filepath = fi.FullName;
                        // For example old code "A12" and new code "B7" turn "A12-T1-x.jpg" into
                        // "B7-T1-x.jpg"; only the leading code is replaced.
                        string newName = newPrimaryCode + fi.Name.Substring(oldPrimaryCode.Length);
                        File.Move(fi.FullName, Path.GetDirectoryName(fi.FullName) + _folderDelimiter + newName);
                    }
                    break;
                }
                catch (IOException)
                {
                    count++;
                    if (count > 3)
                    {
                        throw;
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }
                }
                catch (Exception ex)
                {
                    Exception loggedException = null;
                    // filepath is still null only if the failure came before any file was renamed,
                    // so the message names the folder move instead.
                    if (filepath == null)
                    {
                        loggedException = new Exception("HandlePrimaryCodeChange Error:  Unable to rename imaging directory from '" + _imagingPath + oldPrimaryCode + "' to '" + _imagingPath + newPrimaryCode + "'", ex);
                    }
                    else
                    {
                        loggedException = new Exception("HandlePrimaryCodeChange Error:  Problem renaming file '" + filepath + "'", ex);
                    }
                    GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
                    break;
                }
            }
        }

        /// <summary>
        /// Renames every file of one time point in the code folder from the old name to the new
        /// one, overwriting any existing file with the new name.
        /// </summary>
        public void HandleTimePointNameChange(int patientId, string primaryCode, string newName, string oldName)
        {
            int count = 0;
            string filepath = null;
            while (true)
            {
                try
                {
                    DirectoryInfo dir = new DirectoryInfo(_imagingPath + primaryCode);
                    foreach (FileInfo fi in dir.GetFiles(primaryCode + "-" + oldName + "-*"))
                    {
                        filepath = fi.FullName;
                        // The two added characters skip both dashes; with code "P1" and old name
                        // "Base", "P1-Base-3.jpg" keeps "3.jpg" and becomes "P1-Follow-3.jpg" for
                        // new name "Follow".
                        string newFilename = primaryCode + "-" + newName + "-" + fi.Name.Substring(primaryCode.Length + oldName.Length + 2);
                        string newFullname = Path.GetDirectoryName(fi.FullName) + _folderDelimiter + newFilename;
                        if(File.Exists(newFullname))
                        {
                            File.Delete(newFullname);
                        }
                        File.Move(fi.FullName, newFullname);
                    }
                    break;
                }
                catch (IOException)
                {
                    count++;
                    if (count > 3)
                    {
                        throw;
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }
                }
                catch (Exception ex)
                {
                    Exception loggedException = new Exception("HandleTimePointNameChange Error:  Problem renaming file '" + filepath + "'", ex);
                    GlobalLoggerServer.WriteLog(loggedException, EventLogEntryType.Error, DorvolorServerEventSource.Imaging);
                    break;
                }
            }
        }

        #endregion

        #region read/write helper

        /// <summary>
        /// Lists the image types that have a file for the time point, using format None so only
        /// existence is checked and no image bytes are loaded.
        /// </summary>
        public List<ImageType> GetImageTypesByTimePoint(int patientId, string primaryCode, TimePoint timePoint, List<ImageType> imageTypes)
        {
            List<TimePoint> tps = new List<TimePoint>();
            tps.Add(timePoint);
            List<OurImage> images = GetImages(patientId, primaryCode, ImageFormat.None, imageTypes, tps);

            List<ImageType> validTypes = new List<ImageType>();
            foreach (OurImage oi in images)
            {
                // Only images whose time point id matches are kept; GetImages sets each image's
                // TimePoint to the one passed in.
                if (oi.TimePoint.Id == timePoint.Id)
                {
                    validTypes.Add(oi.ImageType);
                }
            }
            return validTypes;
        }

        #endregion
    }
}
