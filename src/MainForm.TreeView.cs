/*
 * Event handlers behind MainForm's context menus, tray icon, timer, folder trees and
 * drag-and-drop, all feeding shared form state. Menu handlers take the grid from the menu's
 * SourceControl, confirm bulk actions, then queue jobs on the Diga object or edit rows directly.
 * The timer raises tray balloons for viewing reservations, and their queue in notifyIcon1.Tag is
 * consumed when a balloon is clicked. Two trees load directories lazily through a "*" placeholder
 * child: treeView1 lists record files and treeView2 lists disc files. A disc loads into discData
 * plus an editable copy in bindingData, and CheckBinding compares the two before edits are
 * dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;

using Utilities;

namespace DIGA録画予約アプリ
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Flips the bool in cell 0 of each row that is not read-only. With more than one row
        /// selected only those rows flip; otherwise every row in the grid flips, so one selected
        /// row out of 5 still flips all 5.
        /// </summary>
        private void 選択を反転ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem control = sender as ToolStripMenuItem;
                ContextMenuStrip menu = control.Owner as ContextMenuStrip;
                DataGridView dataGridView = menu.SourceControl as DataGridView;
                // count matches the rows the loop below will flip. It feeds the confirmation text,
                // where "#,0" formats 1234 as "1,234".
                int count = dataGridView.SelectedRows.Count > 1 ? dataGridView.SelectedRows.Count : dataGridView.Rows.Count;

                // Only dataGridView2 asks first, and only when more than one row is affected.
                // Answering anything but Yes leaves every flag as it was.
                if (count > 1 && dataGridView2.Equals(dataGridView))
                {
                    if (ExMessageBox.Show(this, string.Format("{0:#,0} 件のレコードのフラッグを変更しますか？", count),
                        this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                if (dataGridView.SelectedRows.Count > 1)
                {
                    foreach (DataGridViewRow row in dataGridView.SelectedRows)
                    {
                        if (!row.ReadOnly)
                        {
                            // Cell 0 must hold a bool; any other value throws on the cast and the
                            // catch reports it through ShowError.
                            row.Cells[0].Value = !((bool)row.Cells[0].Value);
                        }
                    }
                }
                else
                {
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        if (!row.ReadOnly)
                        {
                            row.Cells[0].Value = !((bool)row.Cells[0].Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Applies pending changes to the selected rows. In dataGridView1 this queues a SetRecord
        /// job per record whose Flag is 1. In dataGridView2 it opens a ReserveForm per reservation
        /// and queues a Reserve job when the dialog returns Yes or No.
        /// </summary>
        private void 変更ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem control = sender as ToolStripMenuItem;
                ContextMenuStrip menu = control.Owner as ContextMenuStrip;
                DataGridView dataGridView = menu.SourceControl as DataGridView;
                // For dataGridView1 the count shown comes from the menu's Tag, set before the menu
                // opened; for other grids it is the selected row count.
                int count = dataGridView1.Equals(dataGridView) ? Convert.ToInt32(menu.Tag) : dataGridView.SelectedRows.Count;

                // The prompt appears only when more than one row is selected, so a single row is
                // handled without asking.
                if (dataGridView.SelectedRows.Count > 1 && ExMessageBox.Show(this, string.Format("{0:#,0} 件のレコードの変更を行いますか？", count),
                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }

                foreach (DataGridViewRow row in dataGridView.SelectedRows)
                {
                    if (dataGridView1.Equals(dataGridView))
                    {
                        RecordData record = row.Cells[6].Value as RecordData;

                        if (record != null && record.Flag == 1)
                        {
                            // The job priority is 0x1100 plus the record's Index, so Index 5 gives
                            // 0x1105.
                            int priority = 0x1100 + record.Index;
                            Diga.PushJob(new DigaClass.Job("SetRecord", priority, record));

                            // Deselecting the row marks it as queued in the grid.
                            row.Selected = false;
                        }
                    }

                    if (dataGridView2.Equals(dataGridView))
                    {
                        ReserveData reserve = row.Cells[9].Value as ReserveData;

                        if (reserve != null)
                        {
                            // Each reservation gets its own modal dialog in turn, so selecting
                            // three rows shows three dialogs one after another.
                            using (ReserveForm dialog = new ReserveForm(this, reserve, false))
                            {
                                DialogResult status = dialog.ShowDialog(this);

                                if (status == DialogResult.Yes || status == DialogResult.No)
                                {
                                    Diga.PushJob(new DigaClass.Job("Reserve", 0x1001, reserve));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            finally
            {
                // SetVisible runs even after an early return or an error, so the form's visible
                // state is refreshed in every case.
                SetVisible();
            }
        }

        /// <summary>
        /// Reverts dataGridView1 records whose Flag is 1. It puts the stored Title back and empties
        /// Status and NewTitle in the RecordData, its DataRow and the visible cells, then sets Flag
        /// to 0. Rows in other grids are left alone.
        /// </summary>
        private void 変更予定を元に戻すToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem control = sender as ToolStripMenuItem;
                ContextMenuStrip menu = control.Owner as ContextMenuStrip;
                DataGridView dataGridView = menu.SourceControl as DataGridView;
                int count = Convert.ToInt32(menu.Tag);

                if (dataGridView.SelectedRows.Count > 1 && ExMessageBox.Show(this, string.Format("{0:#,0} 件のレコードを元に戻しますか？", count),
                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }

                foreach (DataGridViewRow row in dataGridView.SelectedRows)
                {
                    if (dataGridView1.Equals(dataGridView))
                    {
                        RecordData record = row.Cells[6].Value as RecordData;

                        if (record != null && record.Flag == 1)
                        {
                            // The chained assignment writes one value to both the DataRow and cell
                            // 4, so the bound data and the display stay equal.
                            record.Row["Title"] = row.Cells[4].Value = record.Title;
                            // Status, NewTitle, cell 5 and the DataRow's Status all receive the
                            // same empty value in one chain.
                            record.Row["Status"] = row.Cells[5].Value = record.Status = record.NewTitle = string.Empty;
                            record.Flag = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Unlike the other menu actions, this one always asks first, even for one row. For
        /// dataGridView1 the count shown is what Diga.GetRecordCount(null, 3) returns, not the
        /// number of selected rows.
        /// </summary>
        private void 削除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem control = sender as ToolStripMenuItem;
                ContextMenuStrip menu = control.Owner as ContextMenuStrip;
                DataGridView dataGridView = menu.SourceControl as DataGridView;
                int count = dataGridView1.Equals(dataGridView) ? Diga.GetRecordCount(null, 3) : dataGridView.SelectedRows.Count;

                if (ExMessageBox.Show(this, string.Format("{0:#,0} 件のレコードの削除を行いますか？", count),
                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }

                foreach (DataGridViewRow row in dataGridView.SelectedRows)
                {
                    if (dataGridView1.Equals(dataGridView))
                    {
                        RecordData record = row.Cells[6].Value as RecordData;

                        // Only records whose Flag is 3 get a DelRecord job; other selected records
                        // are skipped.
                        if (record != null && record.Flag == 3)
                        {
                            int priority = 0x1100 + record.Index;
                            Diga.PushJob(new DigaClass.Job("DelRecord", priority, record));
                        }
                    }

                    if (dataGridView2.Equals(dataGridView))
                    {
                        ReserveData reserve = row.Cells[9].Value as ReserveData;

                        if (reserve != null)
                        {
                            // A reservation that is not a viewing entry is deleted through a
                            // queued DelReserve job with priority 0x1100 plus RsvNo. A viewing
                            // entry is removed from ViewList at once, with no job.
                            if (!reserve.IsView)
                            {
                                int priority = 0x1100 + reserve.RsvNo;
                                Diga.PushJob(new DigaClass.Job("DelReserve", priority, reserve));
                            }
                            else
                            {
                                Diga.ViewList.Remove(reserve);
                            }
                        }
                    }
                }

                // dataGridView2 is rebuilt from Diga.GetReserves() so that removed viewing entries
                // disappear without waiting for the timer.
                if (dataGridView2.Equals(dataGridView))
                {
                    UpdateDataGridView(Diga.GetReserves());
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            finally
            {
                SetVisible();
            }
        }

        private void 取得済み予約情報をクリアToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Empties the reservation list kept by the Diga object; SetVisible in the finally
                // block then refreshes the form.
                Diga.ReserveList.Clear();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            finally
            {
                SetVisible();
            }
        }

        /// <summary>
        /// Brings the main window back from the tray or taskbar. Minimized owned windows are
        /// restored first so they reappear along with the main form.
        /// </summary>
        private void 表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Form form in OwnedForms)
                {
                    if (form.WindowState == FormWindowState.Minimized)
                    {
                        form.WindowState = FormWindowState.Normal;
                    }
                }

                Visible = true;
                // Visible and Show bring the form back from hidden; the WindowState check then
                // restores it if minimized, and Activate gives it focus.
                Show();

                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }

                Activate();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void 情報ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Program.ShowInfo(this);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void ヘルプToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Program.ShowHelp(this);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void 閉じるToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // exitFlag is set before Close so it is already true when Close raises the form's
                // closing events.
                exitFlag = true;
                Close();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// A single click on the tray icon does the same as the 表示 menu item.
        /// </summary>
        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            表示ToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// A double click on the tray icon does the same as the 閉じる menu item.
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            閉じるToolStripMenuItem_Click(sender, e);
        }

        private void notifyIcon1_BalloonTipShown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each balloon click takes the oldest queued reservation from notifyIcon1.Tag, which
        /// ShowBalloon fills. It queues two jobs at priority 0x1005 on that reservation's own Diga:
        /// Power with true, then Station with the reservation's station. Only one reservation is
        /// used per click.
        /// </summary>
        private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            try
            {
                Queue<ReserveData> queue = notifyIcon1.Tag as Queue<ReserveData>;

                if (queue != null && queue.Count > 0)
                {
                    ReserveData item = queue.Dequeue();

                    item.Diga.PushJob(new DigaClass.Job("Power", 0x1005, true));
                    item.Diga.PushJob(new DigaClass.Job("Station", 0x1005, item.Station));
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void notifyIcon1_BalloonTipClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On each tick every device in DigaList gets a balloon check, then dataGridView2 is
        /// rebuilt from Diga.GetReserves().
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                foreach (DigaClass diga in DigaList)
                {
                    ShowBalloon(diga);
                }

                UpdateDataGridView(Diga.GetReserves());
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Walks the device's viewing reservations. One balloon is shown per active reservation
        /// from three minutes before Start until End. Reservations whose End has passed are either
        /// moved forward by NextDays or removed.
        /// </summary>
        public void ShowBalloon(DigaClass diga)
        {
            Queue<ReserveData> remove = new Queue<ReserveData>();

            foreach (ReserveData rsv in diga.ViewList)
            {
                // IsRecording keeps a reservation from firing twice. For Start 21:00 and End
                // 21:30, the first tick after 20:57 shows the balloon and later ticks skip it.
                if (rsv.IsActive && !rsv.IsRecording && DateTime.Now > rsv.Start.AddMinutes(-3) && DateTime.Now < rsv.End)
                {
                    rsv.IsRecording = true;

                    // The pending queue lives in notifyIcon1.Tag and is created on first use.
                    // BalloonTipClicked and ShowRemain read it from there.
                    Queue<ReserveData> queue = notifyIcon1.Tag == null ? new Queue<ReserveData>() : notifyIcon1.Tag as Queue<ReserveData>;
                    queue.Enqueue(rsv);
                    notifyIcon1.Tag = queue;

                    // Once Start has passed, the text and a Warning icon say the broadcast has
                    // already begun; before Start an Info icon is used.
                    bool show = DateTime.Now > rsv.Start;
                    string title = string.Format("DIGA録画予約アプリ[{0}]  - 試聴予約", diga.Name);
                    string text = string.Format("{0}「{1}」の放送が{2}ます。", show ? "既に" : "もうすぐ", rsv.Title, show ? "始まってい" : "始まり");
                    ToolTipIcon icon = show ? ToolTipIcon.Warning : ToolTipIcon.Info;

                    // The icon is made visible so the balloon can appear, then put back to
                    // SettingRoot.Resident. When not resident, the icon hides again right after
                    // the balloon is requested.
                    notifyIcon1.Visible = true;
                    notifyIcon1.ShowBalloonTip(1500, title, text, icon);
                    notifyIcon1.Visible = SettingRoot.Resident;
                }

                if (rsv.End < DateTime.Now)
                {
                    // A nonzero NextDays moves the same slot forward and clears IsRecording so it
                    // can fire again; for example, 7 moves it one week. A zero value drops the
                    // reservation.
                    int days = rsv.NextDays;

                    if (days != 0)
                    {
                        rsv.Start = rsv.Start.AddDays(days);
                        rsv.End = rsv.End.AddDays(days);
                        rsv.IsRecording = false;
                    }
                    else
                    {
                        remove.Enqueue(rsv);
                    }
                }
            }

            // Removal happens after the foreach so ViewList is not changed while it is being
            // enumerated.
            while (remove.Count > 0)
            {
                diga.ViewList.Remove(remove.Dequeue());
            }
        }

        /// <summary>
        /// Shows the remaining-recording-time warning only when no reservation balloon is waiting
        /// in notifyIcon1.Tag, and returns whether it was shown. The time is printed as total hours
        /// and minutes, so 26 h 5 min reads "26:05".
        /// </summary>
        public bool ShowRemain(DigaClass diga)
        {
            Queue<ReserveData> queue = notifyIcon1.Tag == null ? new Queue<ReserveData>() : notifyIcon1.Tag as Queue<ReserveData>;

            if (queue.Count == 0)
            {
                string title = string.Format("DIGA録画予約アプリ[{0}]  - 残量警告", diga.Name);
                string text = string.Format("録画可能時間が {0} モードで {1:D2}:{2:D2} です。", diga.Status.Mode, (int)diga.Status.Remain.TotalHours, diga.Status.Remain.Minutes);
                ToolTipIcon icon = ToolTipIcon.Warning;

                notifyIcon1.Visible = true;
                notifyIcon1.ShowBalloonTip(1500, title, text, icon);
                notifyIcon1.Visible = SettingRoot.Resident;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Draws the shared bitmap at the top-left corner of whichever picture box is painting; any
        /// drawing error is ignored.
        /// </summary>
        private void pictureBox_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.DrawImage(bitmap, 0, 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the shared bitmap to its next animation frame, then invalidates each listed
        /// picture box that is visible so its Paint handler draws the new frame. Hidden boxes are
        /// not repainted.
        /// </summary>
        private void Image_FrameChanged(object o, EventArgs e)
        {
            try
            {
                ImageAnimator.UpdateFrames(bitmap);
            }
            catch
            {
            }

            foreach (PictureBox picbox in new PictureBox[] { pictureBox1, pictureBox2, pictureBox4, pictureBox5, pictureBoxF })
            {
                if (picbox.Visible)
                {
                    picbox.Invalidate();
                }
            }
        }
        private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // treeView1 lists .csv, .txt and .xml files, because onlyXml is false.
                GetTreeNode(e.Node, false);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }

        /// <summary>
        /// Selecting a tree node clears the record grid. If the node's full path is an existing
        /// file, its records are shown and the tab is switched to index 1. If the node is one of
        /// the two comparison nodes, the grid shows the records in recordsA that are not in
        /// recordsB.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                string path = e.Node.FullPath;
                ClearRecord();

                if (File.Exists(path))
                {
                    if (treeNodeA != null && treeNodeB != null && (e.Node == treeNodeA || e.Node == treeNodeB))
                    {
                        UpdateRecord(recordsA, recordsB);
                    }
                    else
                    {
                        try
                        {
                            // A file that fails to parse leaves recordsC as an empty list instead
                            // of reporting an error.
                            recordsC = UpdateRecord(path);
                        }
                        catch
                        {
                            recordsC = new List<RecordData>();
                        }
                    }

                    if (tabControl3.SelectedIndex != 1)
                    {
                        tabControl3.SelectedIndex = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Rebuilds a tree with one root per logical drive, each holding a "*" placeholder so it
        /// shows an expand glyph and loads its folders on first expand. The tree then walks to the
        /// given path. The busy picture box is shown meanwhile, and DoEvents lets it paint before
        /// the blocking work.
        /// </summary>
        private void UpdateTreeView1(TreeView treeView, string path)
        {
            PictureBox picturebox = treeView1.Equals(treeView) ? pictureBox4 : pictureBox5;

            treeView.Nodes.Clear();
            toolTip3.SetToolTip(treeView, string.Empty);

            picturebox.Visible = true;
            Application.DoEvents();

            foreach (string drive in Directory.GetLogicalDrives())
            {
                TreeNode newnode = new TreeNode(drive, 0, 0);
                treeView.Nodes.Add(newnode);
                newnode.Nodes.Add("*", "...");
            }

            if (treeView.Nodes.Count > 0)
            {
                SelectNode(treeView, path, true);
            }

            picturebox.Visible = false;
            Application.DoEvents();
        }

        /// <summary>
        /// Picks the reader by lowercased extension, so "list.CSV" becomes ".csv". An extension
        /// ending in xml is deserialized, one ending in csv is read as comma-separated, and any
        /// other is read as tab-separated. Every record is added to dataGridView3, and the list is
        /// returned for the caller to keep.
        /// </summary>
        private List<RecordData> UpdateRecord(string file)
        {
            string extension = Path.GetExtension(file).ToLower();
            List<RecordData> records = extension.EndsWith("xml") ? RecordData.Deserialize(file) : RecordData.ReadFile(file, extension.EndsWith("csv") ? "," : "\t");
            ClearRecord();

            foreach (RecordData record in records)
            {
                object[] objects = record.GetObjects();
                dataGridView3.Rows.Add(objects);
            }

            return records;
        }

        /// <summary>
        /// Shows only the records of the first list that the second list does not contain. Contains
        /// uses RecordData's own equality and scans the second list once for each record.
        /// </summary>
        private void UpdateRecord(List<RecordData> records1, List<RecordData> records2)
        {
            ClearRecord();

            foreach (RecordData record in records1)
            {
                if (!records2.Contains(record))
                {
                    object[] objects = record.GetObjects();
                    dataGridView3.Rows.Add(objects);
                }
            }
        }
        private void treeView2_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // treeView2 shows only .xml files, because onlyXml is true.
                GetTreeNode(e.Node, true);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// treeView2.Tag guards against re-entry: any selection change that arrives while the
        /// discard prompt is open is cancelled. The check runs only when the tree has focus, so
        /// programmatic selections pass through. Declining the prompt cancels the change; accepting
        /// resets the editor with ClearBinding.
        /// </summary>
        private void treeView2_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (treeView2.Tag != null && (bool)treeView2.Tag)
                {
                    e.Cancel = true;
                }
                else if (treeView2.Focused)
                {
                    treeView2.Tag = true;
                    if (!CheckBinding(true))
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        ClearBinding();
                    }
                    treeView2.Tag = false;
                }
            }
            catch (Exception ex)
            {
                // Tag is cleared here too, so an error cannot leave the tree refusing every later
                // selection.
                treeView2.Tag = false;
                ShowError(ex);
            }
        }

        private void treeView2_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                string path = e.Node.FullPath;
                ClearRecord();

                // Nodes under "[DiscList]" carry their DiscData in Tag, placed there by
                // UpdateTreeView2 or SelectNode. A node with no DiscData shows an empty list.
                if (path.StartsWith("[DiscList]"))
                {
                    DiscData disc = e.Node.Tag as DiscData;

                    if (disc != null)
                    {
                        recordsD = UpdateDisc(disc);
                    }
                    else
                    {
                        recordsD = new List<RecordData>();
                    }
                }
                else if (File.Exists(path))
                {
                    try
                    {
                        // Any other node whose path is an existing file is read as a disc file; a
                        // read failure gives an empty list.
                        recordsD = UpdateDisc(path);
                    }
                    catch
                    {
                        recordsD = new List<RecordData>();
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Rebuilds the tree from DiscData.GetDiscList(path). A "[DiscList]" root is added, then
        /// for each disc, in sorted order, SelectNode creates any missing nodes along
        /// disc.ClassPath without selecting them. The disc is attached to the last node. The tree
        /// ends collapsed, with only the first root expanded.
        /// </summary>
        private void UpdateTreeView2(TreeView treeView, string path)
        {
            try
            {
                PictureBox picturebox = treeView1.Equals(treeView) ? pictureBox4 : pictureBox5;

                treeView.Nodes.Clear();
                toolTip3.SetToolTip(treeView, string.Empty);

                picturebox.Visible = true;
                Application.DoEvents();

                List<DiscData> list = DiscData.GetDiscList(path);
                list.Sort();
                TreeNode discList = new TreeNode("[DiscList]", 0, 0);
                treeView.Nodes.Add(discList);

                foreach (DiscData disc in list)
                {
                    TreeNode node = SelectNode(treeView, disc.ClassPath, false);

                    if (node != null)
                    {
                        node.Tag = disc;
                    }
                }

                treeView.CollapseAll();

                if (treeView.Nodes.Count > 0)
                {
                    treeView.Nodes[0].Expand();
                }

                picturebox.Visible = false;
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private List<RecordData> UpdateDisc(string file)
        {
            DiscData disc = DiscData.Deserialize(file);
            return UpdateDisc(disc);
        }

        /// <summary>
        /// Keeps the loaded disc in discData and puts a copy into bindingData for editing.
        /// CheckBinding later compares the two to detect edits. imageChanged is reset after
        /// LoadImage, so loading the disc's own image does not count as an edit.
        /// </summary>
        private List<RecordData> UpdateDisc(DiscData disc)
        {
            discData = disc;
            bindingData.Clone(discData);

            bindingData.SetBinding();
            UpdateRecord(bindingData.Records);

            LoadImage(bindingData);
            imageChanged = false;

            return bindingData.Records;
        }

        /// <summary>
        /// Fills dataGridView3 from the list, then updates the buttons through SetButtonState.
        /// </summary>
        private void UpdateRecord(List<RecordData> records)
        {
            ClearRecord();

            foreach (RecordData record in records)
            {
                object[] objects = record.GetObjects();
                dataGridView3.Rows.Add(objects);
            }

            SetButtonState();
        }

        /// <summary>
        /// Returns false only when forced is false, a comparison node is set, and the user declines
        /// to drop the comparison. Every other case returns true.
        /// </summary>
        private bool CheckRecord(bool forced)
        {
            bool exist = treeNodeA != null || treeNodeB != null;

            if (!forced & exist && ExMessageBox.Show(this, "比較ファイルの設定を破棄しても宜しいですか？",
                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }

            return true;
        }

        private bool CheckBinding(bool checkNew)
        {
            // changed means a disc is loaded and the edited copy no longer equals it.
            bool changed = discData != null && discData.CompareTo(bindingData) != 0;
            // clear means the edited copy still equals a fresh default disc built from
            // SettingRoot.Disc.Embedded.
            bool clear = new DiscData(SettingRoot.Disc.Embedded).CompareTo(bindingData) == 0;
            // When asked to, a new disc counts as unsaved work only if no disc was loaded and its
            // copy differs from the default.
            if (checkNew) checkNew = discData == null && !clear;

            // Any of the three conditions brings up the discard prompt. The method returns true
            // when nothing would be lost or the user agrees.
            if (checkNew | changed | imageChanged)
            {
                if (ExMessageBox.Show(this, "ディスク情報の変更を破棄しても宜しいですか？",
                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return false;
                }
            }

            return true;
        }

        private void ClearRecord()
        {
            DataGridViewColumn column = dataGridView3.SortedColumn;

            if (column != null)
            {
                // The sort arrow is removed before the rows are cleared, so the header shows no
                // sort order for the new rows.
                column.HeaderCell.SortGlyphDirection = SortOrder.None;
            }

            dataGridView3.Rows.Clear();
        }

        /// <summary>
        /// Sets discData to null so no disc is loaded, and resets the edited copy to a fresh
        /// default disc. The grid, image, imageChanged flag and buttons are updated to match.
        /// </summary>
        private void ClearBinding()
        {
            discData = null;
            bindingData.Clone(new DiscData(SettingRoot.Disc.Embedded));

            bindingData.SetBinding();
            UpdateRecord(bindingData.Records);

            LoadImage(bindingData);
            imageChanged = false;

            SetButtonState();
        }

        /// <summary>
        /// Walks or builds the node chain for a path and returns the final node; an empty path
        /// returns null. "C:\Data\a.xml" is pushed as "a.xml", "Data", "C:\" and popped root first.
        /// Each level matches a child by the last part of its FullPath, or the whole FullPath for a
        /// root.
        /// </summary>
        private TreeNode SelectNode(TreeView treeView, string path, bool select)
        {
            bool check = path.StartsWith("[DiscList]");

            Stack<string> stack = new Stack<string>();
            while (!string.IsNullOrEmpty(path))
            {
                string str = Path.GetFileName(path);
                // A root such as "C:\" has an empty file name, so the whole string is used.
                // GetDirectoryName of a root returns null, which ends the loop.
                if (string.IsNullOrEmpty(str)) str = path;
                stack.Push(str);
                path = Path.GetDirectoryName(path);
            }

            TreeNodeCollection nodes = treeView.Nodes;
            TreeNode last = null;

            while (stack.Count > 0)
            {
                string text = stack.Pop();
                bool flag = false;

                foreach (TreeNode node in nodes)
                {
                    string str = Path.GetFileName(node.FullPath);
                    if (string.IsNullOrEmpty(str)) str = node.FullPath;

                    if (string.Equals(str, text))
                    {
                        // Expanding a matched node raises BeforeExpand, which loads its real
                        // children so the next part of the path can be matched.
                        node.Expand();
                        nodes = node.Nodes;

                        if (stack.Count == 0)
                        {
                            last = node;
                            if (select) treeView.SelectedNode = node;
                        }

                        flag = true;
                        break;
                    }
                }

                if (!flag)
                {
                    // A missing part becomes a new node. An intermediate part containing "@" gets
                    // image 1; every other new node gets images 2 and 3.
                    TreeNode newnode = stack.Count > 0 && text.Contains("@") ? new TreeNode(text, 1, 1) : new TreeNode(text, 2, 3);
                    nodes.Add(newnode);
                    nodes = newnode.Nodes;

                    if (stack.Count == 0)
                    {
                        last = newnode;

                        if (select)
                        {
                            if (check)
                            {
                                // A new, selected leaf under "[DiscList]" gets the current
                                // discData, so AfterSelect finds the disc in its Tag.
                                newnode.Tag = discData;
                            }

                            treeView.SelectedNode = newnode;
                        }
                    }
                }
            }

            return last;
        }

        /// <summary>
        /// Visits the children first, then removes this node if its text starts with "@" and it has
        /// no children left.
        /// </summary>
        private void DeleteNode(TreeNode node)
        {
            foreach (TreeNode child in node.Nodes)
            {
                if (child != null && child.Nodes != null)
                {
                    DeleteNode(child);
                }
            }

            if (node != null && node.Text.StartsWith("@"))
            {
                if (node.Nodes == null || node.Nodes.Count == 0)
                {
                    node.Remove();
                }
            }
        }

        /// <summary>
        /// Loads a node's children on demand. A node whose first child is not the "*" placeholder
        /// is returned unchanged; a node with no children or only the placeholder is reloaded.
        /// Folders are added before files.
        /// </summary>
        private TreeNode GetTreeNode(TreeNode node, bool onlyXml)
        {
            if (node.Nodes.Count > 0 && !string.Equals(node.Nodes[0].Name, "*"))
            {
                return node;
            }

            // A drive root's text "C:\" joined by the "\" separator gives "C:\\Data", so a doubled
            // separator is collapsed to one.
            string path = node.FullPath.Replace(new string(Path.DirectorySeparatorChar, 2), Path.DirectorySeparatorChar.ToString());
            DirectoryInfo info = new DirectoryInfo(path);
            // The children are cleared before the listing. If GetDirectories throws, the node is
            // left with no children and the next expand tries again.
            node.Nodes.Clear();
            node.Nodes.AddRange(GetDirectoryNode(info));
            node.Nodes.AddRange(GetFileNode(info, "*", onlyXml));
            return node;
        }

        /// <summary>
        /// Returns one node per subfolder that is neither System nor Hidden, each with the "*"
        /// placeholder child. A folder whose attributes cannot be read is skipped.
        /// </summary>
        private TreeNode[] GetDirectoryNode(DirectoryInfo info)
        {
            DirectoryInfo[] dirs = info.GetDirectories("*", SearchOption.TopDirectoryOnly);
            List<TreeNode> list = new List<TreeNode>();

            foreach (DirectoryInfo dirinfo in dirs)
            {
                try
                {
                    FileAttributes attr = dirinfo.Attributes;

                    if ((attr & FileAttributes.System) != FileAttributes.System && (attr & FileAttributes.Hidden) != FileAttributes.Hidden)
                    {
                        TreeNode node = new TreeNode(dirinfo.Name, 1, 1);
                        node.Nodes.Add("*", "...");
                        list.Add(node);
                    }
                }
                catch
                {
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Lists .csv and .txt files unless xml is true, then .xml files. The nodes come out
        /// grouped by extension in that order, and System or Hidden files are skipped.
        /// </summary>
        private TreeNode[] GetFileNode(DirectoryInfo info, string search, bool xml)
        {
            SearchOption option = SearchOption.TopDirectoryOnly;
            List<FileInfo> files = new List<FileInfo>();

            if (!xml) files.AddRange(info.GetFiles(search + ".csv", option));
            if (!xml) files.AddRange(info.GetFiles(search + ".txt", option));
            files.AddRange(info.GetFiles(search + ".xml", option));

            List<TreeNode> list = new List<TreeNode>();

            foreach (FileInfo fileinfo in files)
            {
                try
                {
                    FileAttributes attr = fileinfo.Attributes;

                    if ((attr & FileAttributes.System) != FileAttributes.System && (attr & FileAttributes.Hidden) != FileAttributes.Hidden)
                    {
                        TreeNode node = new TreeNode(fileinfo.Name, 2, 3);
                        list.Add(node);
                    }
                }
                catch
                {
                }
            }

            return list.ToArray();
        }

        private TreeNode GetClassNode(TreeView treeView, string path)
        {
            return null;
        }

        /// <summary>
        /// Expands or collapses every descendant of the node, but not the node itself. An error on
        /// one child skips that child and its subtree.
        /// </summary>
        private void ChangeNodeState(TreeNode node, bool expand)
        {
            foreach (TreeNode child in node.Nodes)
            {
                try
                {
                    if (expand)
                    {
                        child.Expand();
                    }
                    else
                    {
                        child.Collapse();
                    }

                    ChangeNodeState(child, expand);
                }
                catch
                {
                }
            }
        }
        private void textBox_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Text boxes and their labels accept a drop of dropped files or plain text.
                e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void textBox_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Labels 41, 42 and 43 stand for textBox3, textBox4 and textBox5, so a drop on a
                // label fills its text box; any other sender is used as a TextBox directly.
                TextBox textbox = label41.Equals(sender) ? textBox3 : label42.Equals(sender) ? textBox4 : label43.Equals(sender) ? textBox5 : (sender as TextBox);

                string[] paths = e.Data.GetData(DataFormats.FileDrop, false) as string[];
                // The first dropped file path wins; otherwise the dropped text is used.
                string str = paths != null && paths.Length > 0 ? paths[0] : e.Data.GetData(DataFormats.Text) as string;

                if (!string.IsNullOrEmpty(str))
                {
                    string tmp = textbox.Text;
                    textbox.Text = str;

                    // For a drag that started on one of these labels, the two text boxes swap
                    // values. Dragging label41 onto textBox4 gives textBox4 the text of textBox3,
                    // and textBox3 the old text of textBox4.
                    if (dragControl != null)
                    {
                        dragControl.Text = tmp;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// A left press on a label remembers the point and the label's text box. label_MouseMove
        /// uses them to start a drag.
        /// </summary>
        private void label_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                TextBox textbox = label41.Equals(sender) ? textBox3 : label42.Equals(sender) ? textBox4 : label43.Equals(sender) ? textBox5 : (sender as TextBox);

                if (e.Button == MouseButtons.Left && textbox != null)
                {
                    dragPoint = e.Location;
                    dragControl = textbox;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void label_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                int margin = 3;
                // The box is 6 by 6 pixels around the pointer. A press at (10,10) starts the drag
                // once the pointer reaches (14,10), because x 11 to 17 no longer contains 10.
                Rectangle dragrect = new Rectangle(e.X - margin, e.Y - margin, margin * 2, margin * 2);

                // Point.Empty means no press is pending, so a press exactly at (0,0) starts no
                // drag.
                if (dragPoint != Point.Empty && !dragrect.Contains(dragPoint))
                {
                    DoDragDrop(dragControl.Text, DragDropEffects.Copy);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Releasing the button or leaving the label ends the pending drag.
        /// </summary>
        private void label_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                dragPoint = Point.Empty;
                dragControl = null;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void label_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                dragPoint = Point.Empty;
                dragControl = null;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void pictureBox_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Picture boxes accept only dropped files.
                e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void pictureBox_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                string[] paths = e.Data.GetData(DataFormats.FileDrop, false) as string[];

                if (paths.Length > 0 && File.Exists(paths[0]))
                {
                    string path = paths[0];
                    // LoadImage may change path through ref, so the stored ImagePath is the value
                    // it leaves behind.
                    bindingData.Image = LoadImage(null, ref path);
                    bindingData.ImagePath = path;

                    // Marks the image as edited so CheckBinding asks before the change is
                    // discarded.
                    imageChanged = true;
                    SetButtonState();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
    }
}
