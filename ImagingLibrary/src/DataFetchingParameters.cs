using System.Collections.Generic;
using Dorvolor.DataTypes.ImagingClasses;
using System.Windows;

namespace ImagingLibrary {
    /// <summary>
    /// Request for the images of one patient in the given types and format. Nothing here validates
    /// the properties, so callers must fill every one marked mandatory.
    /// </summary>
    public class GetImagesParameters {
        /// <summary> Patient Id. Mandatory Property </summary>
        public int PatientId { get; set; }

        /// <summary> Patient Primary Code. Mandatory property </summary>
        public string PrimaryCode { get; set; }

        /// <summary> Image Format. Mandatory Property </summary>
        public ImageFormat ImageFormat { get; set; }

        /// <summary> Image Types. Mandatory Property </summary>
        public List<ImageType> ImageTypes { get; set; }

        /// <summary> Delegate to call after fetch. Mandatory Property </summary>
        public ReturnedImagesDelegate ReturnedImagesDelegate { get; set; }

        /// <summary> LayoutId: -1->Get Last DICOM Default Layout, -2->Get
        /// All DICOM TimePoints in a single slot, -3->Get DICOM Tales
        /// </summary>
        public int LayoutId { get; set; }
    }

    /// <summary>
    /// Request for one image at a single time point. ReturnedImageDelegate is the callback for the
    /// result.
    /// </summary>
    public class GetImageParameters {
        /// <summary> Patient Id. Mandatory Property </summary>
        public int PatientId { get; set; }

        /// <summary> Patient Primary Code. Mandatory property </summary>
        public string PrimaryCode { get; set; }

        /// <summary> Timepoint. Mandatory Property </summary>
        public TimePoint TimePoint { get; set; }

        /// <summary> Image Type. Mandatory Property </summary>
        public ImageType ImageType { get; set; }

        /// <summary> Image Format. Mandatory Property </summary>
        public ImageFormat ImageFormat { get; set; }

        /// <summary> Delegate to call after fetch. Mandatory Property </summary>
        public ReturnedImageDelegate ReturnedImageDelegate { get; set; }

        /// <summary> Flag To For Default Image. Mandatory Property </summary>
        public bool IsDefaultImage { get; set; }
    }


    /// <summary>
    /// Request for a patient's time points. ReturnDelegate is the callback for the result.
    /// </summary>
    public class GetTimePointsParameters {
        /// <summary> Patient Id. Mandatory Property </summary>
        public int PatientId { get; set; }

        /// <summary> Patient Primary Code. Mandatory property </summary>
        public string PrimaryCode { get; set; }

        /// <summary> Delegate to call after fetch. Mandatory Property </summary>
        public ReturnedTimePointsDelegate ReturnDelegate { get; set; }
    }

    /// <summary>
    /// Request for a patient's professionals. Only PatientId identifies the patient here, with no
    /// primary code.
    /// </summary>
    public class GetProfessionalsParameters {
        /// <summary> Patient Id. Mandatory Property </summary>
        public int PatientId { get; set; }

        /// <summary> Delegate to call after fetch. Mandatory Property </summary>
        public ReturnedProfessionalsDelegate ReturnDelegate { get; set; }
    }
}
