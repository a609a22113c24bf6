/*
 * Tests how record lists are saved and read back as delimited text and as XML, how loaded changes
 * are matched onto device rows, how titles are validated, how the settings file is read and
 * written, and how special regions are loaded. Each test gets a fresh temporary folder from the
 * constructor, and Dispose deletes that folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace DIGA録画予約アプリ.Tests
{
    /// <summary>録画リストのファイル・設定ファイル・特殊局のリージョンの規則</summary>
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder is used because xUnit builds a new instance for each test, so tests
        /// never share or overwrite files.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ModelTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// The recursive delete also removes every file the test wrote into the folder.
        /// </summary>
        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// The first title holds a comma and the second holds double quotes, so both must survive
        /// the delimited round trip; only the second record carries a NewTitle.
        /// </summary>
        static List<RecordData> Records()
        {
            return new List<RecordData>
            {
                new RecordData { FileName = "0001", Date = new DateTime(2026, 11, 1, 21, 0, 0), Station = "日本テレビ４", Length = "00:54", Title = "映画「A, B」", Status = "保護" },
                new RecordData { FileName = "0002", Date = new DateTime(2026, 11, 2, 19, 30, 0), Station = "ＮＨＫＢＳ１", Length = "01:00", Title = "\"引用\"のある番組", NewTitle = "新しい番組名" },
            };
        }

        /// <summary>
        /// The comma case writes the header and status columns and the tab case writes neither, so
        /// both layouts are read back.
        /// </summary>
        [Theory]
        [InlineData(",", true, true)]
        [InlineData("\t", false, false)]
        public void WriteFileIsReadBackWithOrWithoutHeaderAndStatus(string delimiter, bool header, bool status)
        {
            string file = Path.Combine(dir, "list.txt");
            RecordData.WriteFile(file, Records(), delimiter, header, status);
            // The file has one line per record plus a header line when requested: three lines with
            // the header, two without.
            Assert.Equal(header ? 3 : 2, File.ReadAllLines(file).Length);

            var list = RecordData.ReadFile(file, delimiter);
            Assert.Equal(2, list.Count);
            Assert.Equal("映画「A, B」", list[0].Title);
            Assert.Equal(new DateTime(2026, 11, 2, 19, 30, 0), list[1].Date);
            Assert.Equal("新しい番組名", list[1].Title);   // 変更予定の名前で保存される
            // When the status column is not written, Status reads back as an empty string instead
            // of the saved value.
            Assert.Equal(status ? "保護" : string.Empty, list[0].Status);
            Assert.Equal("ＮＨＫＢＳ１", list[1].Station);
        }

        [Fact]
        public void XmlListRoundTripsAndMatchMarksTheLoadedChanges()
        {
            string file = Path.Combine(dir, "list.xml");
            var saved = Records();
            saved[0].Flag = 3;
            RecordData.Serialize(file, saved);
            var loaded = RecordData.Deserialize(file);
            // xUnit compares the saved and loaded lists element by element.
            Assert.Equal(saved, loaded);

            var table = new DataTable();
            // The column names are the ones GetDataRow fills. Delete is typed bool so the cast in
            // the later assertion works.
            foreach (var name in new[] { "Delete", "FileName", "Date", "Station", "Title", "Status", "Data", "Index" }) table.Columns.Add(name, name == "Delete" ? typeof(bool) : typeof(object));
            // Each record is reset to an empty NewTitle and a placeholder title, so any title that
            // appears after Match must come from the loaded list.
            var device = Records().Select(r => { r.NewTitle = string.Empty; r.Title = "元の番組名"; return r; }).ToList();
            foreach (var r in device) r.GetDataRow(table, -1);

            Assert.True(device[0].Match(loaded));
            // The loaded record with Flag set to 3 marks its device row for deletion.
            Assert.True((bool)device[0].Row["Delete"]);
            Assert.True(device[1].Match(loaded));
            Assert.Equal("新しい番組名", device[1].NewTitle);
            Assert.Equal("新しい番組名", device[1].Row["Title"]);
            // A record that differs in everything but Date matches no loaded record.
            Assert.False(new RecordData { Date = DateTime.Today }.Match(loaded));
        }

        [Fact]
        public void ValidatingRefusesTheBannedCharacters()
        {
            Assert.True(RecordData.Validating("ドラマ（第１話）"));
            // Full-width brackets pass, but appending any single character of BanString makes the
            // text invalid.
            foreach (char c in RecordData.BanString) Assert.False(RecordData.Validating("A" + c));
        }

        [Fact]
        public void SettingsDefaultToThePlaceholderAndRoundTripWithAnEncryptedPassword()
        {
            string file = Path.Combine(dir, "Setting.xml");
            // The file does not exist yet, so Deserialize returns a root holding only one
            // placeholder entry named StatusData.Empty.
            var root = SettingRoot.Deserialize(file);
            Assert.Equal(StatusData.Empty, root.List.Single().Name);

            var channel = new DigaClass.Channel(10, "地上D", "e");
            channel.StationList.Add(new DigaClass.Station(1, "日本テレビ４", channel, 44, 4, 0));
            root.List[0] = new SettingData { Name = "DMR-BWT500", Address = "http://localhost:8080/", Password = "secret" };
            root.List[0].ChannelList.Add(channel);
            root.Resident = true;
            SettingRoot.Serialize(file, root);
            // The password must not appear as plain text anywhere in the saved file.
            Assert.DoesNotContain("secret", File.ReadAllText(file));

            var loaded = SettingRoot.Deserialize(file);
            // SetChannel must run after loading so each station points back to its own channel
            // object, which the Same assertion checks.
            loaded.SetChannel();
            var setting = loaded.List.Single();
            Assert.Equal("secret", setting.Password);
            Assert.Equal(new Uri("http://localhost:8080/"), setting.Uri);
            Assert.True(loaded.Resident);
            var station = setting.ChannelList[0].StationList[0];
            Assert.Same(setting.ChannelList[0], station.Channel);
            Assert.Equal("44", station.Text);
        }

        [Fact]
        public void GetRegionsExKeepsTheSpecialRegionsOfRegionXml()
        {
            // With "CATV" requested, GetRegionsEx yields exactly one region, whose first channel
            // is EX2 with two stations.
            var regions = RegionData.GetRegionsEx(new List<string> { "CATV" });
            var catv = Assert.Single(regions);
            Assert.Equal("EX2", catv.ChannelList[0].Text);
            Assert.Equal(2, catv.ChannelList[0].StationList.Count);
        }
    }
}
