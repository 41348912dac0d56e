/*
 * Holds a caption's type and line number as a data contract, so both properties serialize through
 * DataContractSerializer.
 */
using System;
using System.Runtime.Serialization;

namespace ImagingLibrary
{
    [DataContract]
    public class CaptionItem
    {
        [DataMember]
        public CaptionType Type { get; set; }
        [DataMember]
        public int Line { get; set; }

        /// <summary>
        /// Line keeps its default of zero here.
        /// </summary>
        public CaptionItem(CaptionType type)
        {
            this.Type = type;
        }

        public CaptionItem(CaptionType type, int line)
        {
            this.Type = type;
            this.Line = line;
        }
    }
}
