/*
 * Settings base class that keeps each setting as a string under a key, through two virtual hooks:
 * GetSystemData reads a value and SetSystemData writes one. The typed readers parse the stored
 * string for their key. When the value is missing or cannot be parsed, they write the default back
 * under that key and return it. Save turns each property into a string, or into serialized XML for
 * the caption lists, and writes it under the property's name. In this base class the hooks return
 * null and discard writes, and Load does nothing, so a derived class overrides them to supply real
 * storage and loading.
 */
using System;
using System.Collections.Generic;

namespace ImagingLibrary
{

    using Dorvolor.DataTypes.Enumerations;
    using System.Runtime.Serialization;
    using System.Text;
    using System.IO;

    public abstract class ImagingOfficeSettingsBase
    {
        #region Public properties
        public bool IsImageBurnEnabled { get; set; }
        public bool IsPanorexOrientationBurned { get; set; }
        public bool IsPanorexOrientationMirrored { get; set; }
        public int CornerRadius { get; set; }
        public int ImageSpacing { get; set; }
        public ImagingDateFormat ImagingDateFormat { get; set; }
        public LayoutExportSize LayoutExportSize { get; set; }
        public List<CaptionItem> LogoCaptionItems { get; set; }
        public List<CaptionItem> ImageCaptionItems { get; set; }
        public ImagingZoomType ZoomType { get; set; }
        public int PrintDpi { get; set; }
        public bool IsNameUsedForExport { get; set; }
        #endregion
        #region Helper methods

        /// <summary>
        /// Reads the stored XML for the key and deserializes it as T. If the value is null,
        /// Encoding.UTF8.GetBytes throws, so a missing key also takes the catch path, which stores
        /// the default and returns it.
        /// </summary>
        protected T GetSettingsObject<T>(string key, T defaultValue)
        {
            string value = GetSystemData(key);
            try
            {
                // The constructor arguments are: no known types, a maxItemsInObjectGraph of 65536
                // (0x10000), extension data kept, and object references preserved. A stored graph
                // with more items than that fails to read and falls into the default path.
                var dataContractSerializer = new DataContractSerializer(typeof(T), null, 0x10000, false, true, null);
                var stream = new MemoryStream(Encoding.UTF8.GetBytes(value));
                return (T)dataContractSerializer.ReadObject(stream);
            }
            catch
            {
                SetSettingsObject(key, defaultValue);
                return defaultValue;
            }
        }

        protected void SetSettingsObject<T>(string key, T value)
        {

            // Any serialization or storage error is swallowed, and the stored value for the key
            // stays as it was.
            try
            {
                var dataContractSerializer = new DataContractSerializer(typeof(T), null, int.MaxValue, false, true, null);
                var stream = new MemoryStream();

                dataContractSerializer.WriteObject(stream, value);

                // GetBuffer returns the stream's whole internal array, which can be longer than
                // the data written. Position marks the end of the XML, so only those bytes are
                // decoded; for example, 300 bytes written into a 512-byte buffer decode just the
                // 300.
                string result = System.Text.Encoding.UTF8.GetString(stream.GetBuffer(), 0, (int)stream.Position);
                SetSystemData(key, result);

            }
            catch
            {
            }
           
        }

        protected int GetSystemDataInt(string key, int defaultValue)
        {
            // This initial value is never returned: the try block assigns a parsed value, or the
            // catch assigns the default.
            int result = 0;
            try
            {
                var value = GetSystemData(key);
                // A null value is turned into an exception so that missing and unparsable values
                // share one recovery path, which stores the default.
                if (value == null)
                {
                    throw new Exception();
                }
                // For example, "12" gives 12; "abc" throws FormatException and the default is
                // stored and returned instead.
                result = Convert.ToInt32(value);
            }
            catch
            {
                result = defaultValue;
                SetSystemData(key, result.ToString());
            }
            return result;
        }

        protected bool GetSystemDataBool(string key, bool defaultValue)
        {
            bool result;
            string value = GetSystemData(key);
            try
            {
                if (value == null)
                {
                    throw new Exception();
                }
                // Convert.ToBoolean accepts "True" or "False" in any case, which matches the
                // bool.ToString output written by Save; a value such as "yes" throws and falls
                // back to the default.
                result = Convert.ToBoolean(value);
            }
            catch
            {
                result = defaultValue;
                SetSystemData(key, result.ToString());
            }
            return result;
        }

        protected LayoutExportSize GetLayoutExportSize(string key, LayoutExportSize defaultValue)
        {
            LayoutExportSize result;
            try
            {
                string value = GetSystemData(key);
                if (value == null)
                {
                    throw new Exception();
                }
                // Enum.Parse is case-sensitive and accepts the member names that Save writes with
                // ToString; it also accepts numeric strings.
                result = (LayoutExportSize)Enum.Parse(typeof(LayoutExportSize), value);
            }
            catch
            {
                result = defaultValue;
                SetSystemData(key, result.ToString());
            }
            return result;
        }

        protected ImagingZoomType GetZoomType(string key, ImagingZoomType defaultValue)
        {
            ImagingZoomType result;
            try
            {
                string value = GetSystemData(key);
                if (value == null)
                {
                    throw new Exception();
                }
                result = (ImagingZoomType)Enum.Parse(typeof(ImagingZoomType), value);
            }
            catch
            {
                result = defaultValue;
                SetSystemData(key, result.ToString());
            }
            return result;
        }
        protected ImagingDateFormat GetImagingDateFormat(string key, ImagingDateFormat defaultValue)
        {
            ImagingDateFormat result;
            try
            {
                string value = GetSystemData(key);
                if (value == null)
                {
                    throw new Exception();
                }
                result = (ImagingDateFormat)Enum.Parse(typeof(ImagingDateFormat), value);
            }
            catch
            {
                result = defaultValue;
                SetSystemData(key, result.ToString());
            }
            return result;
        }

        /// <summary>
        /// A new list is built on each call, so a caller can change the result without affecting
        /// any other caller's defaults.
        /// </summary>
        protected List<CaptionItem> GetDefaultLogoCaptionItems()
        {
            return new List<CaptionItem>
            {
                new CaptionItem(CaptionType.PatientFullName, 1),
                new CaptionItem(CaptionType.PatientAge, 1),
                new CaptionItem(CaptionType.TimePointName, 2),
                new CaptionItem(CaptionType.TimePointDate, 2),
            };
        }

        protected List<CaptionItem> GetDefaultImageCaptionItems()
        {
            return new List<CaptionItem>
            {
                new CaptionItem(CaptionType.PatientFullName, 1),
                new CaptionItem(CaptionType.PatientAge, 1),
                new CaptionItem(CaptionType.ImageDate, 1),
            };
        }

        #region Virtual methods
        /// <summary>
        /// Empty here; a derived class supplies the loading.
        /// </summary>
        public virtual void Load()
        {
        }

        /// <summary>
        /// Writes every setting property to storage under its property name.
        /// </summary>
        public void Save()
        {
            // Keys are the property names. Booleans and enums are written with ToString, in the
            // same form the typed readers parse.
            SetSystemData("IsImageBurnEnabled", IsImageBurnEnabled.ToString());
            SetSystemData("IsPanorexOrientationBurned", IsPanorexOrientationBurned.ToString());
            SetSystemData("IsPanorexOrientationMirrored", IsPanorexOrientationMirrored.ToString());
            SetSystemData("CornerRadius", CornerRadius.ToString());
            SetSystemData("ImageSpacing", ImageSpacing.ToString());
            SetSystemData("LayoutExportSize", LayoutExportSize.ToString());
            SetSystemData("ImagingDateFormat", ImagingDateFormat.ToString());

            // The caption lists go through SetSettingsObject, so a serialization failure skips
            // only that key, and the writes after it still run.
            SetSettingsObject("LogoCaptionItems", LogoCaptionItems);
            SetSettingsObject("ImageCaptionItems", ImageCaptionItems);

            SetSystemData("ZoomType", ZoomType.ToString());
            SetSystemData("PrintDpi", PrintDpi.ToString());
            SetSystemData("IsNameUsedForExport", IsNameUsedForExport.ToString());
        }

        /// <summary>
        /// Returning null makes every typed reader fall back to its default, and the resulting
        /// write-back goes to SetSystemData, which discards it unless overridden.
        /// </summary>
        protected virtual string GetSystemData(string key)
        {
            return null;
        }

        protected virtual void SetSystemData(string key, string value)
        {
        }
        #endregion
        #endregion
    }
}
