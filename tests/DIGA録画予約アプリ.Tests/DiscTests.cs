/*
 * Tests DiscData on files in a temp folder that is removed after each test. The tests cover saving
 * and reading back, comparing after edits, scanning a folder tree, sorting with ReportComparer and
 * writing a CSV list. The Disc helper, also used by MainFormTests, builds every disc.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace DIGA録画予約アプリ.Tests
{
    /// <summary>ディスク情報のファイル・一覧・並べ替え</summary>
    public class DiscTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        /// <summary>
        /// The sub folder lets GetDiscList show that it reads nested folders.
        /// </summary>
        public DiscTests() { Directory.CreateDirectory(Path.Combine(dir, "sub")); }

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Records fall on consecutive January days at 21:00, numbered from 1. Day plus count minus
        /// one must stay within January, e.g. day 1 with count 4 gives days 1 to 4.
        /// </summary>
        internal static DiscData Disc(string title, string class1, int count, int day)
        {
            var disc = new DiscData(true) { Title = title, Class1 = class1, Class2 = "国内", Start = new DateTime(2026, 1, day), Date = new DateTime(2026, 2, day) };
            for (int i = 0; i < count; i++)
                disc.Records.Add(new RecordData { Date = new DateTime(2026, 1, day + i, 21, 0, 0), Station = "日本テレビ４", Title = title + " 第" + (i + 1) + "話", Length = "00:54", No = i + 1 });
            disc.Count = count;
            return disc;
        }

        [Fact]
        public void ADiscSavedAndReadBackEqualsItselfAndCompareToSeesAnEdit()
        {
            string file = Path.Combine(dir, "disc.xml");
            var disc = Disc("春の嵐", "ドラマ", 3, 1);
            DiscData.Serialize(file, disc);
            var loaded = DiscData.Deserialize(file);
            Assert.Equal(0, loaded.CompareTo(disc));
            Assert.Equal(file, loaded.FilePath);
            // ClassPath is built under [DiscList] from Class1 and Class2, each with an @ prefix,
            // followed by the file name.
            Assert.Equal(string.Join(Path.DirectorySeparatorChar.ToString(), "[DiscList]", "@ドラマ", "@国内", "disc.xml"), loaded.ClassPath);
            // Start and end dates come from the first and last record: day 1 and day 3 for three
            // records.
            Assert.Equal(new DateTime(2026, 1, 1, 21, 0, 0), loaded.GetStartDate());
            Assert.Equal(new DateTime(2026, 1, 3, 21, 0, 0), loaded.GetEndDate());

            var edited = new DiscData(true);
            edited.Clone(loaded);
            Assert.Equal(0, edited.CompareTo(loaded));
            edited.Records[1].Title = "変更";
            // CompareTo looks into the records, and the edit on the clone does not reach loaded.
            Assert.NotEqual(0, edited.CompareTo(loaded));
            edited.Clone(loaded);
            edited.Remarks = "備考";
            Assert.NotEqual(0, edited.CompareTo(loaded));
        }

        [Fact]
        public void GetDiscListReadsEveryDiscOfTheFolderTreeAndSkipsOtherXml()
        {
            DiscData.Serialize(Path.Combine(dir, "a.xml"), Disc("A", "ドラマ", 1, 1));
            DiscData.Serialize(Path.Combine(dir, "sub", "b.xml"), Disc("B", "映画", 2, 2));
            // A bare record list is XML too, but it is not a disc and is skipped.
            RecordData.Serialize(Path.Combine(dir, "records.xml"), Disc("C", "x", 1, 1).Records);
            var list = DiscData.GetDiscList(dir);
            Assert.Equal(new[] { "A", "B" }, list.Select(d => d.Title).OrderBy(t => t));
            Assert.Equal(2, list.Single(d => d.Title == "B").Count);
        }

        [Fact]
        public void ReportComparerSortsByTheChosenKeyAndDirection()
        {
            // Worked orders: Class sorts アニメ, ドラマ, 映画 (C, A, B); Start and Date follow days 1, 2,
            // 3 (C, A, B); Count follows 1, 2, 3 (B, A, C).
            var list = new List<DiscData> { Disc("B", "映画", 1, 3), Disc("C", "アニメ", 3, 1), Disc("A", "ドラマ", 2, 2) };
            Func<string, bool, string> order = (name, asc) =>
            {
                list.Sort(new DiscData.ReportComparer { Name = name, Ascending = asc });
                return string.Concat(list.Select(d => d.Title));
            };
            Assert.Equal("ABC", order("Title", true));
            Assert.Equal("CBA", order("Title", false));
            Assert.Equal("CAB", order("Class", true));
            Assert.Equal("CAB", order("Start", true));
            Assert.Equal("BAC", order("Count", true));
            Assert.Equal("CAB", order("Date", true));
        }

        [Fact]
        public void WriteFileWritesOneLinePerDisc()
        {
            string file = Path.Combine(dir, "list.csv");
            // The first title contains the separator, so it is written in quotes. The true flag
            // adds the header line, giving 3 lines.
            DiscData.WriteFile(file, new List<DiscData> { Disc("題名, その１", "ドラマ", 2, 1), Disc("B", "映画", 1, 2) }, ",", true);
            var lines = File.ReadAllLines(file);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("Title,Start", lines[0]);
            Assert.StartsWith("\"題名, その１\",2026/01/01", lines[1]);
        }
    }
}
