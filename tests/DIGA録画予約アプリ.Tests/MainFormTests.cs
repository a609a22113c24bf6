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
        /// <summary>
        /// Unique per test instance, so tests never share settings or reservations.
        /// </summary>
        readonly string settingFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        readonly string reserveFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        readonly Stub stub = new Stub();
        readonly MainForm form;

        public MainFormTests()
        {
            // exe のフォルダの代わりに一時ファイルを使う
            SetStatic(typeof(MainForm), "settingFilePath", settingFile);
            SetStatic(typeof(MainForm), "reserveFilePath", reserveFile);
            var root = new SettingRoot();
            root.List.Add(stub.Setting());
            SettingRoot.Serialize(settingFile, root);
            form = new MainForm();
            form.Show();
            // The form logs in on its own once shown. Waiting for the worker to go idle with the
            // status read keeps tests from racing those first jobs.
            Stub.Wait(() => !form.Diga.Worker.IsBusy && form.Diga.LoggedIn && !form.Diga.Status.IsUndefined);
        }

        public void Dispose()
        {
            // One test closes the form from the tray menu, which disposes it, so dispose only if
            // it is still open.
            if (!form.IsDisposed) form.Dispose();
            File.Delete(settingFile);
            File.Delete(reserveFile);
            // Folders made by Temp are removed with their contents.
            foreach (string dir in temps) Directory.Delete(dir, true);
            stub.Dispose();
        }

        internal static void SetStatic(Type type, string name, object value)
        {
            // A wrong field name makes GetField return null, so SetValue throws
            // NullReferenceException.
            type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        internal static T Get<T>(object target, string name)
        {
            // Both public and non-public instance fields are searched. A wrong name throws
            // NullReferenceException, and a wrong T throws InvalidCastException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        internal static object Call(object target, string name, params object[] args)
        {
            // The method is matched on the runtime types of the arguments, so no argument may be
            // null. Passing the form as the sender still matches an object parameter.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        [Fact]
        public void TheWindowShowsTheDeviceFillsBothListsAndClosingSavesTheFiles()
        {
            var device = Get<ToolStripSplitButton>(form, "toolStripSplitButton3");
            Assert.Equal("DIGA", device.Text);
            // The status strip shows the power and the mode that the login read from the stub.
            Assert.Equal("電源：On", Get<ToolStripDropDownButton>(form, "toolStripDropDownButton1").Text);
            Assert.Equal("モード：DR", Get<ToolStripSplitButton>(form, "toolStripSplitButton2").Text);
            // This label stays hidden while a device is configured; it shows once none is left.
            Assert.False(Get<ToolStripStatusLabel>(form, "toolStripStatusLabel4").Visible);

            var tabs = Get<TabControl>(form, "tabControl1");
            var data = Get<DataSet>(form, "dataSet1");
            // Opening the records tab starts the fetch; the wait needs all 25 rows and no
            // GetRecord still queued.
            tabs.SelectedIndex = 1;
            Stub.Wait(() => data.Tables["RecordTable"].Rows.Count == 25 && form.Diga.GetInAction("GetRecord") < 8);
            tabs.SelectedIndex = 2;
            Stub.Wait(() => data.Tables["ReserveTable"].Rows.Count == 2);
            Assert.Equal("日曜劇場「家族の肖像」", data.Tables["ReserveTable"].Rows[0]["Title"]);

            // 常駐する時は閉じずに隠れ、トレイの「閉じる」で終了する
            form.SettingRoot.Resident = true;
            form.Close();
            Assert.False(form.Visible);
            // The form is hidden rather than closed, so the settings and reservations have not
            // both been written yet.
            Assert.False(File.Exists(settingFile) && File.Exists(reserveFile));
            // The tray's close disposes the form and writes both files, which are read back below.
            Call(form, "閉じるToolStripMenuItem_Click", form, EventArgs.Empty);
            Assert.True(form.IsDisposed);
            Assert.Equal("DIGA", SettingRoot.Deserialize(settingFile).List.Single().Name);
            Assert.Equal(2, ReserveData.Deserialize(reserveFile).Count);
        }

        [Fact]
        public void AReservationMadeInReserveFormFromTheTrayMenuReachesTheDevice()
        {
            // Set up before the menu call, which blocks until the dialog closes. The first TextBox
            // is the title.
            WhenShown<ReserveForm>(dialog =>
            {
                Find<TextBox>(dialog).First().Text = "トレイからの予約";
                Find<Button>(dialog).Single(b => b.Text == "録画予約").PerformClick();
            });
            Call(form, "予約ToolStripMenuItem_Click", form, EventArgs.Empty);
            // Waits until the worker is idle and nothing is left queued.
            Stub.Wait(() => !form.Diga.Worker.IsBusy && form.Diga.GetInAction(string.Empty) < 8);
            Assert.Contains(stub.Server.Reserves, r => r.Name == "トレイからの予約");
            // Three reservations: the stub's two plus the new one.
            Assert.Equal(3, form.Diga.ReserveList.Count);
        }

        [Fact]
        public void TheSearchBoxFindsTitlesAndStepsThroughTheHits()
        {
            Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Stub.Wait(() => form.Diga.GetInAction("GetRecord") < 8 && Get<DataGridView>(form, "dataGridView1").Rows.Count == 25);
            // Searching sets current to the first hit and pushes the other three onto next, four
            // hits in all.
            Get<TextBox>(form, "textBox1").Text = "家族の肖像";
            Call(form, "button6_Click", form, EventArgs.Empty);
            // Cells[4] of a record row holds the title.
            Assert.Equal("日曜劇場「家族の肖像」第１話", Get<DataGridViewRow>(form, "current").Cells[4].Value);
            Assert.Equal(3, Get<Stack<DataGridViewRow>>(form, "next").Count);
            // From 第１話, two presses of button8 and one of button7 end on 第２話, and both buttons are
            // enabled there.
            Call(form, "button8_Click", form, EventArgs.Empty);
            Call(form, "button8_Click", form, EventArgs.Empty);
            Call(form, "button7_Click", form, EventArgs.Empty);
            Assert.Equal("日曜劇場「家族の肖像」第２話", Get<DataGridViewRow>(form, "current").Cells[4].Value);
            Assert.True(Get<Button>(form, "button7").Enabled && Get<Button>(form, "button8").Enabled);
        }

        [Fact]
        public void AViewingReservationShowsABalloonAndItsClickTurnsTheDeviceOnAndTunesIt()
        {
            // The device is switched off first, so the balloon's click has to turn it on.
            Stub.Run(form.Diga, new DigaClass.Job("Power", 4101, false));
            var view = new ReserveData(form.Diga) { Title = "試聴", Station = form.Diga.GetStation("ＢＳ朝日"), Start = DateTime.Now.AddMinutes(1), End = DateTime.Now.AddMinutes(30), IsView = true };
            Stub.Run(form.Diga, new DigaClass.Job("Reserve", 4097, view));
            // A viewing reservation stays local, so the device never receives it.
            Assert.Empty(stub.Server.Reserves.Where(r => r.Name == "試聴"));

            // ShowBalloon queues the viewing reservation on the tray icon's Tag.
            form.ShowBalloon(form.Diga);
            Assert.Single(Get<NotifyIcon>(form, "notifyIcon1").Tag as Queue<ReserveData>);
            Call(form, "notifyIcon1_BalloonTipClicked", form, EventArgs.Empty);
            Stub.Wait(() => !form.Diga.Worker.IsBusy && form.Diga.GetInAction(string.Empty) < 8);
            Assert.True(stub.Server.Power);
            // 151 is ＢＳ朝日, the viewing reservation's station.
            Assert.Equal(151, stub.Server.Current.Number);
        }

        [Fact]
        public void InformationAndHelpShowTheirTexts()
        {
            var captions = new List<string>();
            // This WinForms Timer ticks on the UI thread, also during the modal loops of the
            // boxes. Each tick records and closes every other visible form, so each menu call
            // returns.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList())
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            Call(form, "情報ToolStripMenuItem_Click", form, EventArgs.Empty);
            Call(form, "ヘルプToolStripMenuItem_Click", form, EventArgs.Empty);
            timer.Stop();
            // The information box opens first, so its caption comes first.
            Assert.EndsWith("著作権および免責事項", captions[0]);
            Assert.EndsWith("ヘルプ", captions[1]);
        }

        [Fact]
        public void TheSettingsDialogAddsADeviceWithTheRegionOfTheEpgSiteAndSavesIt()
        {
            var timer = new Timer { Interval = 100 };
            int step = 0;
            object shown = null;
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<SettingForm>().FirstOrDefault();
                // Ticks before the dialog opens do nothing.
                if (dialog == null) return;
                var regions = Get<ComboBox>(dialog, "comboBoxRegion");
                // Step 0 adds and fills a new device, then starts the region fetch. Later ticks
                // wait until the region list is filled and enabled.
                if (step == 0)
                {
                    Find<Button>(dialog).Single(b => b.Text == "追加").PerformClick();
                    Get<TextBox>(dialog, "textBoxName").Text = "DIGA2";
                    Get<TextBox>(dialog, "textBoxAddress").Text = stub.Address;
                    Get<TextBox>(dialog, "textBoxPassword").Text = "diga";
                    Find<Button>(dialog).Single(b => b.Text == "地域を取得").PerformClick();
                    step = 1;
                }
                else if (regions.Items.Count > 0 && regions.Enabled)
                {
                    timer.Stop();
                    // Captured before choosing, to check that no region was preselected.
                    shown = regions.SelectedItem;
                    regions.SelectedItem = regions.Items.Cast<RegionData>().Single(r => r.Name == "東京");
                    Find<Button>(dialog).Single(b => b.Text == "OK").PerformClick();
                }
            };
            timer.Start();
            // Blocks in the settings dialog until the timer presses OK.
            Call(form, "toolStripDropDownButton5_Click", form, EventArgs.Empty);

            Assert.Null(shown);  // 地域を選ぶまでは、どの地域も選ばれていない
            var added = SettingRoot.Deserialize(settingFile).List.Single(d => d.Name == "DIGA2");
            Assert.Equal("diga", added.Password);
            Assert.Equal(23, added.RegionCode);
            // The chosen region brings two channel groups, 地上D and BS, which are saved with the
            // device.
            Assert.Equal(new[] { "地上D", "BS" }, added.ChannelList.Select(c => c.Name));
            // The device menu now lists two devices.
            Assert.Equal(2, Get<ToolStripSplitButton>(form, "toolStripSplitButton3").DropDownItems.Count);
        }

        [Fact]
        public void RemovingEveryDeviceLeavesThePlaceholderThatDoesNotLogIn()
        {
            WhenShown<SettingForm>(dialog =>
            {
                // Deleting the only device and pressing OK leaves no device in the settings.
                Find<Button>(dialog).Single(b => b.Text == "削除").PerformClick();
                Find<Button>(dialog).Single(b => b.Text == "OK").PerformClick();
            });
            Call(form, "toolStripDropDownButton5_Click", form, EventArgs.Empty);

            Assert.Equal(StatusData.Empty, form.Diga.Name);
            // The placeholder queues no jobs, and the no-device label shows.
            Assert.True(form.Diga.GetInAction(string.Empty) < 8);
            Assert.True(Get<ToolStripStatusLabel>(form, "toolStripStatusLabel4").Visible);
        }

        [Fact]
        public void TheRecordListBrowserShowsWhatTheCompareSourceHasThatTheTargetLacks()
        {
            string dir = Temp();
            var records = new List<RecordData>();
            for (int i = 1; i <= 3; i++) records.Add(new RecordData { FileName = "000" + i, Date = new DateTime(2026, 1, i, 21, 0, 0), Station = "日本テレビ４", Length = "00:54", Title = "番組" + i });
            // a.csv has three records and b.xml the first two, so only 番組3 is missing from b.xml.
            RecordData.WriteFile(Path.Combine(dir, "a.csv"), records, ",", true, false);
            RecordData.Serialize(Path.Combine(dir, "b.xml"), records.Take(2).ToList());

            var tree = Get<TreeView>(form, "treeView1");
            var grid = Get<DataGridView>(form, "dataGridView3");
            // The folder node of dir ends up selected, and its children are the files.
            Call(form, "UpdateTreeView1", tree, dir);
            var folder = tree.SelectedNode;
            tree.SelectedNode = folder.Nodes.Cast<TreeNode>().Single(n => n.Text == "a.csv");
            Assert.Equal(3, grid.Rows.Count);
            // With a.csv as source and b.xml as target, the grid shows only what the source has
            // and the target lacks.
            Call(form, "比較元に設定ToolStripMenuItem_Click", form, EventArgs.Empty);
            tree.SelectedNode = folder.Nodes.Cast<TreeNode>().Single(n => n.Text == "b.xml");
            Assert.Equal(2, grid.Rows.Count);
            Call(form, "比較先に設定ToolStripMenuItem_Click", form, EventArgs.Empty);
            var row = Assert.Single(grid.Rows.Cast<DataGridViewRow>());
            // Cells[2] of this grid holds the title.
            Assert.Equal("番組3", row.Cells[2].Value);
        }

        [Fact]
        public void ANewDiscFromSelectedRecordsHoldsCopiesNumberedInOrderAndANewRecordComesNext()
        {
            string dir = Temp();
            RecordData.Serialize(Path.Combine(dir, "a.xml"), DiscTests.Disc("春の嵐", "ドラマ", 4, 1).Records);
            var tree = Get<TreeView>(form, "treeView1");
            var grid = Get<DataGridView>(form, "dataGridView3");
            Call(form, "UpdateTreeView1", tree, dir);
            // Selecting a.xml loads its four records into dataGridView3.
            tree.SelectedNode = tree.SelectedNode.Nodes.Cast<TreeNode>().Single(n => n.Text == "a.xml");
            grid.ClearSelection();
            // Rows 1 and 3 are 第2話 and 第4話; the new disc keeps them in grid order.
            grid.Rows[3].Selected = grid.Rows[1].Selected = true;

            // 右クリックと同じく、メニューの SourceControl を一覧にする（Mono の内部メソッド）
            Call(Get<ContextMenuStrip>(form, "contextMenuStrip4"), "SetSourceControl", grid);
            Call(form, "ディスク情報を新規作成ToolStripMenuItem_Click", Get<ToolStripMenuItem>(form, "ディスク情報を新規作成ToolStripMenuItem"), EventArgs.Empty);
            // Set up for the RecordForm that the add call below opens modally.
            WhenShown<RecordForm>(dialog =>
            {
                Get<TextBox>(dialog, "textBoxTitle").Text = "追加した番組";
                Find<Button>(dialog).Single(b => b.Text == "OK").PerformClick();
            });
            Call(form, "レコードを新規追加ToolStripMenuItem_Click", Get<ToolStripMenuItem>(form, "レコードを新規追加ToolStripMenuItem"), EventArgs.Empty);

            // 行はディスク情報の複製（元の一覧のデータではない）で、並び順は 1 から
            var records = Get<DiscData>(form, "bindingData").Records;
            // The new record follows the two copies, and No runs 1, 2, 3 rather than the original
            // 2 and 4.
            Assert.Equal(new[] { "春の嵐 第2話", "春の嵐 第4話", "追加した番組" }, records.Select(r => r.Title));
            Assert.Equal(new[] { 1, 2, 3 }, records.Select(r => r.No));
            // Cells[4] holds the disc's own RecordData objects, and Cells[5] their No.
            for (int i = 0; i < 3; i++) Assert.Same(records[i], grid.Rows[i].Cells[4].Value);
            Assert.Equal(new object[] { 1, 2, 3 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value));
        }

        [Fact]
        public void TheClassTreeOpensADiscIntoTheEditor()
        {
            string dir = Temp();
            DiscData.Serialize(Path.Combine(dir, "a.xml"), DiscTests.Disc("春の嵐", "ドラマ", 3, 1));
            DiscData.Serialize(Path.Combine(dir, "b.xml"), DiscTests.Disc("空の城", "映画", 1, 2));
            var tree = Get<TreeView>(form, "treeView2");
            // Discs are grouped as [DiscList], then @Class1, then @Class2, then the file.
            Call(form, "UpdateTreeView2", tree, dir);

            var root = tree.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("[DiscList]", root.Text);
            Assert.Equal(new[] { "@ドラマ", "@映画" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // a.xml is under [DiscList], @ドラマ, @国内, since the helper sets Class2 to 国内.
            var leaf = root.Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("a.xml", leaf.Text);
            // Selecting a leaf loads that disc into the editor: its title and its three records.
            tree.SelectedNode = leaf;
            Assert.Equal("春の嵐", Get<TextBox>(form, "textBox2").Text);
            Assert.Equal(3, Get<DataGridView>(form, "dataGridView3").Rows.Count);
        }

        [Fact]
        public void TheReportTabLoadsSortsAndShowsTheDiscList()
        {
            string dir = Temp();
            DiscData.Serialize(Path.Combine(dir, "a.xml"), DiscTests.Disc("春の嵐", "ドラマ", 3, 1));
            DiscData.Serialize(Path.Combine(dir, "b.xml"), DiscTests.Disc("空の城", "映画", 1, 2));
            Get<FolderBrowserDialog>(form, "folderBrowserDialogF").SelectedPath = dir;
            // Loads the discs of the chosen folder; the label shows how many.
            Call(form, "buttonF2_Click", form, EventArgs.Empty);
            Assert.Equal("2 件", Get<LinkLabel>(form, "linkLabel2").Text);

            // buttonF3 は exe のフォルダの Report\*.rdlc を並べる（テストでは出力フォルダのものを使う）
            var reports = Get<ComboBox>(form, "comboBoxF");
            // NameValueItem pairs the shown name with the report file path.
            reports.Items.Add(new NameValueItem("ディスク一覧", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Report", "ディスク一覧.rdlc")));
            reports.SelectedIndex = 0;
            Get<RadioButton>(form, "radioButtonF5").Checked = true;   // 件数順
            var discs = Get<List<DiscData>>(form, "discList");
            // Sorting by count puts 空の城 (1 record) before 春の嵐 (3).
            Assert.Equal(new[] { "空の城", "春の嵐" }, discs.Select(d => d.Title));

            // The viewer's only TextBox holds the report as text, so order and fields can be
            // checked by string search.
            string text = Find<TextBox>(Get<Control>(form, "reportViewer1")).Single().Text;
            Assert.True(text.IndexOf("Title=空の城") < text.IndexOf("Title=春の嵐"));
            Assert.Contains("Title=春の嵐 第3話", text);
            Assert.Contains("VisibleTitle = True", text);
        }

        [Fact]
        public void RenamingInTheDiscFolderTreeRenamesTheChosenNodeAndOverwritesOnYes()
        {
            string dir = Temp();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            DiscData.Serialize(Path.Combine(dir, "a.xml"), DiscTests.Disc("春の嵐", "ドラマ", 3, 1));
            DiscData.Serialize(Path.Combine(dir, "b.xml"), DiscTests.Disc("空の城", "映画", 1, 2));
            var tree = Get<TreeView>(form, "treeView2");
            // Here treeView2 is filled with the folder layout, not the class grouping.
            Call(form, "UpdateTreeView1", tree, dir);   // フォルダ構造
            var folder = tree.SelectedNode;
            Func<string, TreeNode> node = name => folder.Nodes.Cast<TreeNode>().Single(n => n.Text == name);

            // 読み込んだディスクではなく、選んだフォルダの名前が変わる
            tree.SelectedNode = node("a.xml");
            tree.SelectedNode = node("sub");
            Rename(tree, "sub2");
            Assert.True(Directory.Exists(Path.Combine(dir, "sub2")));
            // a.xml, loaded but not selected, keeps its name.
            Assert.True(File.Exists(Path.Combine(dir, "a.xml")));

            // 既にあるファイルの名前にすると、確認に「はい」で上書きする
            tree.SelectedNode = node("b.xml");
            // a.xml exists, so the rename asks first. The timer in Rename answers Yes, and b.xml
            // replaces a.xml.
            Rename(tree, "a.xml");
            Assert.False(File.Exists(Path.Combine(dir, "b.xml")));
            Assert.Equal("空の城", DiscData.Deserialize(Path.Combine(dir, "a.xml")).Title);
            // The loaded disc follows the file to its new name.
            Assert.Equal("a.xml", Path.GetFileName(Get<DiscData>(form, "discData").FilePath));
        }

        // 名前の変更に新しい名前を入れ、確認のメッセージには Yes（エラーなら OK）で答える
        void Rename(TreeView tree, string name)
        {
            // Makes the tree the menu's source control, as a right click on it would.
            Call(Get<ContextMenuStrip>(form, "contextMenuStrip3"), "SetSourceControl", tree);
            // The name dialog and any message boxes are answered by timers set up before the
            // blocking menu call.
            WhenShown<InputForm>(dialog =>
            {
                Find<TextBox>(dialog).Single().Text = name;
                Find<Button>(dialog).Single(b => b.Text == "OK").PerformClick();
            });
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Message boxes are found by type name. Every tick presses Yes or OK on each one
                // until the call returns.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    Find<Button>(box).First(b => b.Text == "Yes" || b.Text == "OK").PerformClick();
            };
            timer.Start();
            Call(form, "名前の変更ToolStripMenuItem_Click", Get<ToolStripMenuItem>(form, "名前の変更ToolStripMenuItem"), EventArgs.Empty);
            timer.Stop();
        }

        readonly List<string> temps = new List<string>();

        /// <summary>
        /// Each folder is recorded so that Dispose deletes it with its contents.
        /// </summary>
        string Temp()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            temps.Add(dir);
            return dir;
        }

        // ダイアログが開いたら一度だけ操作する（ShowDialog の間も Timer は動く）
        static void WhenShown<T>(Action<T> act) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Nothing happens until a form of type T is open.
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog == null) return;
                // The timer stops before acting, so act runs once even if it opens further
                // dialogs.
                timer.Stop();
                act(dialog);
            };
            timer.Start();
        }

        /// <summary>
        /// Walks the control tree lazily and depth-first, each control before its children;
        /// callers' First and Single rely on this order.
        /// </summary>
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
