using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DIGA録画予約アプリ.Tests
{
    /// <summary>バッチ処理（コマンドライン）と番組表（EPG）サイトからの取得</summary>
    public class BatchAndEpgTests : IDisposable
    {
        readonly string settingFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        readonly Stub stub = new Stub();
        readonly StringWriter console = new StringWriter();
        /// <summary>
        /// Kept so Dispose can restore it; otherwise later tests would keep writing into this
        /// instance's StringWriter.
        /// </summary>
        readonly TextWriter stdout = Console.Out;

        public BatchAndEpgTests()
        {
            Console.SetOut(console);
            // Reflection replaces the private static path, so the batch reads the settings written
            // by each test.
            MainFormTests.SetStatic(typeof(BatchClass), "filePath", settingFile);
        }

        public void Dispose()
        {
            Console.SetOut(stdout);
            File.Delete(settingFile);
            stub.Dispose();
        }

        [Fact]
        public void BatchSavesTheRecordedListOfTheNamedDevice()
        {
            var root = new SettingRoot();
            root.List.Add(stub.Setting());
            SettingRoot.Serialize(settingFile, root);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".CSV");   // 拡張子の大文字・小文字は問わない

            // Options come as name and value pairs; /diga names the device in the settings file
            // written above.
            var batch = new BatchClass(new[] { "/diga", "DIGA", "/path", file, "/header", "True" });
            Assert.False(batch.Help || batch.Error);
            batch.Run();
            var list = RecordData.ReadFile(file, ",");
            File.Delete(file);
            Assert.Equal(25, list.Count);
            Assert.Equal("ニュース７", list[0].Title);
            Assert.Contains("ファイルの保存を完了しました。", console.ToString());

            // An unknown device name prints the message and writes nothing: the file deleted above
            // does not reappear.
            new BatchClass(new[] { "/diga", "OTHER", "/path", file }).Run();
            Assert.Contains("指定されたDIGAの情報が見つかりませんでした。", console.ToString());
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void TooFewArgumentsOrHelpPrintTheOptions()
        {
            Assert.True(new BatchClass(new[] { "/diga" }).Error);
            Assert.True(new BatchClass(new[] { "/?" }).Help);
            // The option list appears twice, once for the too-short arguments and once for /?.
            Assert.Equal(2, console.ToString().Split('\n').Count(l => l.Contains("/overwrite")));
        }

        [Fact]
        public void RegionsAndStationsComeFromTheEpgSite()
        {
            // The worker is never started here; it is only passed to the fetch methods.
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            var regions = RegionData.GetRegions(worker);
            Assert.Equal(new[] { "東京", "大阪" }, regions.Select(r => r.Name));
            var tokyo = regions[0].ChannelList.Single().StationList;
            Assert.Equal(new[] { 11, 22, 44, 66 }, tokyo.Select(s => s.Number));
            Assert.Equal("日本テレビ４", tokyo[2].Name);

            var bs = RegionData.GetRegionsBS(worker, new List<string> { "bs1" }).Single().ChannelList.Single();
            Assert.Equal("4", bs.Text);
            Assert.Equal(new[] { "101", "141", "151" }, bs.StationList.Select(s => s.Text));
        }

        [Fact]
        public void ASchedulePageGivesTheProgrammeWithTheDevicesStation()
        {
            var diga = new DigaClass(null, stub.Setting());
            var info = ReserveData.GetReserve(diga, MainForm.EpgDomain + "/schedule/1001.action");
            Assert.Equal("ドラマ１０「春の嵐」第３話", info.Title);
            // The stub's schedule is relative to the run date: 21:00 tomorrow, lasting 54 minutes.
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(21), info.Start);
            Assert.Equal(TimeSpan.FromMinutes(54), info.Span);
            // The assertion is Same, not Equal: the station is the device's own object found by
            // name, not a copy.
            Assert.Same(diga.GetStation("ＮＨＫ総合・東京１"), info.Station);
            Assert.Equal("ドラマ／国内ドラマ", info.Genre);
            Assert.Equal("1001", info.EpgCode);
        }
    }
}
