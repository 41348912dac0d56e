using System;
using System.Linq;
using Dorvolor.DataTypes.Helpers;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class PatientFolderDataTests
    {
        private const string Notepad =
            "<NewDataSet><Notepad><noDescr>Called about retainer</noDescr><noid>5</noid><hcid>2</hcid>" +
            "<hcDescr>Phone</hcDescr><opName>amy</opName><noOpDescrEntryDate>2020-03-02T10:00:00</noOpDescrEntryDate></Notepad></NewDataSet>";

        [Fact]
        public void TracksWhichPartsAreLoadedAndDecodesTheNotepad()
        {
            var folder = new PatientFolderData { Milestones = new Milestones(), NotepadXml = Compression.Compress(Notepad, CompressionType.GZip) };

            Assert.Equal(PatientFolderDataType.Milestones | PatientFolderDataType.Notepad, folder.GetLoadedFlags());
            var note = folder.NotepadDetails.Single();
            Assert.Equal(5, note.noId);
            Assert.Equal("Called about retainer", note.noDescr);

            folder.SetLoadingFlag(PatientFolderDataType.Alerts);
            folder.ClearData(PatientFolderDataType.Notepad);

            Assert.Equal(PatientFolderDataType.Milestones, folder.GetLoadedFlags());
            Assert.Null(folder.NotepadDetails);
            Assert.True(folder.IsDataLoadingOrLoaded(PatientFolderDataType.Alerts));
            Assert.False(folder.IsDataLoadingOrLoaded(PatientFolderDataType.Alerts | PatientFolderDataType.Milestones));
            Assert.Throws<NotImplementedException>(() => folder.ClearData(PatientFolderDataType.Alerts | PatientFolderDataType.Family));
        }

        [Fact]
        public void NewNotepadXmlIsDecodedAfresh()
        {
            var folder = new PatientFolderData { NotepadXml = Compression.Compress(Notepad, CompressionType.GZip) };
            Assert.Equal(5, folder.NotepadDetails.Single().noId);

            folder.NotepadXml = Compression.Compress(Notepad.Replace("<noid>5</noid>", "<noid>6</noid>"), CompressionType.GZip);

            Assert.Equal(6, folder.NotepadDetails.Single().noId);
        }
    }
}
