using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xunit;
using Job = DIGA録画予約アプリ.DigaClass.Job;

namespace DIGA録画予約アプリ.Tests
{
    /// <summary>DigaClass（バッチ処理と同じくフォームなし）を DIGA の代替サーバーに対して動かす</summary>
    public class DigaClassTests : IDisposable
    {
        readonly Stub stub = new Stub();
        readonly DigaClass diga;

        public DigaClassTests()
        {
            diga = new DigaClass(null, stub.Setting());
            // If login fails here, every test in the class fails before its body runs.
            Assert.True(diga.Login(diga.Setting.CryptoPassword));
        }

        public void Dispose() { stub.Dispose(); }

        [Fact]
        public void LoginReadsTheStatusAndAWrongPasswordIsRefused()
        {
            Assert.Equal("On", diga.Status.PowerText);
            Assert.Equal("ＮＨＫ総合・東京１", diga.Status.Station.Name);
            Assert.Same(diga.GetMode("DR"), diga.Status.Mode);
            Assert.Equal("52:30", diga.Status.RemainText);

            // This setting carries a password the stub refuses, so login returns false and sets
            // the error text.
            var other = new DigaClass(null, stub.Setting("wrong"));
            Assert.False(other.Login(other.Setting.CryptoPassword));
            Assert.False(other.LoggedIn);
            Assert.Equal("パスワードが違います。", other.Status.Error);
        }

        [Fact]
        public void DeviceControlChangesTheDeviceAndTheStatus()
        {
            var station = diga.GetStation("日本テレビ４");
            // The job gets a clone, yet Status.Station afterwards is the original object, so the
            // read-back status is matched to the device's own station list.
            Stub.Run(diga, new Job("Station", station.Clone()), new Job("Mode", diga.GetMode("HG")), new Job("Drive"));
            // 44 is the number of 日本テレビ４ in the stub's Tokyo list.
            Assert.Equal(44, stub.Server.Current.Number);
            Assert.Same(station, diga.Status.Station);
            Assert.Equal("HG", stub.Server.Mode);
            Assert.Equal("Disc", diga.Status.DriveText);

            Stub.Run(diga, new Job("Rec", 4097, true), new Job("Off", 4100, 30));
            Assert.Single(stub.Server.Recordings);
            Assert.Equal("Play & Rec[1]", diga.Status.StatusText); // 代替機は再生中の番組がある
            Assert.NotNull(stub.Server.OffTime);

            // 録画中は電源を切れないので、強制停止で録画を止めて電源を切る
            Stub.Run(diga, new Job("Stop", 4098, false));
            Assert.False(stub.Server.Power);
            Assert.Empty(stub.Server.Recordings);
            Assert.Equal("Off", diga.Status.PowerText);

            // With no data, the Power job turns the device back on here.
            Stub.Run(diga, new Job("Power"));
            Assert.True(stub.Server.Power);
            Assert.Equal("On", diga.Status.PowerText);
        }

        [Fact]
        public void ARefusedCommandSetsTheStatusError()
        {
            // The Rec job is refused because the preceding job switched the power off.
            Stub.Run(diga, new Job("Power", 4101, false), new Job("Rec", 4097, true));
            Assert.Equal("電源が切です。", diga.Status.Error);
            // 次のジョブの開始でエラーは消える
            Stub.Run(diga, new Job("Status"));
            Assert.False(diga.Status.IsError);

            // 状態の表がないページは取得の失敗で、次に読めた時にエラーは消える
            Assert.False(diga.Status.GetStatus("<html><body>DIGA</body></html>"));
            Assert.True(diga.Status.IsError);
            Assert.True(diga.Status.GetStatus());
            Assert.False(diga.Status.IsError);
        }

        [Fact]
        public void GetRecordFetchesEveryPageAndCanBeSuspended()
        {
            // Suspend comes after the push, so part of the fetch runs. The wait ends when the
            // worker is idle and GetInAction(string.Empty) drops below 12, and by then 20 of the
            // 25 titles have been read.
            diga.PushJob(new Job("GetRecord", 0x3101, 1));
            diga.Suspend("GetRecord");
            Stub.Wait(() => !diga.Worker.IsBusy && diga.GetInAction(string.Empty) < 12);
            Assert.Equal(20, diga.RecordList.Count);
            // GetInAction gives a level for the named job. These tests take 8 to 11 as a suspended
            // fetch still queued, and below 8 as none queued.
            Assert.InRange(diga.GetInAction("GetRecord"), 8, 11);

            diga.Resume("GetRecord");
            Stub.Wait(() => !diga.Worker.IsBusy && diga.GetInAction("GetRecord") < 8);
            Assert.Equal(25, diga.RecordList.Count);
            // Flags come from the stub's title list; after Update, a deleted row also ends at 4,
            // as checked below.
            Assert.Equal(4, diga.RecordList.Single(r => r.Title == "金曜ロードショー「空の城」").Flag);
            Assert.Equal(2, diga.RecordList.Single(r => r.Title == "クローズアップ現代").Flag);
            Assert.Equal("ＮＨＫ総合・東京１", diga.RecordList[0].Station);
            Assert.Equal("00:30", diga.RecordList[0].Length);
        }

        [Fact]
        public void UpdateRenamesAndDeletesThePlannedTitles()
        {
            Stub.Run(diga, new Job("GetRecord", 0x3101, 1));
            var rename = diga.RecordList[0];
            var delete = diga.RecordList[2];
            rename.NewTitle = "ニュース７（保存版）";
            rename.Flag = 1;
            delete.Flag = 3;
            // Only the rename (flag 1) is counted; the delete (flag 3) is not.
            Assert.Equal(1, diga.GetRecordCount(null, 1));

            Stub.Run(diga, new Job("Update", 0x3100, diga.RecordList));
            Assert.Contains(stub.Server.Titles, t => t.Name == "ニュース７（保存版）");
            Assert.DoesNotContain(stub.Server.Titles, t => t.Name == "きょうの料理");
            // After Update, the deleted row's flag turns to 4 and the renamed row's Title takes
            // its NewTitle.
            Assert.Equal(4, delete.Flag);
            Assert.Equal("ニュース７（保存版）", rename.Title);

            // 保護された番組は変更できない
            var locked = diga.RecordList.Single(r => r.Flag == 4 && r != delete);
            locked.NewTitle = "x";
            // The job code is 0x1100 plus the record's Index, e.g. Index 5 gives 0x1105. The
            // device refuses the change, and the error is copied to the record's Status.
            Stub.Run(diga, new Job("SetRecord", 0x1100 + locked.Index, locked));
            Assert.True(diga.Status.IsError);
            Assert.Equal(diga.Status.Error, locked.Status);
        }

        [Fact]
        public void ReservationsAreFetchedSwitchedAndDeleted()
        {
            // Stub.Run hands back the job's result, here the reservation list read from the
            // device.
            var list = (List<ReserveData>)Stub.Run(diga, new Job("GetReserve", 0x3001, 1));
            Assert.Equal(2, list.Count);
            // The weekly reservation is the one whose Weeks list holds exactly one entry.
            var weekly = list.Single(r => r.Weeks.Count == 1);
            Assert.Equal("ＴＢＳテレビ６", weekly.Station.Name);

            weekly.IsActive = false;
            Stub.Run(diga, new Job("SetReserve", 0x1101, weekly));
            Assert.False(stub.Server.Reserves.Single(r => r.No == weekly.RsvNo).Active);

            Stub.Run(diga, new Job("DelReserve", 0x1100 + weekly.RsvNo, weekly));
            // Deleting removes the reservation both on the device and in ReserveList.
            Assert.Single(stub.Server.Reserves);
            Assert.Single(diga.ReserveList);
        }

        [Fact]
        public void ARecordingReservationGoesToTheDeviceAndAViewingOneStaysLocal()
        {
            DateTime start = DateTime.Today.AddDays(3).AddHours(20);
            var rec = new ReserveData(diga) { Title = "新番組", Station = diga.GetStation("ＢＳ朝日"), Mode = diga.GetMode("HX"), Start = start, End = start.AddHours(1) };
            Stub.Run(diga, new Job("Reserve", 4097, rec));
            var added = stub.Server.Reserves.Single(r => r.Name == "新番組");
            // The device stores ＢＳ朝日 as station number 151 and keeps the mode and start time.
            Assert.Equal(151, added.Station.Number);
            Assert.Equal("HX", added.Mode);
            Assert.Equal(start, added.Start);

            var view = new ReserveData(diga) { Title = "試聴", Station = diga.GetStation("日本テレビ４"), Start = start, End = start.AddHours(1), IsView = true };
            // A viewing reservation is kept only in ViewList. The device still holds 3 (its 2 plus
            // 新番組), and the returned list shows both kinds.
            var result = (List<ReserveData>)Stub.Run(diga, new Job("Reserve", 4097, view));
            Assert.Equal(3, stub.Server.Reserves.Count);
            Assert.Single(diga.ViewList);
            Assert.Contains(result, r => r.IsView && r.Title == "試聴");

            // 一覧の試聴予約を録画予約に変えると機器に送られ、試聴予約ではなくなる
            var listed = diga.ViewList[0];
            listed.IsView = false;
            // Turning the listed view into a recording sends it to the device (now 4) and empties
            // ViewList. The result holds one 試聴, not two.
            result = (List<ReserveData>)Stub.Run(diga, new Job("Reserve", 4097, listed));
            Assert.Equal(4, stub.Server.Reserves.Count);
            Assert.Empty(diga.ViewList);
            Assert.Single(result, r => r.Title == "試聴");
        }

        [Fact]
        public void JobsRunByPriorityThenInPushOrder()
        {
            var order = new List<string>();
            // This handler runs after the ones DigaClass added. It logs Name plus Data, e.g.
            // "PowerTrue", or just the name when Data is null.
            diga.Worker.DoWork += (s, e) => order.Add(((Job)e.Argument).Name + ((Job)e.Argument).Data);
            // Pushed first, Status starts at once, so the priority order applies only to the jobs
            // pushed after it.
            diga.PushJob(new Job("Status"));           // 実行中になる
            diga.PushJob(new Job("GetReserve", 0x3001, 1));
            diga.PushJob(new Job("Power", 4101, true));
            diga.PushJob(new Job("Station", 4101, diga.GetStation("ＮＨＫＢＳ１")));
            // The cast picks the constructor that takes a name and a data object.
            diga.PushJob(new Job("Login", (object)null));
            diga.PushJob(new Job("GetReserve", 0x3001, 1)); // 待機中の同じジョブは登録しない
            // A waiting GetReserve makes GetInAction("Reserve") report 12, while no GetRecord is
            // queued.
            Assert.Equal(12, diga.GetInAction("Reserve"));
            Assert.True(diga.GetInAction("GetRecord") < 8);
            Stub.Run(diga);
            // Login, Power and Station run ahead of GetReserve although it was pushed first, and
            // the duplicate GetReserve never runs.
            Assert.Equal(new[] { "Status", "Login", "PowerTrue", "StationＮＨＫＢＳ１", "GetReserve1" }, order);
        }

        [Fact]
        public void ClearJobDropsTheWaitingJobs()
        {
            // 中断中の取得は実行中のジョブが終わっても待機したまま（画面の「中断」→「中止」）
            diga.Suspend("GetRecord");
            diga.PushJob(new Job("Status"));
            diga.PushJob(new Job("GetRecord", 0x3101, 1));
            // While suspended, the queued fetch sits at level 8.
            Assert.Equal(8, diga.GetInAction("GetRecord"));
            diga.ClearJob();
            Assert.True(diga.GetInAction("GetRecord") < 8);
            Stub.Run(diga);
            // The fetch was dropped before it ran, so no titles were read.
            Assert.Empty(diga.RecordList);

            // 中断も取り消されるので、次の取得はすぐ実行される
            Stub.Run(diga, new Job("GetRecord", 0x3101, 1));
            Assert.Equal(25, diga.RecordList.Count);
        }
    }
}
