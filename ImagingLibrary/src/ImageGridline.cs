/*
 * Holds one gridline as an id, a ratio and a vertical flag; the constructor only stores these
 * three serialized values.
 */
using System.Runtime.Serialization;

namespace ImagingLibrary
{
    [DataContract]
    public class ImageGridline
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public double Ratio { get; set; }

        [DataMember]
        public bool IsVertical { get; set; }

        public ImageGridline(int id, double ratio, bool isVertical)
        {
            this.Id = id;
            this.Ratio = ratio;
            this.IsVertical = isVertical;
        }
    }
}
