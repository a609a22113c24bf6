using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DigaStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DIGA録画予約アプリ.Tests
{
    /// <summary>テストごとに DIGA・EPG の代替サーバーを空きポートで起動し、それを指す機器を作る</summary>
    public sealed class Stub : IDisposable
    {
        public readonly DigaServer Server;
        public readonly string Address;

        public Stub()
        {
            // Port 0 makes the OS pick a free port, and the probe is stopped so the server can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = DigaServer.Start(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "diga.xml"));
            Address = string.Format("http://127.0.0.1:{0}/", port);
            // EpgDomain is stored without the trailing slash.
            MainForm.EpgDomain = Address.TrimEnd('/');
        }

        /// <summary>東京と BS の放送局を受信する機器の設定（地域は EPG から取得）</summary>
        public SettingData Setting(string password = "diga")
        {
            // The worker is never started; it is only passed to the region functions, which report
            // progress through it.
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            // First throws if the EPG list has no region named 東京.
            var tokyo = RegionData.GetRegions(worker).First(r => r.Name == "東京");
            var bs = RegionData.GetRegionsBS(worker, new List<string> { "bs1" })[0];
            var setting = new SettingData { Name = "DIGA", Address = Address, Password = password, Trial = 2, First = 50, Second = 50, RegionCode = tokyo.Code, EpgUri = tokyo.EpgUrl };
            setting.ChannelList.AddRange(tokyo.ChannelList.Concat(bs.ChannelList));
            // SetChannel runs after both channel lists are added, so every station is linked.
            setting.SetChannel();
            return setting;
        }

        /// <summary>ジョブを登録し、すべて終わるまで待つ（最後の結果を返す）</summary>
        public static object Run(DigaClass diga, params DigaClass.Job[] jobs)
        {
            object result = null;
            // The handler keeps only the latest result that has no error and is not null; failed
            // jobs leave the earlier value in place.
            RunWorkerCompletedEventHandler handler = (s, e) => { if (e.Error == null && e.Result != null) result = e.Result; };
            diga.Worker.RunWorkerCompleted += handler;
            foreach (var job in jobs) diga.PushJob(job);
            Wait(() => !diga.Worker.IsBusy && diga.GetInAction(string.Empty) < 12);
            // The handler is detached so later runs on the same worker do not write into this
            // closed-over variable.
            diga.Worker.RunWorkerCompleted -= handler;
            return result;
        }

        /// <summary>条件が満たされるまでメッセージを処理しながら待つ</summary>
        public static void Wait(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(30);
            // DoEvents processes pending Windows Forms messages between checks, with a 20 ms pause
            // each round, for up to 30 seconds.
            do { Application.DoEvents(); Thread.Sleep(20); } while (!done() && DateTime.Now < end);
            // The condition is checked once more after the loop, so the test fails with "timed
            // out" if the deadline passed first.
            Assert.True(done(), "timed out");
        }

        public void Dispose() { Server.Dispose(); }
    }
}
