/*
 * Tests XmlSerializationManager's file and string round trips using the column layouts built by
 * Layout. The generic instance API and the static generic methods are used against the same files.
 * Each test instance gets its own random folder under the temp path, created in the constructor
 * and deleted with its contents in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace BelteTia.Tests
{
    public class XmlSerializationManagerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public XmlSerializationManagerTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static List<DataGridViewColumnInfo> Layout(int width)
        {
            return new List<DataGridViewColumnInfo>
            {
                new DataGridViewColumnInfo("Name", "Name", 1, width, true, DataGridViewContentAlignment.MiddleLeft, false) { Format = "N2" },
                new DataGridViewColumnInfo("Id", "Id", 0, 30, false, DataGridViewContentAlignment.MiddleRight, true)
            };
        }

        [Fact]
        public void AColumnLayoutRoundTripsThroughAFile()
        {
            string path = Path.Combine(_folder, "layout.xml");
            var manager = new XmlSerializationManager<List<DataGridViewColumnInfo>>();
            manager.Serialize(path, Layout(120));

            byte[] bytes = File.ReadAllBytes(path);
            // The file starts with three fixed bytes and is indented, with each list element on
            // its own line after four spaces.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, new[] { bytes[0], bytes[1], bytes[2] });
            Assert.Contains("\n    <DataGridViewColumnInfo>", File.ReadAllText(path));

            // A file written by the instance manager is read back by the static method.
            List<DataGridViewColumnInfo> loaded = XmlSerializationManager.Deserialize<List<DataGridViewColumnInfo>>(path);
            Assert.Equal(2, loaded.Count);
            Assert.Equal(120, loaded[0].Width);
            Assert.Equal("N2", loaded[0].Format);
            Assert.Equal(DataGridViewContentAlignment.MiddleRight, loaded[1].ContentAlignment);
            Assert.True(loaded[1].IsSystemColumn);
            Assert.False(loaded[1].Visible);
        }

        [Fact]
        public void AGivenEncodingIsUsedForTheFile()
        {
            string path = Path.Combine(_folder, "layout.xml");
            // The last argument is null here. The two leading bytes differ from the default case,
            // which shows the passed encoding wrote the file, and reading back needs the same
            // encoding.
            XmlSerializationManager.Serialize(path, Encoding.Unicode, Layout(120), null);

            byte[] bytes = File.ReadAllBytes(path);
            Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { bytes[0], bytes[1] });
            Assert.Equal(120, XmlSerializationManager.Deserialize<List<DataGridViewColumnInfo>>(path, Encoding.Unicode)[0].Width);
        }

        [Fact]
        public void ASaveGivenAnEqualOldItemSkipsTheWrite()
        {
            string path = Path.Combine(_folder, "layout.xml");
            XmlSerializationManager.Serialize(path, Layout(120));
            File.WriteAllText(path, "untouched");

            // The two lists are separate instances with equal contents, so the skip comes from
            // comparing contents. The file keeps the text written to it directly in the line
            // before.
            XmlSerializationManager.Serialize(path, Layout(120), Layout(120));
            Assert.Equal("untouched", File.ReadAllText(path));

            // With a width of 90, the new and old layouts differ, so the file is written again.
            XmlSerializationManager.Serialize(path, Layout(90), Layout(120));
            Assert.Equal(90, XmlSerializationManager.Deserialize<List<DataGridViewColumnInfo>>(path)[0].Width);
        }

        [Fact]
        public void ALoadOfAMissingFileWritesTheDefaultContentFirst()
        {
            string path = Path.Combine(_folder, "missing.xml");
            string defaultContent = XmlSerializationManager.Serialize(Layout(75));

            var manager = new XmlSerializationManager<List<DataGridViewColumnInfo>>();
            // For a missing file, the default content is written to the path first and then
            // parsed, so the call returns width 75 and leaves the file behind.
            Assert.Equal(75, manager.Deserialize(path, defaultContent)[0].Width);
            Assert.True(File.Exists(path));

            // Without default content, a missing file throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => manager.Deserialize(Path.Combine(_folder, "other.xml")));
        }

        [Fact]
        public void AStringRoundTripsAndNullInputThrows()
        {
            var manager = new XmlSerializationManager<List<DataGridViewColumnInfo>>();
            string xml = manager.Serialize(Layout(64));

            Assert.Contains("<Width>64</Width>", xml);
            Assert.Equal(64, manager.DeserializeString(xml)[0].Width);
            Assert.Equal("Id", XmlSerializationManager.DeserializeString<List<DataGridViewColumnInfo>>(xml)[1].Name);
            // DeserializeString rejects null with ArgumentNullException rather than returning a
            // default.
            Assert.Throws<ArgumentNullException>(() => manager.DeserializeString(null));
        }
    }
}
