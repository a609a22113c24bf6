using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DIGA録画予約アプリ.Tests
{
    /// <summary>プログラムと同じく MainForm を開き、画面の操作で代替の DIGA を動かす（X ディスプレイが必要）</summary>
    public class MainFormTests : IDisposable
    {
        static readonly string settingFile = Path.Combine(Application.StartupPath, "Setting.xml");
        static readonly string reserveFile = Path.Combine(Application.StartupPath, "Reserve.xml");
        readonly Stub stub = new Stub();
        readonly MainForm form;

        public MainFormTests()
        {
            File.Delete(reserveFile);
            var root = new SettingRoot();
            root.List.Add(stub.Setting());
            SettingRoot.Serialize(settingFile, root);
            form = new MainForm();
            form.Show();
            Stub.Wait(() => !form.Diga.Worker.IsBusy && form.Diga.LoggedIn && !form.Diga.Status.IsUndefined);
        }

        public void Dispose()
        {
            if (!form.IsDisposed) form.Dispose();
            File.Delete(settingFile);
            File.Delete(reserveFile);
            stub.Dispose();
        }

        internal static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        internal static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        [Fact]
        public void TheWindowShowsTheDeviceFillsBothListsAndClosingSavesTheFiles()
        {
            var device = Get<ToolStripSplitButton>(form, "toolStripSplitButton3");
            Assert.Equal("DIGA", device.Text);
            Assert.Equal("電源：On", Get<ToolStripDropDownButton>(form, "toolStripDropDownButton1").Text);
            Assert.Equal("モード：DR", Get<ToolStripSplitButton>(form, "toolStripSplitButton2").Text);
            Assert.False(Get<ToolStripStatusLabel>(form, "toolStripStatusLabel4").Visible);

            var tabs = Get<TabControl>(form, "tabControl1");
            var data = Get<DataSet>(form, "dataSet1");
            tabs.SelectedIndex = 1;
            Stub.Wait(() => data.Tables["RecordTable"].Rows.Count == 25 && form.Diga.GetInAction("GetRecord") < 8);
            tabs.SelectedIndex = 2;
            Stub.Wait(() => data.Tables["ReserveTable"].Rows.Count == 2);
            Assert.Equal("日曜劇場「家族の肖像」", data.Tables["ReserveTable"].Rows[0]["Title"]);

            form.Close();
            Assert.Equal("DIGA", SettingRoot.Deserialize(settingFile).List.Single().Name);
            Assert.Equal(2, ReserveData.Deserialize(reserveFile).Count);
        }

        [Fact]
        public void AReservationMadeInReserveFormFromTheTrayMenuReachesTheDevice()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<ReserveForm>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                Find<TextBox>(dialog).First().Text = "トレイからの予約";
                Find<Button>(dialog).Single(b => b.Text == "録画予約").PerformClick();
            };
            timer.Start();
            Call(form, "予約ToolStripMenuItem_Click", form, EventArgs.Empty);
            Stub.Wait(() => !form.Diga.Worker.IsBusy && form.Diga.GetInAction(string.Empty) < 8);
            Assert.Contains(stub.Server.Reserves, r => r.Name == "トレイからの予約");
            Assert.Equal(3, form.Diga.ReserveList.Count);
        }

        static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (var child in Find<T>(c)) yield return child;
            }
        }
    }
}
