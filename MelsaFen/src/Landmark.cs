using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace MelsaFen
{
    /// <summary>
    /// A named point of a structure: the spline point at PointIndex, or with PointIndex -1 the
    /// phantom point at PhantomPointIndex. DrawMethod "Move" drags the outline with the point,
    /// leaving the LockPoints in place; "Rotate" turns the outline about the last lock point. Sound,
    /// Picture and Description are the prompts shown while the point is traced (files under the
    /// application's Sounds and Pictures folders).
    /// </summary>
    public class Landmark
    {
        public string Name { get; set; } = "";
        public string Abbr { get; set; } = "";
        public int PointIndex { get; set; }
        public int PhantomPointIndex { get; set; } = -1;
        public string DrawMethod { get; set; } = "Move";
        public List<int> LockPoints { get; set; } = new List<int>();
        public string Sound { get; set; } = "";
        public string Picture { get; set; } = "";
        public string Description { get; set; } = "";

        // xml serialization, written into the Landmarks element of a structure
        public string SerializeObject()
        {
            var memoryStream = new MemoryStream();
            var xs = new XmlSerializer(typeof(Landmark));
            var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            xmlTextWriter.WriteRaw("");
            xs.Serialize(xmlTextWriter, this);
            return App.UTF8ByteArrayToString(((MemoryStream)xmlTextWriter.BaseStream).ToArray());
        }

        // xml deserialization of a Landmark element
        public void DeserializeObject(string pXmlizedString)
        {
            var xs = new XmlSerializer(typeof(Landmark));
            var loaded = (Landmark)xs.Deserialize(new MemoryStream(App.StringToUTF8ByteArray(pXmlizedString)));
            Name = loaded.Name;
            Abbr = loaded.Abbr;
            PointIndex = loaded.PointIndex;
            PhantomPointIndex = loaded.PhantomPointIndex;
            DrawMethod = loaded.DrawMethod;
            LockPoints = loaded.LockPoints;
            Sound = loaded.Sound;
            Picture = loaded.Picture;
            Description = loaded.Description;
        }
    }
}
