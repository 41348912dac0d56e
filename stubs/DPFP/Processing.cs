// Stand-in for the DigitalPersona fingerprint SDK's data and processing types (DPFP,
// DPFP.Processing, DPFP.Error), written from their callers in Biometrics. The reader is a device
// that isn't attached (see Capture.cs): a Sample carries no scan, so no features can be extracted
// from it. Feature sets and templates keep their bytes; an enrollment is ready once it holds four
// feature sets, and its template is made of them.
using System;
using System.Collections.Generic;
using System.IO;

namespace DPFP
{
    /// <summary>A scan from the reader; with no reader attached there is never one to carry.</summary>
    public class Sample
    {
    }

    public class FeatureSet
    {
        internal byte[] Bytes = new byte[0];

        public FeatureSet()
        {
        }

        public FeatureSet(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                Bytes = memory.ToArray();
            }
        }

        public void Serialize(Stream stream)
        {
            stream.Write(Bytes, 0, Bytes.Length);
        }
    }

    public class Template
    {
        private readonly byte[] _bytes;

        internal Template(byte[] bytes)
        {
            _bytes = bytes;
        }

        public void Serialize(Stream stream)
        {
            stream.Write(_bytes, 0, _bytes.Length);
        }
    }
}

namespace DPFP.Processing
{
    using DPFP.Capture;
    using DPFP.Error;

    public enum DataPurpose
    {
        Unknown,
        Enrollment,
        Verification
    }

    public class FeatureExtraction
    {
        /// <summary>A sample carries no scan here, so no features come out and the feedback stays None.</summary>
        public void CreateFeatureSet(Sample Sample, DataPurpose Purpose, ref CaptureFeedback CaptureFeedback, ref FeatureSet FeatureSet)
        {
            CaptureFeedback = CaptureFeedback.None;
        }
    }

    public class Enrollment
    {
        public enum Status
        {
            Unknown,
            Insufficient,
            Ready,
            Failed
        }

        private const int FeatureSetsPerTemplate = 4;
        private readonly List<FeatureSet> _featureSets = new List<FeatureSet>();

        public Status TemplateStatus
        {
            get { return _featureSets.Count == 0 ? Status.Unknown : FeaturesNeeded == 0 ? Status.Ready : Status.Insufficient; }
        }

        public uint FeaturesNeeded
        {
            get { return (uint)(FeatureSetsPerTemplate - _featureSets.Count); }
        }

        /// <summary>The feature sets joined, once the enrollment is ready; null before.</summary>
        public Template Template
        {
            get
            {
                if (TemplateStatus != Status.Ready)
                {
                    return null;
                }
                var memory = new MemoryStream();
                _featureSets.ForEach(featureSet => featureSet.Serialize(memory));
                return new Template(memory.ToArray());
            }
        }

        /// <summary>Adds a feature set; an empty one, or one past the fourth, can't join the template.</summary>
        public void AddFeatures(FeatureSet FeatureSet)
        {
            if (FeatureSet.Bytes.Length == 0 || FeaturesNeeded == 0)
            {
                throw new SDKException(ErrorCodes.FEATURES_NOT_COMPATIBLE, "The feature set can't be added to this enrollment.");
            }
            _featureSets.Add(FeatureSet);
        }

        public void Clear()
        {
            _featureSets.Clear();
        }
    }
}

namespace DPFP.Error
{
    public static class ErrorCodes
    {
        public const int FEATURES_NOT_COMPATIBLE = 1;
    }

    public class SDKException : Exception
    {
        public SDKException(int errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}
