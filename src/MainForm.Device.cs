/*
 * Handles the main window's events for the connected recorder object Diga. These cover grid
 * sorting, tooltips, double clicks and context menus on the three DataGridViews, plus status-bar
 * buttons, tray menu items and the embedded web browser. Most user actions do not act directly;
 * they queue DigaClass.Job objects through Diga.PushJob, and a BackgroundWorker reports back
 * through Worker_ProgressChanged and Worker_RunWorkerCompleted. Completion refreshes the status
 * bar with SetStatus and merges result lists into the DataTables in dataSet1 that back the grids.
 * Shared form state includes per-grid sort directions, ctrlFlag with timer2 for the browser's
 * two-button click, and control Tag values used as flags or counters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.ComponentModel;

namespace DIGA録画予約アプリ
{
    public partial class MainForm : Form
    {
        // DataGridView ヘッダークリック時の動作
        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Acts only on a double click of the top-left corner cell, where both row and column
            // index are -1; other cells and headers are ignored. The grid is then sorted by its
            // last column, in the opposite direction to the one remembered for that grid.
            try
            {
                DataGridView dgv = sender as DataGridView;
                if (e.RowIndex == -1 && e.ColumnIndex == -1)
                {
                    // Picks the remembered direction for the sender; any grid that is neither
                    // dataGridView1 nor dataGridView2 uses sortOrder3.
                    ListSortDirection sortOrder = (dataGridView1.Equals(dgv)) ? sortOrder1 : (dataGridView2.Equals(dgv)) ? sortOrder2 : sortOrder3;

                    if (dgv.SortedColumn != null)
                    {
                        // Clears the glyph of the previously sorted column so only the new sort
                        // column shows an arrow.
                        dgv.SortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                    // Flips the direction: a stored Ascending sorts Descending this time, and
                    // anything else sorts Ascending.
                    sortOrder = (ListSortDirection.Ascending == sortOrder) ? ListSortDirection.Descending : ListSortDirection.Ascending;
                    int clkColumnIndex = dgv.Columns.Count - 1;
                    DataGridViewColumn column = dgv.Columns[clkColumnIndex];
                    dgv.Sort(column, sortOrder);

                    // Writes the new direction back so the next corner double click on the same
                    // grid reverses it again.
                    if (dataGridView1.Equals(dgv)) sortOrder1 = sortOrder;
                    else if (dataGridView2.Equals(dgv)) sortOrder2 = sortOrder;
                    else if (dataGridView3.Equals(dgv)) sortOrder3 = sortOrder;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as from a null sender cast, is passed to ShowError instead
                // of leaving the event handler.
                ShowError(ex);
            }
        }

        // dataGridView_2 ダブルクリック時の動作
        private void dataGridView2_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Double clicks on the header row (RowIndex -1) do nothing.
                if (e.RowIndex < 0) return;

                // Column 9 of the reservation grid holds the ReserveData object itself; rows
                // without one are skipped.
                DataGridViewCell cell = (sender as DataGridView).Rows[e.RowIndex].Cells[9]; // Reserve
                ReserveData info = cell.Value as ReserveData;
                if (info == null) return;

                // The form is opened with false as its third argument, unlike the browser and tray
                // paths, which pass true. Yes and No both queue a "Reserve" job for the same info
                // object; any other result queues nothing.
                using (ReserveForm form = new ReserveForm(this, info, false))
                {
                    DialogResult result = form.ShowDialog(this);
                    if (result == DialogResult.Yes || result == DialogResult.No)
                        Diga.PushJob(new DigaClass.Job("Reserve", 0x1001, info));
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // DataGridView ToolTip テキスト設定
        private void dataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0) return;

                // DataGridView
                DataGridView dgv = sender as DataGridView;
                DataGridViewRow row = dgv.Rows[e.RowIndex];

                // Record
                if (dataGridView1.Equals(dgv))
                {
                    // In the recordings grid, column 6 carries the RecordData, and the tooltips
                    // are built from it rather than from the cell text.
                    RecordData recData = row.Cells[6].Value as RecordData; // RecordData
                    if (recData == null) return;

                    if (e.ColumnIndex == 2)
                    {
                        DateTime dt = recData.Date;
                        // "dddd" formats the full weekday name in the current culture, so hovering
                        // the date column shows the day of the week.
                        e.ToolTipText = dt.ToString("dddd");
                    }

                    if (e.ColumnIndex == 3)
                    {
                        // The station is looked up by the stored key through Diga.GetStation each
                        // time the tooltip is requested.
                        DigaClass.Station station = Diga.GetStation(recData.Station);
                        e.ToolTipText = station.Name;
                    }

                    if (e.ColumnIndex == 4)
                    {
                        // When a new title is set, both titles are shown on two lines, the
                        // original marked 【元】 and the new one 【新】; otherwise only the title is
                        // shown.
                        string text = (string.IsNullOrEmpty(recData.NewTitle)) ? recData.Title
                                    : string.Format("【元】 {0}\r\n【新】 {1}", recData.Title, recData.NewTitle);
                        e.ToolTipText = text;
                    }

                }
                // Reserve
                if (dataGridView2.Equals(dgv))
                {
                    // The reservation grid keeps its ReserveData in column 9; the station tooltip
                    // joins Channel and Text of the station stored on it.
                    ReserveData info = row.Cells[9].Value as ReserveData;
                    if (info == null) return;

                    if (e.ColumnIndex == 2)
                    {
                        DateTime dt = info.Start;
                        e.ToolTipText = dt.ToString("dddd");
                    }

                    if (e.ColumnIndex == 3)
                    {
                        DigaClass.Station station = info.Station;
                        e.ToolTipText = string.Format("{0} {1}", station.Channel, station.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // BackgroundWorker ProgressChanged
        public void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // A value inside the bar's Minimum..Maximum range sets a determinate bar. A value
                // outside it, e.g. -1 with a 0..100 range, switches to Marquee and leaves Value
                // unchanged.
                if (e.ProgressPercentage >= toolStripProgressBar1.Minimum && e.ProgressPercentage <= toolStripProgressBar1.Maximum)
                {
                    toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
                    toolStripProgressBar1.Value = e.ProgressPercentage;
                }
                else toolStripProgressBar1.Style = ProgressBarStyle.Marquee;

                // UserState is matched by exact runtime type, so a subclass of RecordData or
                // ReserveData falls through to the ToString branch.
                Type type = (e.UserState == null) ? null : e.UserState.GetType();
                if (typeof(RecordData).Equals(type)) // RecordData
                {
                    RecordData info = e.UserState as RecordData;
                    // Copies the status into the bound DataRow, then redraws only the grid row
                    // showing this record; a Flag of 4 also locks that row against editing.
                    info.Row["Status"] = info.Status;
                    DataGridViewRow row = info.GetDataGridViewRow(dataGridView1);
                    if (row != null)
                    {
                        if (info.Flag == 4)
                            row.ReadOnly = true;
                        dataGridView1.InvalidateRow(row.Index);
                    }
                }
                else if (typeof(ReserveData).Equals(type)) // ReserveData
                {
                }
                else if (type != null) toolStripStatusLabel1.Text = e.UserState.ToString();
            }
            catch (Exception ex)
            {
                // On failure the bar is shown full and the exception message replaces the status
                // text, but only while the bar has not been disposed.
                if (toolStripProgressBar1 != null && !toolStripProgressBar1.IsDisposed)
                {
                    toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
                    toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
                    toolStripStatusLabel1.Text = ex.Message;
                }
            }
        }

        // BackgroundWorker RunWorkerCompleted
        public void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // SetStatus runs first and clears toolStripStatusLabel1, so the error message
                // written by the catch block is not wiped afterwards.
                SetStatus();

                // Rethrowing the worker's exception sends it down the same catch path that shows
                // the message in the status bar.
                if (e.Error != null) throw e.Error;

                if (Diga.Status.IsError)
                {
                    // A device-reported error containing "予約" also plays the Asterisk system sound
                    // before being raised as an exception.
                    if (Diga.Status.Error.Contains("予約"))
                        SystemSounds.Asterisk.Play();

                    throw new Exception(Diga.Status.Error);
                }

                // The result type decides which grid is refreshed: a List<RecordData> updates the
                // recordings table and a List<ReserveData> the reservations table. Any other
                // result is ignored.
                List<RecordData> records = e.Result as List<RecordData>;
                if (records != null)
                    UpdateDataGridView(records);

                List<ReserveData> reserves = e.Result as List<ReserveData>;
                if (reserves != null)
                    UpdateDataGridView(reserves);
            }
            catch (Exception ex)
            {
                if (toolStripProgressBar1 != null && !toolStripProgressBar1.IsDisposed)
                {
                    toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
                    toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
                    toolStripStatusLabel1.Text = ex.Message;
                }
            }
        }

        // データテーブル更新
        private void UpdateDataGridView(List<RecordData> records)
        {
            // DataTable 
            DataTable dataTable = dataSet1.Tables["RecordTable"];

            // Remembers the selected rows by the file name in column 1, because the grid rows can
            // change while the DataTable is updated.
            List<string> selects = new List<string>();
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                string name = row.Cells[1].Value.ToString(); // FileName
                selects.Add(name);
            }

            // Also remembers the file name of the top visible row. An index outside the row range,
            // such as -1 for an empty grid, gives an empty string.
            int disp = dataGridView1.FirstDisplayedScrollingRowIndex;
            string name2 = (disp < 0 || disp >= dataGridView1.Rows.Count) ? string.Empty
                         : dataGridView1.Rows[disp].Cells[1].Value.ToString(); // FileName

            // Each record gets a running index passed to GetDataRow. It starts at 20 when the grid
            // already has at least 20 rows and at 0 otherwise; with 25 rows and three records the
            // indexes are 20, 21 and 22.
            int begin = (dataGridView1.Rows.Count >= 20) ? 20 : 0;
            foreach (RecordData info in records)
                info.GetDataRow(dataTable, begin++);

            // Selection is cleared and then restored from the saved names, so rows whose file name
            // is no longer present stay unselected.
            dataGridView1.ClearSelection();

            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                string name = row.Cells[1].Value.ToString(); // FileName
                row.Selected = selects.Contains(name);

                // Scrolls back to the remembered row; if several rows share that name, the last
                // one found wins.
                if (string.Equals(name, name2))
                    dataGridView1.FirstDisplayedScrollingRowIndex = row.Index;
            }

            dataGridView1.Refresh();
        }

        // テーブル更新
        private void UpdateDataGridView(List<ReserveData> reserves)
        {
            // The reservation table is cleared and refilled completely from the list, whereas the
            // recordings update above does not clear its table.
            DataTable dataTable = dataSet1.Tables["ReserveTable"];

            // テーブルクリア
            dataTable.Rows.Clear();
            // dataGridView2.Tag stays true while rows are rebuilt and selection is restored, and
            // becomes false only after that work is done.
            dataGridView2.Tag = true;

            // レコード追加
            foreach (ReserveData info in reserves)
                info.GetDataRow(dataTable);

            // Selection comes from each ReserveData's IsSelected, not from what was selected
            // before the rebuild.
            foreach (DataGridViewRow row in dataGridView2.Rows)
            {
                ReserveData info = row.Cells[9].Value as ReserveData;
                if (info == null) continue;

                row.Selected = info.IsSelected;
            }

            dataGridView2.Tag = false;
            dataGridView2.Refresh();
        }

        // 選択された行を更新
        private void UpdateRecord(int index)
        {
            // Negative indexes, such as the header row, are ignored; any other index must refer to
            // an existing row of dataGridView1.
            if (index < 0) return;

            DataGridView dataGridView = dataGridView1;
            DataGridViewRow row = dataGridView.Rows[index];
            RecordData info = row.Cells[6].Value as RecordData; // RecordData
            if (info == null) return;

            // Column 4 holds the editable title and column 0 a bool checkbox; a null in column 0
            // would make the cast below throw.
            string title = row.Cells[4].Value.ToString();
            // Flag is chosen in this order: 4 stays 4; a checked column 0 gives 3; an emptied
            // title cell while the record has a title gives 1; a non-empty NewTitle that differs
            // from Title gives 1; a previous 2 stays 2; otherwise 0. For example, Title "A",
            // NewTitle "B", box unchecked and title cell not empty give 1.
            info.Flag = (info.Flag == 4) ? 4 : ((bool)row.Cells[0].Value) ? 3    // 削除対象
                      : (string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(info.Title)) ? 1             // 変更対象
                      : (!string.Equals(info.Title, info.NewTitle) && !string.IsNullOrEmpty(info.NewTitle)) ? 1 // 変更対象
                      : (info.Flag == 2) ? 2    // 再生中
                      : 0;                      // 変化なし
            // The same status string goes to the grid cell, the DataRow and the RecordData. Flag 3
            // reads as scheduled for deletion, 1 as scheduled for change and 0 as empty, while 2
            // or 4 keep the existing status.
            row.Cells[5].Value = info.Row["Status"] = info.Status =
                (info.Flag == 3) ? "削除予定です。" :
                (info.Flag == 1) ? "変更予定です。" :
                (info.Flag == 0) ? string.Empty : info.Status;

            if (info.Flag == 4)
                row.ReadOnly = true;

            // A row marked for deletion gets a read-only title cell; unchecking the box makes the
            // title editable again on the next call.
            row.Cells[4].ReadOnly = info.Flag == 3;
            dataGridView.Invalidate();
        }

        // ステータスバー更新
        public void SetStatus()
        {
            // Every status-bar caption is rebuilt from Diga.Status, so this must run after the
            // status object changes.
            toolStripDropDownButton1.Text = string.Format("電源：{0}", Diga.Status.PowerText);
            toolStripDropDownButton2.Text = string.Format("ドライブ：{0}", Diga.Status.DriveText);
            toolStripSplitButton1.Text = string.Format("{0}", Diga.Status.Station);
            toolStripSplitButton2.Text = string.Format("モード：{0}", Diga.Status.Mode);
            toolStripDropDownButton3.Text = string.Format("残量：{0}", Diga.Status.RemainText);
            toolStripDropDownButton4.Text = string.Format("録画：{0}", Diga.Status.StatusText);

            // Rebuilds the remaining-capacity drop-down with one item per mode showing how long
            // that mode can record. A separator is inserted whenever a mode's Type differs from
            // the previous one.
            toolStripDropDownButton3.DropDownItems.Clear();
            // Starting from Mode.Empty avoids a separator before the first item; ReferenceEquals
            // compares against that exact instance.
            DigaClass.Mode type = DigaClass.Mode.Empty;
            foreach (DigaClass.Mode mode in Diga.ModeList)
            {
                if (!ReferenceEquals(type, DigaClass.Mode.Empty) && mode.Type != type.Type)
                    toolStripDropDownButton3.DropDownItems.Add(new ToolStripSeparator());

                // The span is computed from the remaining amount and the current mode, then
                // formatted by GetSpanText.
                TimeSpan span = mode.GetSpan(Diga.Status.Remain, Diga.Status.Mode);
                string text = string.Format("{0} = {1}", mode.Name, DigaClass.Mode.GetSpanText(span));
                toolStripDropDownButton3.DropDownItems.Add(text);
                type = mode;
            }

            // Resets the bar to its minimum only when GetInAction for an empty name is below 12;
            // at 12 or above the bar is left as it is.
            if (Diga.GetInAction(string.Empty) < 12)
            {
                toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
                toolStripProgressBar1.Value = toolStripProgressBar1.Minimum;
            }
            // Clears the status text, so callers that want a message must set it after this call,
            // as Diga_Click does.
            toolStripStatusLabel1.Text = string.Empty;
            toolTip1.ToolTipTitle = Diga.Name;
            toolTip1.SetToolTip(statusStrip1, Diga.Status.ToolTipText);

            // Button captions and busy indicators are refreshed last, through SetVisible.
            SetVisible();
        }

        // 表示更新
        public void SetVisible()
        {
            // Each GetInAction value is compared with 12 and 8. A value of 12 or more shows 中断
            // (interrupt), 8 to 11 shows 再開 (resume), and anything lower shows the idle caption;
            // for example, recordAction 9 sets button1 to 再開.
            int recordAction = Diga.GetInAction("GetRecord");
            int updateAction = Diga.GetInAction("Update");
            int reserveAction = Diga.GetInAction("Reserve");

            button1.Text = (recordAction >= 12) ? "中断" : ((recordAction >= 8) ? "再開" : "更新");
            button2.Text = (updateAction >= 12) ? "中断" : ((updateAction >= 8) ? "再開" : "変更");

            pictureBox1.Visible = (recordAction | updateAction) >= 12;
            // pictureBox2 is shown only while the reservation action value is 12 or more.
            pictureBox2.Visible = reserveAction >= 12;
        }

        // EX-WebBrowser ナビゲーション
        private void exWebBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                // While ctrlFlag is set every navigation is cancelled, so a two-button click on a
                // link opens the reservation dialog instead of following the link.
                e.Cancel = ctrlFlag;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // EX-WebBrowser ドキュメント読み込み完了
        private void exWebBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (exWebBrowser1.Document != null)
                {
                    // The handler is removed before it is added, so repeated DocumentCompleted
                    // events do not attach it more than once.
                    exWebBrowser1.Document.MouseDown -= Document_MouseDown;
                    exWebBrowser1.Document.MouseDown += Document_MouseDown;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // EX-WebBrowser リンククリック
        private void Document_MouseDown(object sender, HtmlElementEventArgs e)
        {
            // result is declared outside try so the finally block can refresh the buttons only
            // when a reservation job was queued.
            DialogResult result = DialogResult.None;
            try
            {
                // Ignores presses while a previous two-button click is still within its one-second
                // window, and when no page is loaded.
                if (ctrlFlag || exWebBrowser1.Document == null) return;

                timer2.Interval = 1000; // Ctrl キー連続入力受付時間
                // Only left and right pressed together set ctrlFlag and start timer2; timer2_Tick
                // clears both after 1000 ms, which also ends the navigation blocking.
                timer2.Enabled = ctrlFlag = (e.MouseButtonsPressed == (MouseButtons.Left | MouseButtons.Right)); // 左+右クリック

                if (ctrlFlag)
                {
                    string url = string.Empty;
                    string html = string.Empty;
                    string href = (exWebBrowser1.Url == null) ? string.Empty : exWebBrowser1.Url.ToString();

                    // On chart pages the reservation link is searched from the clicked element
                    // upward through up to five ancestors. On schedule pages the current URL and
                    // its HTML are used directly.
                    if (href.StartsWith(EpgDomain + "/chart/"))
                    {
                        HtmlElement ele = GetHtmlElement(exWebBrowser1.Document.ActiveElement, 5); // 親要素から a href 要素を取得
                        url = (ele == null) ? string.Empty : ele.GetAttribute("href");
                    }

                    if (href.StartsWith(EpgDomain + "/schedule/"))
                    {
                        url = href;
                        html = exWebBrowser1.DocumentText;
                    }

                    if (!string.IsNullOrEmpty(url))
                    {
                        // When page HTML was captured, the three-argument GetReserve is used;
                        // otherwise only the URL is passed.
                        ReserveData info = (string.IsNullOrEmpty(html)) ? ReserveData.GetReserve(Diga, url) : ReserveData.GetReserve(Diga, url, html);

                        // 録画form
                        using (ReserveForm form = new ReserveForm(this, info, true))
                        {
                            result = form.ShowDialog(this);
                            // As with the grid double click, Yes and No both queue the same
                            // Reserve job.
                            if (result == DialogResult.Yes || result == DialogResult.No)
                                Diga.PushJob(new DigaClass.Job("Reserve", 0x1001, info));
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
                if (result == DialogResult.Yes || result == DialogResult.No) SetVisible();
            }
        }

        // EX-WebBrowser a href 要素取得
        private HtmlElement GetHtmlElement(HtmlElement ele, int count)
        {
            // Searches for a schedule link near ele: first the element itself, then all its
            // descendants, then, while count is above zero, the parent with count reduced by one.
            // A null element or negative count returns null.
            if (count < 0 || ele == null) return null;

            // Tag names are compared in lower case. A match needs an href that starts with
            // EpgDomain plus "/schedule" and contains ".action".
            if (string.Equals(ele.TagName.ToLower(), "a"))
            {
                string href = ele.GetAttribute("href");
                if (href.StartsWith(EpgDomain + "/schedule") && href.Contains(".action"))
                    return ele;
            }

            foreach (HtmlElement node in ele.Children)
            {
                // Children are searched with count 0, so the recursion walks down through the
                // subtree but never back up to a parent.
                HtmlElement item = GetHtmlElement(node, 0);
                if (item != null) return item;
            }

            // Example: count 5 at the clicked element, 4 at its parent, and so on down to 0 at the
            // fifth ancestor, where the upward climb stops.
            return (count == 0) ? null : GetHtmlElement(ele.Parent, count - 1);
        }

        // タイマー
        private void timer2_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer is one-shot: it disables itself and clears ctrlFlag, reopening the
                // browser to navigation and to further two-button clicks.
                timer2.Enabled = false;
                ctrlFlag = false;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // 電源ボタン
        private void toolStripDropDownButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // The power, drive and recording buttons only queue jobs; their effect shows up
                // later through the worker callbacks and SetStatus.
                Diga.PushJob(new DigaClass.Job("Power"));
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // ドライブボタン
        private void toolStripDropDownButton2_Click(object sender, EventArgs e)
        {
            try
            {
                Diga.PushJob(new DigaClass.Job("Drive"));
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // 録画ボタン
        private void toolStripDropDownButton4_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicks are ignored while Tag is true, i.e. while the drop-down list is open.
                // Otherwise Login is queued before Status, and Login is given the form.
                if (toolStripDropDownButton4.Tag != null && (bool)toolStripDropDownButton4.Tag) return;
                Diga.PushJob(new DigaClass.Job("Login", this));
                Diga.PushJob(new DigaClass.Job("Status"));
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void toolStripSplitButton4_DropDownOpening(object sender, EventArgs e)
        {
            // Marks the drop-down as open so toolStripDropDownButton4_Click ignores clicks.
            toolStripDropDownButton4.Tag = true;
        }

        private void toolStripSplitButton4_DropDownClosed(object sender, EventArgs e)
        {
            // Cleared when the list closes, so clicks queue jobs again.
            toolStripDropDownButton4.Tag = false;
        }

        // 設定ボタン
        private void toolStripDropDownButton5_Click(object sender, EventArgs e)
        {
            try
            {
                // Settings are saved and the device reloaded only on OK, but the tray icon
                // visibility is reapplied whatever the dialog result.
                using (SettingForm form = new SettingForm(this))
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        SettingRoot.Serialize(settingFilePath, SettingRoot);
                        LoadDiga();
                    }

                notifyIcon1.Visible = SettingRoot.Resident;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // ステータスバー TextChanged 前景色を Black に戻す
        private void toolStripDropDownButton3_TextChanged(object sender, EventArgs e)
        {
            // Any text change resets the caption colour to black, so a colour set elsewhere lasts
            // only until SetStatus or another update rewrites the text.
            try
            {
                (sender as ToolStripDropDownButton).ForeColor = Color.Black;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void toolStripDropDownButton4_TextChanged(object sender, EventArgs e)
        {
            // Same reset for the recording-status button.
            try
            {
                (sender as ToolStripDropDownButton).ForeColor = Color.Black;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // notifyIcon ContextMenu 予約 クリック
        private void 予約ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // No starting reservation is passed in; the reservation is read back with
                // GetReserve after the dialog closes. The finally block refreshes the buttons
                // however the dialog ended.
                using (ReserveForm form = new ReserveForm(this, null, true))
                {
                    DialogResult result = form.ShowDialog(this);
                    ReserveData info = form.GetReserve();
                    if (result == DialogResult.Yes || result == DialogResult.No)
                        Diga.PushJob(new DigaClass.Job("Reserve", 0x1001, info));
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

        // notifyIcon ContextMenu 録画ボタン動作
        private void 録画ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Start and stop of recording are queued as jobs with the codes and arguments
                // shown; nothing here waits for their result.
                Diga.PushJob(new DigaClass.Job("Rec", 0x1001, true));
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void 停止ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Diga.PushJob(new DigaClass.Job("Rec", 0x1003, false));
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void 停止強制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Diga.PushJob(new DigaClass.Job("Stop", 0x1002, false));
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // タイマー On/Off
        private void タイマーOnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SetTimer(true);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void タイマーOffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SetTimer(false);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // タイマー設定
        private void SetTimer(bool flag)
        {
            // Interval is copied from the settings only when enabling; disabling leaves it
            // unchanged. The menu checks mirror the flag, so exactly one of the two is checked.
            if (flag) Diga.Timer.Interval = Diga.Setting.Interval;
            タイマーOnToolStripMenuItem.Checked = Diga.Timer.Enabled = flag;
            タイマーOffToolStripMenuItem.Checked = !flag;
        }

        // EPG読み込み・エリア番号セット
        private bool SetRegion(bool flag, SettingData data)
        {
            // Navigates to the EPG page when forced or when no page is loaded yet, waits through
            // Diga.Sleep(2500), then selects the region. It returns true after navigating, whether
            // or not the region select was found.
            if (flag || exWebBrowser1.Document == null)
            {
                exWebBrowser1.Navigate(data.EpgUri);
                Diga.Sleep(2500); // 読み込み待機
                SetRegion(data.RegionCode);
                return true;
            }
            return false;
        }

        // エリア番号セット
        private bool SetRegion(int code)
        {
            // Returns false when there is no document or no select named stationAreaId.
            HtmlDocument document = exWebBrowser1.Document;
            if (document == null) return false;

            foreach (HtmlElement element in document.GetElementsByTagName("select"))
            {
                if (string.Equals(element.Name, "stationAreaId"))
                {
                    foreach (HtmlElement option in element.GetElementsByTagName("option"))
                    {
                        // Options are compared as strings with code.ToString(); the match gets
                        // selected "true" and every other option an empty value. For example, code
                        // 13 selects the option whose value is "13".
                        bool flag = string.Equals(option.GetAttribute("value"), code.ToString());
                        option.SetAttribute("selected", flag ? "true" : string.Empty);
                    }
                    // Only the first select named stationAreaId is updated.
                    return true;
                }
            }

            return false;
        }

        // 接続機器選択
        private void Diga_Click(object sender, EventArgs e)
        {
            try
            {
                // The device comes from the menu item's Tag; items whose Tag is not a DigaClass
                // are ignored.
                DigaClass newDiga = (sender as ToolStripItem).Tag as DigaClass;
                if (newDiga == null) return;

                // The old device is deactivated before the switch, and the new one is loaded and
                // its status shown before it is marked active.
                if (Diga != null) Diga.IsActive = false;
                LoadDiga(Diga = newDiga);
                SetStatus();                                         //ツールバー表示更新
                toolStripSplitButton3.Text = newDiga.Name;          //ツールバー表示更新
                Diga.IsActive = true;
                notifyIcon1.Text = string.Format("DIGA録画予約アプリ [{0}]", newDiga.Name);
                // Set after SetStatus, which clears this label.
                toolStripStatusLabel1.Text = "接続機器を変更しました。";

                // Timer and EPG region are applied for the new device. When its Status setting is
                // on, Login is queued only if not logged in, and Status only if the current status
                // is invalid.
                SetTimer(Diga.Setting.Timer);
                SetRegion(SettingRoot.LoadEPG, Diga.Setting);

                if (Diga.Setting.Status)
                {
                    if (!Diga.LoggedIn) Diga.PushJob(new DigaClass.Job("Login", this));
                    if (Diga.Status.IsInvalid) Diga.PushJob(new DigaClass.Job("Status"));
                }

                // Refreshes the list for the current tab, drops the prev/next history and current,
                // then reapplies the text filter.
                tabControl1_SelectedIndexChanged(sender, e); //表示リスト更新(録画か録画予約か)
                prev.Clear();
                next.Clear();
                textBox1.Tag = current = null;
                textBox1_TextChanged(sender, e); //表示リスト更新(フィルター)
                // toolStripStatusLabel4 appears only when the device name is exactly " --- ".
                toolStripStatusLabel4.Visible = (Diga.Name == " --- ");
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // 放送局選択
        private void Station_Click(object sender, EventArgs e)
        {
            try
            {
                // Queues the Clone() result of the station stored in the Tag, not the Tag object
                // itself.
                DigaClass.Station station = ((sender as ToolStripItem).Tag as DigaClass.Station).Clone();
                Diga.PushJob(new DigaClass.Job("Station", station));
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // モード選択
        private void Mode_Click(object sender, EventArgs e)
        {
            try
            {
                // mode is null if the Tag holds another type, and it is queued as is.
                DigaClass.Mode mode = (sender as ToolStripItem).Tag as DigaClass.Mode;
                Diga.PushJob(new DigaClass.Job("Mode", mode));
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // 電源 Off
        private void Off_Click(object sender, EventArgs e)
        {
            try
            {
                // Tag must hold a boxed int; anything else makes the cast throw, and the error
                // goes to ShowError.
                int id = (int)(sender as ToolStripItem).Tag;
                Diga.PushJob(new DigaClass.Job("Off", 0x1004, id));
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // ContextMenuStrip 開く
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // コンテキストメニューのソース
                ContextMenuStrip strip = sender as ContextMenuStrip;
                // The menu is shared by the grids, and SourceControl tells which grid opened it.
                DataGridView dataGridView = strip.SourceControl as DataGridView;

                // The rows considered are the selected ones, or every row when none is selected.
                // flag1 ends true when all of them have column 0 checked and flag2 when none do;
                // driveCount counts checked rows and modifyCount counts recordings whose Flag is
                // 1.
                bool flag1 = true;
                bool flag2 = true;
                int driveCount = 0;
                int modifyCount = 0;
                if (dataGridView.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow row in dataGridView.SelectedRows)
                    {
                        bool b = (bool)row.Cells[0].Value; // Visible
                        flag1 &= b;
                        flag2 &= !b;
                        if (b) driveCount++;

                        // Recorded
                        if (dataGridView1.Equals(dataGridView))
                        {
                            RecordData info = row.Cells[6].Value as RecordData;
                            if (info != null && info.Flag == 1)
                                modifyCount++;
                        }
                    }
                }
                else
                {
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        bool b = (bool)row.Cells[0].Value; // Visible
                        flag1 &= b;
                        flag2 &= !b;
                        if (b) driveCount++;

                        // Recorded
                        if (dataGridView1.Equals(dataGridView))
                        {
                            RecordData info = row.Cells[6].Value as RecordData;
                            if (info != null && info.Flag == 1)
                                modifyCount++;
                        }
                    }
                }

                // The refresh and clear items appear only for the reservation grid, and clearing
                // is enabled only while Diga.ReserveList holds entries.
                最新の情報に更新ToolStripMenuItem1.Visible = 取得済み予約情報をクリアToolStripMenuItem.Visible = dataGridView2.Equals(dataGridView);
                toolStripSeparator3.Visible = (dataGridView2.Equals(dataGridView) && dataGridView.Rows.Count > 0);
                取得済み予約情報をクリアToolStripMenuItem.Enabled = (Diga.ReserveList.Count > 0);

                // Select visible
                bool visibles = (dataGridView.Rows.Count > 0);
                削除ToolStripMenuItem.Visible = toolStripSeparator4.Visible = visibles;
                変更ToolStripMenuItem.Visible =
                選択を反転ToolStripMenuItem.Visible =
                すべて選択ToolStripMenuItem.Visible = すべて選択解除ToolStripMenuItem.Visible = visibles;
                // Select all is disabled when every considered row is already checked, and clear
                // all when none is. With no rows both flags stay true, but the items are hidden
                // then.
                すべて選択ToolStripMenuItem.Enabled = !flag1;
                すべて選択解除ToolStripMenuItem.Enabled = !flag2;
                選択を反転ToolStripMenuItem.Enabled = true;

                // Select enabled
                int listCount = (dataGridView1.Equals(dataGridView)) ? driveCount : dataGridView.SelectedRows.Count;
                // For the recordings grid, delete depends on checked rows and change on Flag-1
                // rows; other grids use the selected row count for both. Example: three selected
                // recordings, two checked and one with Flag 1, enable both items.
                int changeCount = (dataGridView1.Equals(dataGridView)) ? modifyCount : dataGridView.SelectedRows.Count;
                変更ToolStripMenuItem.Enabled = (changeCount > 0);
                削除ToolStripMenuItem.Enabled = (listCount > 0);

                // 録画mode
                変更予定を元に戻すToolStripMenuItem.Visible = toolStripSeparator6.Visible = 
                dataGridView1.Equals(dataGridView) && dataGridView.Rows.Count > 0;
                変更予定を元に戻すToolStripMenuItem.Enabled = (changeCount > 0);
                // strip.Tag keeps the Flag-1 count for the recordings grid and the checked count
                // for the other grids.
                strip.Tag = (dataGridView1.Equals(dataGridView)) ? modifyCount : driveCount;
                if (dataColumn101.Equals(dataGridView) && dataGridView.Rows.Count == 0) e.Cancel = true;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // 最新の情報に更新
        private void 最新の情報に更新ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Reservation rows are cleared at once, before the GetReserve job is queued, so
                // the grid stays empty until results arrive.
                dataSet1.Tables["ReserveTable"].Rows.Clear();
                Diga.PushJob(new DigaClass.Job("GetReserve", 0x3001, 1)); // 変更前の予約情報を取得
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

        // すべて選択
        private void すべて選択ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView dataGridView = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl as DataGridView;
                // The rows changed are the selected ones when more than one is selected; with zero
                // or one selected, all rows are changed. Example: one selected row among ten gives
                // count 10.
                int count = (dataGridView.SelectedRows.Count > 1) ? dataGridView.SelectedRows.Count : dataGridView.Rows.Count;
                // Only the reservation grid asks for confirmation, with No as the default button,
                // and only when more than one row would change.
                if (count > 1 && dataGridView2.Equals(dataGridView))
                    if (Utilities.ExMessageBox.Show(this, string.Format("{0:#,0} 件のレコードの変更を行いますか？", count), this.Text,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;

                if (dataGridView.SelectedRows.Count > 1)
                {
                    // Read-only rows keep their checkbox, e.g. recordings whose Flag is 4.
                    foreach (DataGridViewRow row in dataGridView.SelectedRows)
                        if (!row.ReadOnly)
                            row.Cells[0].Value = true;
                }
                else
                {
                    foreach (DataGridViewRow row in dataGridView.Rows)
                        if (!row.ReadOnly)
                            row.Cells[0].Value = true;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        // すべて選択解除
        private void すべて選択解除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView dataGridView = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl as DataGridView;
                // Same target rows and confirmation as select all, but column 0 is set to false.
                int count = (dataGridView.SelectedRows.Count > 1) ? dataGridView.SelectedRows.Count : dataGridView.Rows.Count;
                if (count > 1 && dataGridView2.Equals(dataGridView))
                    if (Utilities.ExMessageBox.Show(this, string.Format("{0:#,0} 件のレコードの変更を行いますか？", count), this.Text,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;

                if (dataGridView.SelectedRows.Count > 1)
                {
                    foreach (DataGridViewRow row in dataGridView.SelectedRows)
                        if (!row.ReadOnly)
                            row.Cells[0].Value = false;
                }
                else
                {
                    foreach (DataGridViewRow row in dataGridView.Rows)
                        if (!row.ReadOnly)
                            row.Cells[0].Value = false;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
    }
}
