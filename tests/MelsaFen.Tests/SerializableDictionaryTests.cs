using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;

public class SerializableDictionaryTests
{
    private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(SerializableDictionary<string, int>));

    private static SerializableDictionary<string, int> Read(string xml)
    {
        return (SerializableDictionary<string, int>)Serializer.Deserialize(new StringReader(xml));
    }

    [Fact]
    public void Dictionary_round_trips_through_xml()
    {
        var written = new SerializableDictionary<string, int> { { "Nasion", 3 }, { "A Point", 4 } };
        var xml = new StringWriter();
        Serializer.Serialize(xml, written);

        var read = Read(xml.ToString());

        Assert.Equal(written, read);
    }

    [Fact]
    public void Empty_element_reads_as_an_empty_dictionary_and_a_repeated_key_is_refused()
    {
        Assert.Empty(Read("<dictionary />"));
        const string item = "<item><key><string>Menton</string></key><value><int>4</int></value></item>";
        Assert.Throws<InvalidOperationException>(() => Read("<dictionary>" + item + item + "</dictionary>"));
    }
}
