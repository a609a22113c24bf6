/*
 * Drives the disc-information editor and the disc-list report inside MainForm. Edits are made on
 * bindingData, whose properties are bound to the form's controls, while discData holds a copy of
 * the last saved or loaded state. SetButtonState compares the two to decide whether saving or
 * reverting is offered. On the report side, discList is filled from a folder of disc XML files,
 * sorted by the chosen key and handed to a local .rdlc report as "DiscSet", and each subreport is
 * given the records of the matching disc. pictureBoxF serves as a busy indicator during loading
 * and rendering, and each event handler passes its exceptions to ShowError.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Utilities;

namespace DIGA録画予約アプリ
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Index 0 lists the records of the tree selection: both lists when treeNodeA and treeNodeB
        /// are set, otherwise recordsC. It also forces tabControl3 to page 1 and sets tabChanged,
        /// which makes tabControl3_Selecting refuse any other page. Index 1 shows the edited disc's
        /// records and clears tabChanged, so tabControl3 can be switched again.
        /// </summary>
        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (tabControl2.SelectedIndex == 0)
                {
                    if (treeNodeA != null && treeNodeB != null)
                    {
                        UpdateRecord(recordsA, recordsB);
                    }
                    else
                    {
                        UpdateRecord(recordsC);
                    }
                    if (tabControl3.SelectedIndex != 1)
                    {
                        tabControl3.SelectedIndex = 1;
                    }
                    tabChanged = true;
                    // Re-applies treeView2's tooltip with the text it already has.
                    toolTip3.SetToolTip(treeView2, toolTip3.GetToolTip(treeView2));
                }
                if (tabControl2.SelectedIndex == 1)
                {
                    if (bindingData != null)
                    {
                        UpdateRecord(bindingData.Records);
                    }
                    tabChanged = false;
                    toolTip3.SetToolTip(treeView2, toolTip3.GetToolTip(treeView2));
                }
                // Clears the tooltip that tabControl3_Selecting shows when it cancels a page
                // change.
                toolTip3.SetToolTip(tabControl3, string.Empty);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void tabControl3_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (tabControl3.SelectedIndex == 2)
                {
                    SetLinkLabelState();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void tabControl3_Selecting(object sender, TabControlCancelEventArgs e)
        {
            try
            {
                // The assignment both cancels the page change whenever tabChanged is true and
                // picks the tooltip. treeViewTooltip2 is shown while switching is blocked, and the
                // tooltip is empty when switching is allowed.
                string tooltip = (e.Cancel = tabChanged) ? treeViewTooltip2 : string.Empty;
                toolTip3.SetToolTip(tabControl3, tooltip);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void comboBox_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                ComboBox comboBox = sender as ComboBox;
                // Split with an empty separator array splits on white space. The verbatim string
                // therefore yields three entries: "@", a single backslash and ".".
                string[] ngString = @"@ \ ."
                    .Split(new char[] { });
                foreach (string s in ngString)
                {
                    // The first forbidden character found shows one message that lists all of
                    // them. It then cancels validation, so the combo box keeps focus until the
                    // text is changed.
                    if (!comboBox.Text.Contains(s)) continue;
                    ExMessageBox.Show(
                        this,
                        string.Format("分類名に禁止文字が含まれています。\n\n「{0}」", string.Join(", ", ngString)),
                        Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void treeView_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                TreeView treeView = sender as TreeView;
                // treeView1 centres pictureBox4, and any other tree view using this handler
                // centres pictureBox5. For example, a 300-wide tree and a 100-wide picture give x
                // = 100.
                PictureBox pb = treeView1.Equals(treeView) ? pictureBox4 : pictureBox5;
                int x = (treeView.Width - pb.Width) / 2;
                int y = (treeView.Height - pb.Height) / 2;
                pb.Location = new Point(x, y);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Save As for the edited disc.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            try
            {
                // The starting folder falls back in this order: the configured disc folder, then a
                // DiscList folder under the application folder, then the application folder
                // itself.
                string initialDirectory = SettingRoot.Disc.DiscPath;
                if (!Directory.Exists(initialDirectory))
                {
                    initialDirectory = Path.Combine(Application.StartupPath, "DiscList");
                }
                if (!Directory.Exists(initialDirectory))
                {
                    initialDirectory = Application.StartupPath;
                }
                // With radioButton2 checked, the title becomes the file name, with the characters
                // | / : * ? " < > and \ each replaced by "_". For example, "A/B:C" becomes
                // "A_B_C". Otherwise the name is "[Disc] " followed by today's date as yyyy-MM-dd
                // and a trailing space.
                string filePath = radioButton2.Checked
                    ? Regex.Replace(textBox2.Text, @"[\|/|:|\*|?|""|<|>|\\|]", "_")
                    : string.Format("[{0}] {1:yyyy-MM-dd} ", "Disc", DateTime.Now);
                // A title-based name whose .xml file does not yet exist is used as is. In every
                // other case the name comes from GetFilePath, called with the folder, the base
                // name, 1 and ".xml".
                string discPath = (radioButton2.Checked && !File.Exists(Path.Combine(initialDirectory, filePath + ".xml")))
                    ? Path.Combine(initialDirectory, filePath)
                    : MainForm.GetFilePath(initialDirectory, filePath, 1, ".xml");
                saveFileDialog2.InitialDirectory = initialDirectory;
                // An empty title leaves the dialog's file name blank. The date-based name is never
                // empty.
                saveFileDialog2.FileName = string.IsNullOrEmpty(filePath)
                    ? string.Empty : Path.GetFileName(discPath);
                saveFileDialog2.Filter = @"XML(*.xml)|*.xml|ALL(*.*)|*.*";
                saveFileDialog2.FilterIndex = 1;
                if (saveFileDialog2.ShowDialog(this) == DialogResult.OK)
                {
                    bindingData.FilePath = saveFileDialog2.FileName;
                    DiscData.Serialize(bindingData.FilePath, bindingData);
                    // discData is rebuilt as a copy of what was just written. After that CompareTo
                    // reports no difference, and SetButtonState disables overwrite and revert.
                    discData = new DiscData(SettingRoot.Disc.Embedded);
                    discData.Clone(bindingData);
                    if (treeView2.Nodes.Count > 0)
                    {
                        // With the classification view checked, the tree is keyed by ClassPath,
                        // otherwise by file path. The node is looked up by the key that matches
                        // the current view.
                        string path = 分類構造ToolStripMenuItem.Checked
                            ? bindingData.ClassPath : bindingData.FilePath;
                        SelectNode(treeView2, path, true);
                    }
                    imageChanged = false;
                }
                SetButtonState();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Overwrites the current file with the edits and then moves the tree node if the
        /// classification changed.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            try
            {
                DiscData.Serialize(bindingData.FilePath, bindingData);
                // The old ClassPath must be read before Clone, because Clone overwrites discData
                // with the new values.
                string srcPath = discData.ClassPath;
                string dstPath = bindingData.ClassPath;
                discData.Clone(bindingData);
                // The node is moved only in the classification view, and only when the class path
                // actually changed.
                if (treeView2.Nodes.Count > 0 && 分類構造ToolStripMenuItem.Checked && !string.Equals(srcPath, dstPath))
                {
                    // The previously selected node is captured before SelectNode, so that the
                    // removed node is the old one even if SelectNode moves the selection.
                    TreeNode src = treeView2.SelectedNode;
                    string dst = bindingData.ClassPath;
                    SelectNode(treeView2, dst, true);
                    src.Remove();
                    DeleteNode(treeView2.Nodes[0]);
                }
                imageChanged = false;
                SetButtonState();
                button11.Focus();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Reverts the edits by copying the saved snapshot back into bindingData. It then refreshes
        /// the bindings, the record grid and the image.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            try
            {
                bindingData.Clone(discData);
                bindingData.SetBinding();
                UpdateRecord(bindingData.Records);
                this.LoadImage(bindingData);
                imageChanged = false;
                SetButtonState();
                button11.Focus();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void button14_Click(object sender, EventArgs e)
        {
            try
            {
                DateTimePicker dateTimePicker = dateTimePicker1;
                DateTime date = bindingData.GetStartDate();
                // The date is clamped into the picker's MinDate..MaxDate range before being
                // assigned, because a DateTimePicker throws on a value outside it. The clamped
                // value then goes to both the picker and bindingData.Start.
                bindingData.Start = dateTimePicker.Value = date > dateTimePicker.MaxDate ? dateTimePicker.MaxDate : date < dateTimePicker.MinDate ? dateTimePicker.MinDate : date;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void button15_Click(object sender, EventArgs e)
        {
            try
            {
                DateTimePicker dateTimePicker = dateTimePicker2;
                DateTime date = bindingData.GetEndDate();
                // Same clamping as the start-date button, applied to the end date.
                bindingData.End = dateTimePicker.Value = date > dateTimePicker.MaxDate ? dateTimePicker.MaxDate : date < dateTimePicker.MinDate ? dateTimePicker.MinDate : date;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void button16_Click(object sender, EventArgs e)
        {
            try
            {
                DateTimePicker dateTimePicker = dateTimePicker3;
                DateTime date = DateTime.Now;
                // Sets the date to now, clamped to the picker's range.
                bindingData.Date = dateTimePicker.Value = date > dateTimePicker.MaxDate ? dateTimePicker.MaxDate : date < dateTimePicker.MinDate ? dateTimePicker.MinDate : date;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void button17_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds the start, end and date values as yyyy-MM-dd, joined by " / ". The text
                // is copied only after the user confirms.
                string text = string.Format("{0:yyyy-MM-dd} / {1:yyyy-MM-dd} / {2:yyyy-MM-dd}", this.dateTimePicker1.Value, this.dateTimePicker2.Value, this.dateTimePicker3.Value);
                if (ExMessageBox.Show(this, string.Format("クリップボードにセットしますか？\n「{0}」", text), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Clipboard.SetText(text);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// バインディング
        /// </summary>
        private void LoadBinding()
        {
            // Each control property is bound to the bindingData property named second. The
            // bindings are added without first clearing DataBindings, and WinForms rejects a
            // second binding to the same control property, so this is meant to run once.
            this.textBox2.DataBindings.Add(this.bindingData.GetBinding("Text", "Title"));
            this.dateTimePicker1.DataBindings.Add(this.bindingData.GetBinding("Value", "Start"));
            this.dateTimePicker2.DataBindings.Add(this.bindingData.GetBinding("Value", "End"));
            this.dateTimePicker3.DataBindings.Add(this.bindingData.GetBinding("Value", "Date"));
            this.comboBox1.DataBindings.Add(this.bindingData.GetBinding("Text", "Class1"));
            this.comboBox2.DataBindings.Add(this.bindingData.GetBinding("Text", "Class2"));
            this.comboBox3.DataBindings.Add(this.bindingData.GetBinding("Text", "Class3"));
            this.richTextBox1.DataBindings.Add(this.bindingData.GetBinding("Text", "Remarks"));
            this.textBox3.DataBindings.Add(this.bindingData.GetBinding("Text", "File1"));
            this.textBox4.DataBindings.Add(this.bindingData.GetBinding("Text", "File2"));
            this.textBox5.DataBindings.Add(this.bindingData.GetBinding("Text", "File3"));
        }
        /// <summary>
        /// Pushes the control's value into bindingData straight away instead of waiting for
        /// validation, so SetButtonState compares the current value. Only the first binding is
        /// written, which matches LoadBinding adding one binding per control.
        /// </summary>
        private void bindingData_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                Control control = sender as Control;
                if (control != null && control.DataBindings.Count > 0)
                {
                    control.DataBindings[0].WriteValue();
                }
                SetButtonState();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string text = this.richTextBox1.Text;
                // Remarks is also assigned directly here, so the button state follows each
                // keystroke in the rich text box.
                this.bindingData.Remarks = text;
                SetButtonState();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void richTextBox1_KeyUp(object sender, KeyEventArgs e)
        { }
        private void dataGridView3_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A negative row index is the column header row.
                if (e.RowIndex < 0) { return; }
                DataGridViewRow row = (sender as DataGridView).Rows[e.RowIndex];
                // Each row keeps its RecordData object in the second-to-last cell, and
                // GetRecordList writes the running number into the last cell. Rows without a
                // RecordData, such as an empty new row, are ignored.
                object lastCell = row.Cells[row.Cells.Count - 2].Value;
                RecordData recordData = lastCell as RecordData;
                if (recordData == null)
                {
                    return;
                }
                using (RecordForm form = new RecordForm(this, recordData))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        // The dialog edits recordData in place. On OK the row's cells are
                        // refreshed from it, and on cancel the row is left as it was.
                        row.SetValues(recordData.GetObjects());
                    }
                }
                SetButtonState();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void dataGridView3_Sorted(object sender, EventArgs e)
        {
            try
            {
                // Only on page 1, where the grid shows the edited disc, does sorting rewrite
                // bindingData.Records to match the new order.
                if (tabControl2.SelectedIndex == 1)
                {
                    this.bindingData.Records = GetRecordList();
                    SetButtonState();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Exports the edited disc's records to XML, CSV or tab-separated text.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                FileDialog dialog = saveFileDialog3;
                // The folder falls back from the dialog's last folder, to a RecordList folder
                // under the application folder, to the application folder.
                string folderPath = dialog.InitialDirectory;
                if (string.IsNullOrEmpty(folderPath) || !Directory.Exists(folderPath))
                {
                    folderPath = Path.Combine(Application.StartupPath, "RecordList");
                }
                if (!Directory.Exists(folderPath))
                {
                    folderPath = Application.StartupPath;
                }
                string fileName = string.Format("[{0}] {1:yyyy-MM-dd} ", bindingData.Title, DateTime.Now);
                // The extension of the last chosen file is reused, and .csv is used the first
                // time.
                string extension = string.IsNullOrEmpty(dialog.FileName)
                    ? ".csv" : Path.GetExtension(dialog.FileName);
                string recordPath = MainForm.GetFilePath(folderPath, fileName, 1, extension);

                dialog.InitialDirectory = folderPath;
                dialog.FileName = Path.GetFileNameWithoutExtension(recordPath);
                // FilterIndex is 1-based. .xml maps to 1, .csv to 2 and .txt to 3, and any other
                // extension falls back to 2, the CSV filter.
                var extIdx = new List<string> { ".xml", ".csv", ".txt" }.IndexOf(extension.ToLower());
                dialog.Filter = "XML(*.xml)|*.xml|CSV(*.csv)|*.csv|TEXT(*.txt)|*.txt|ALL(*.*)|*.*";
                dialog.FilterIndex = extIdx != -1 ? extIdx + 1 : 2;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    string filePath = dialog.FileName;
                    string ext = Path.GetExtension(filePath).ToLower();
                    List<RecordData> list = bindingData.Records;
                    // XML output never asks about a column header. Every other format asks.
                    bool isOutputHeader = !ext.EndsWith(@"xml");
                    bool isOutputStatus = false;
                    isOutputHeader = isOutputHeader && ExMessageBox.Show(this, "列ヘッダを付加しますか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    if (ext.EndsWith("xml"))
                    {
                        RecordData.Serialize(filePath, list);
                    }
                    else
                    {
                        // .csv files are comma-separated, and every other non-XML extension,
                        // including .txt, is tab-separated.
                        string delimiter = ext.EndsWith("csv") ? "," : "\t";
                        RecordData.WriteFile(filePath, list, delimiter, isOutputHeader, isOutputStatus);
                    }
                    // The chosen folder and file are remembered, so the next export starts there
                    // and reuses the same extension.
                    dialog.InitialDirectory = Path.GetDirectoryName(filePath);
                    dialog.FileName = filePath;
                }
                else if (!string.IsNullOrEmpty(recordPath))
                {
                    // On cancel the proposed path is stored, so the next call starts from its
                    // folder and extension.
                    dialog.InitialDirectory = Path.GetDirectoryName(recordPath);
                    dialog.FileName = recordPath;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// 更新ボタンの有効化
        /// </summary>
        private void SetButtonState()
        {
            // A missing snapshot counts as unchanged.
            bool isChanged = discData != null && discData.CompareTo(bindingData) != 0;
            bool isExist = File.Exists(bindingData.FilePath);
            button11.Enabled = true;
            // Overwrite needs a data or image change and an existing file. Revert needs only a
            // data change. Save As is always available.
            button12.Enabled = (isChanged || imageChanged) && isExist;
            button13.Enabled = isChanged;
            // Keeps bindingData.Count in step with the record list. The label shows the count with
            // thousands separators, for example "1,234 件", and is disabled at zero.
            int count = bindingData.Count = bindingData.Records.Count;
            linkLabel1.Text = string.Format("{0:#,0} 件", count);
            linkLabel1.Enabled = count > 0;
        }
        /// <summary>
        /// レコードリストの取得
        /// </summary>
        private List<RecordData> GetRecordList()
        {
            // Rebuilds the record list in the grid's current display order and renumbers it from
            // 1.
            var list = new List<RecordData>();
            int idx = 1;
            int columnCount = dataGridView3.Columns.Count;
            foreach (DataGridViewRow row in dataGridView3.Rows)
            {
                RecordData record = row.Cells[columnCount - 2].Value as RecordData;
                DataGridViewCell cell = row.Cells[columnCount - 1];
                // Rows with no RecordData are skipped and use up no number. For three rows with an
                // empty middle row, the records get numbers 1 and 2.
                if (record != null)
                {
                    // The new number is written to both the record and the last cell, and Flag is
                    // reset to 0.
                    cell.Value = record.No = idx++;
                    record.Flag = 0;
                    list.Add(record);
                }
            }
            return list;
        }
        private void buttonA_Click(object sender, EventArgs e)
        {
            try
            {
                Button button = sender as Button;
                // button21 edits textBox3 and button22 edits textBox4. Any other button using this
                // handler edits textBox5.
                TextBox textBox = button21.Equals(button)
                    ? this.textBox3
                    : button22.Equals(button)
                        ? this.textBox4 : this.textBox5;
                string filePath = textBox.Text;
                // An empty path opens the dialog in the application folder with no file name.
                // Otherwise it opens at the path's folder and file.
                openFileDialog2.InitialDirectory = string.IsNullOrEmpty(filePath)
                    ? Application.StartupPath : Path.GetDirectoryName(filePath);
                openFileDialog2.FileName = string.IsNullOrEmpty(filePath)
                    ? string.Empty : Path.GetFileName(filePath);
                if (openFileDialog2.ShowDialog(this) == DialogResult.OK)
                {
                    textBox.Text = openFileDialog2.FileName;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void buttonB_Click(object sender, EventArgs e)
        {
            try
            {
                Button button = sender as Button;
                // Same mapping as the browse buttons: button31 opens textBox3, button32 opens
                // textBox4 and the rest open textBox5.
                TextBox textBox = button31.Equals(button)
                    ? this.textBox3
                    : button32.Equals(button)
                        ? this.textBox4 : this.textBox5;
                string filePath = textBox.Text;
                // For example, \\server\share\\dir becomes \\server\share\dir.
                filePath = Regex.Replace(filePath, @"(?<=.)\\\\", @"\"); // 先頭の \\（ネットワークのパス）は残す
                if (!string.IsNullOrEmpty(filePath))
                {
                    // An existing file is started itself. An existing folder is opened with
                    // explorer.exe /e. Any other non-empty text starts explorer.exe with no
                    // arguments.
                    var process = new Process
                    {
                        StartInfo =
                        {
                            FileName = File.Exists(filePath) ? filePath : "explorer.exe",
                            Arguments = !Directory.Exists(filePath)
                                ? string.Empty : string.Format("/e, \"{0}\"", filePath)
                        }
                    };
                    process.Start();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Creates the report viewer in code and places it in the lower panel of splitContainerF.
        /// </summary>
        private void InitializeReport()
        {
            try
            {
                this.reportViewer1 = new ReportViewer();
                this.reportViewer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                this.reportViewer1.DocumentMapCollapsed = true;
                this.reportViewer1.IsDocumentMapWidthFixed = true;
                this.reportViewer1.LocalReport.EnableExternalImages = true;
                this.reportViewer1.Location = new Point(3, 3);
                this.reportViewer1.Name = "reportViewer1";
                this.reportViewer1.ShowProgress = false;
                // The size leaves 3 pixels on each side, matching the location (3, 3).
                this.reportViewer1.Size = new Size(this.splitContainerF.Panel2.Width - 6, this.splitContainerF.Panel2.Height - 6);
                this.reportViewer1.TabIndex = 80;
                // A report refresh uses the same handler as the start of rendering, so it also
                // shows the busy indicator.
                this.reportViewer1.ReportRefresh += new CancelEventHandler(reportViewer1_RenderingBegin);
                this.reportViewer1.RenderingComplete += new RenderingCompleteEventHandler(reportViewer1_RenderingComplete);
                this.reportViewer1.RenderingBegin += new CancelEventHandler(reportViewer1_RenderingBegin);
                this.reportViewer1.Load += new EventHandler(reportViewer1_Load);
                this.reportViewer1.SizeChanged += new EventHandler(reportViewer1_SizeChanged);
                this.splitContainerF.Panel2.Controls.Add(this.reportViewer1);
            }
            catch (FileNotFoundException fe)
            {
                // When the ReportViewer assembly cannot be found, Program.IsReport is set to
                // false. The report handlers check this flag and then do nothing. Any other
                // missing file is rethrown.
                if (fe.FileName.Contains(@"Microsoft.ReportViewer.WinForms"))
                {
                    Program.IsReport = false;
                }
                else {
                    throw;
                }
            }
        }
        private void tabPage34_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps groupBoxG1 centred in the page.
                groupBoxG1.Left = (tabPage34.Width - groupBoxG1.Width) / 2;
                groupBoxG1.Top = (tabPage34.Height - groupBoxG1.Height) / 2;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void linkLabelG_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                var linkLabel = sender as LinkLabel;
                // The link's own text is started as the process target.
                var process = new Process { StartInfo = { FileName = linkLabel.Text } };
                process.Start();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void buttonF1_Click(object sender, EventArgs e)
        {
            try
            {
                // The starting folder falls back from the last selection, to the configured disc
                // folder, to the DiscList folder, to the application folder.
                folderBrowserDialogF.SelectedPath = Directory.Exists(folderBrowserDialogF.SelectedPath)
                    ? folderBrowserDialogF.SelectedPath
                    : Directory.Exists(SettingRoot.Disc.DiscPath)
                        ? SettingRoot.Disc.DiscPath
                        : Directory.Exists(Path.Combine(Application.StartupPath, "DiscList"))
                            ? Path.Combine(Application.StartupPath, "DiscList")
                            : Application.StartupPath;
                folderBrowserDialogF.Description = "\n・ディスク情報(XML)が保存されているフォルダを選択\n";
                folderBrowserDialogF.ShowNewFolderButton = false;
                if (folderBrowserDialogF.ShowDialog(this) == DialogResult.OK)
                {
                    // Choosing a folder immediately loads it into the report.
                    buttonF2_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void buttonF2_Click(object sender, EventArgs e)
        {
            try
            {
                if (Program.IsReport)
                {
                    // This is the same folder fallback as buttonF1, so reloading without a prior
                    // choice still finds a folder.
                    string diskPath = Directory.Exists(folderBrowserDialogF.SelectedPath)
                        ? folderBrowserDialogF.SelectedPath
                        : Directory.Exists(SettingRoot.Disc.DiscPath)
                            ? SettingRoot.Disc.DiscPath
                            : Directory.Exists(Path.Combine(Application.StartupPath, "DiscList"))
                                ? Path.Combine(Application.StartupPath, "DiscList")
                                : Application.StartupPath;
                    pictureBoxF.Visible = true;
                    var list = DiscData.GetDiscList(diskPath);
                    // discList is emptied and refilled rather than replaced. The "DiscSet" data
                    // source added in comboBoxF_SelectedIndexChanged holds this same list object.
                    discList.Clear();
                    discList.AddRange(list);
                    DiscData.GetImageURI(list);
                    // The new list is sorted by the current sort choice before the report is
                    // refreshed.
                    LocalReport_Sort();
                    pictureBoxF.Visible = false;
                    reportViewer1.RefreshReport();
                    SetLinkLabelState();
                }
            }
            catch (Exception ex)
            {
                // Hides the busy indicator so a failed load does not leave it showing.
                pictureBoxF.Visible = false;
                ShowError(ex);
            }
        }
        private void buttonF3_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBoxF.Visible = true;
                // Only .rdlc files directly in the Report folder under the application folder are
                // offered. A missing folder throws and is reported.
                string[] reportPath = Directory.GetFiles(Path.Combine(Application.StartupPath, "Report"), "*.rdlc", SearchOption.TopDirectoryOnly);
                comboBoxF.Items.Clear();
                foreach (string path in reportPath)
                {
                    string name = Path.GetFileNameWithoutExtension(path);
                    // Files whose names start with "_" are left out of the list.
                    if (!name.StartsWith("_"))
                    {
                        var item = new NameValueItem(name, path);
                        comboBoxF.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            finally
            {
                pictureBoxF.Visible = false;
            }
        }
        private void buttonF4_Click(object sender, EventArgs e)
        {
            try
            {
                // "▽" marks the settings panel as collapsed. From "△", a click collapses the panel
                // and shows "▽", and the next click expands it and shows "△".
                bool isOpen = !buttonF4.Text.Equals("▽");
                buttonF4.Text = isOpen ? "▽" : "△";
                splitContainerF.Panel1Collapsed = isOpen;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Exports the loaded disc list as CSV or tab-separated text.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                FileDialog dialog = saveFileDialog4;
                // The folder falls back from the dialog's last folder, to the DiscList folder, to
                // the application folder.
                string folderPath = dialog.InitialDirectory;
                if (string.IsNullOrEmpty(folderPath) || !Directory.Exists(folderPath))
                {
                    folderPath = Path.Combine(Application.StartupPath, "DiscList");
                }
                if (!Directory.Exists(folderPath))
                {
                    folderPath = Application.StartupPath;
                }
                string fileName = string.Format("[{0}] {1:yyyy-MM-dd} ", "DiscList", DateTime.Now);
                string extension = string.IsNullOrEmpty(dialog.FileName)
                    ? ".csv" : Path.GetExtension(dialog.FileName);
                string discPath = MainForm.GetFilePath(folderPath, fileName, 1, extension);

                dialog.InitialDirectory = folderPath;
                dialog.FileName = Path.GetFileNameWithoutExtension(discPath);
                var extIdx = new List<string> { ".csv", ".txt" }.IndexOf(extension.ToLower());
                dialog.Filter = "CSV(*.csv)|*.csv|TEXT(*.txt)|*.txt|ALL(*.*)|*.*";
                // .csv maps to filter 1 and .txt to filter 2. Anything else falls back to CSV.
                dialog.FilterIndex = extIdx != -1 ? extIdx + 1 : 1;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    string filePath = dialog.FileName;
                    string ext = Path.GetExtension(filePath).ToLower();
                    List<DiscData> list = discList;
                    bool isOutputHeader = ExMessageBox.Show(this, "列ヘッダを付加しますか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    // Only a .csv extension gives commas. Every other extension gives tabs.
                    string delimiter = ext.EndsWith("csv") ? "," : "\t";
                    DiscData.WriteFile(filePath, list, delimiter, isOutputHeader);
                    dialog.InitialDirectory = Path.GetDirectoryName(filePath);
                    dialog.FileName = filePath;
                }
                else if (!string.IsNullOrEmpty(discPath))
                {
                    // On cancel the proposed path is kept, so the next export starts from its
                    // folder and extension.
                    dialog.InitialDirectory = Path.GetDirectoryName(discPath);
                    dialog.FileName = discPath;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// リンクラベルの有効化
        /// </summary>
        private void SetLinkLabelState()
        {
            // Shows the number of loaded discs with thousands separators, and disables the link
            // when the list is empty.
            int count = discList.Count;
            linkLabel2.Text = string.Format("{0:#,0} 件", count);
            linkLabel2.Enabled = count > 0;

        }
        private void comboBoxF_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Each item holds the report name for display and the full .rdlc path as its
                // value.
                NameValueItem item = comboBoxF.SelectedItem as NameValueItem;
                if (Program.IsReport && item != null)
                {
                    pictureBoxF.Visible = true;
                    // Reset clears the viewer's report. Everything after it re-creates the setup:
                    // local mode, subreport handler, external images, report path, data source and
                    // parameters.
                    reportViewer1.Reset();
                    reportViewer1.ProcessingMode = ProcessingMode.Local;
                    reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(LocalReport_SubreportProcessing);
                    reportViewer1.LocalReport.EnableExternalImages = true;
                    reportViewer1.LocalReport.ReportPath = item.Value.ToString();
                    // The data source name has to match the dataset name inside the .rdlc file.
                    // Passing discList itself lets later reloads reach the report through the same
                    // list.
                    reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("DiscSet", discList));
                    LocalReport_SetParameters();
                    pictureBoxF.Visible = false;
                    reportViewer1.RefreshReport();
                }
            }
            catch (Exception ex)
            {
                pictureBoxF.Visible = false;
                ShowError(ex);
            }
        }
        private void radioButtonF_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (Program.IsReport)
                {
                    // CheckedChanged also fires on the button that loses its check. The setting is
                    // written only for the one that became checked, while the sort and refresh run
                    // in either case.
                    RadioButton radioButton = sender as RadioButton;
                    if (radioButton.Checked)
                    {
                        ReportSetting_WriteBinding(radioButton);
                    }
                    pictureBoxF.Visible = true;
                    LocalReport_Sort();
                    pictureBoxF.Visible = false;
                    reportViewer1.RefreshReport();
                }
            }
            catch (Exception ex)
            {
                pictureBoxF.Visible = false;
                ShowError(ex);
            }
        }
        private void pictureBoxF_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The image is drawn only while the indicator is visible. Painting errors are
                // deliberately ignored and produce no message.
                if (pictureBoxF.Visible)
                {
                    var rect = pictureBoxF.Bounds;
                    e.Graphics.DrawImage(bitmap, rect);
                }
            }
            catch (Exception) { }
        }
        private void flowLayoutPanelF_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // For example, groupBoxF1.Top = 6 and groupBoxF5.Bottom = 120 give a splitter
                // distance of 126.
                int height = groupBoxF1.Top + groupBoxF5.Bottom;
                splitContainerF.SplitterDistance = height;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void reportViewer1_Load(object sender, EventArgs e)
        {
            try
            {
                if (Program.IsReport)
                {
                    // Only the size is applied: the indicator becomes 88 by 88, and the given left
                    // and top are ignored.
                    pictureBoxF.SetBounds(this.Left, this.Top, 88, 88, BoundsSpecified.Size);
                    using (GraphicsPath gp = new GraphicsPath())
                    {
                        // With the path's default alternate fill mode, the inner 58-pixel ellipse
                        // is excluded from the outer 90-pixel one. The region is therefore a ring
                        // about 17 pixels thick.
                        gp.AddEllipse(new Rectangle(-1, -1, 90, 90));
                        gp.AddEllipse(new Rectangle(16, 16, 58, 58));
                        pictureBoxF.Region = new Region(gp);
                    }
                    // The settings panel starts collapsed. The indicator is then centred and the
                    // report list is loaded.
                    splitContainerF.Panel1Collapsed = true;
                    reportViewer1_SizeChanged(this.reportViewer1, e);
                    buttonF3_Click(this.buttonF3, e);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void reportViewer1_RenderingBegin(object sender, CancelEventArgs e)
        {
            try
            {
                pictureBoxF.Visible = true;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void reportViewer1_RenderingComplete(object sender, RenderingCompleteEventArgs e)
        {
            try
            {
                pictureBoxF.Visible = false;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void reportViewer1_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                Control reportViewer = sender as ReportViewer;
                PictureBox pb = this.pictureBoxF;
                // Centres the indicator on the viewer. For example, a 600 by 400 viewer and an
                // 88-pixel indicator give (256, 156).
                int x = (reportViewer.Width - pb.Width) / 2;
                int y = (reportViewer.Height - pb.Height) / 2;
                pb.Location = new Point(x, y);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            try
            {
                // The subreport's FilePath parameter is matched to a disc by exact, case-sensitive
                // comparison, and the first match wins.
                string filePath = e.Parameters["FilePath"].Values[0].ToString();
                // With no matching disc, the subreport still gets an empty "RecordSet" source. Any
                // exception is swallowed, in which case no source is added.
                List<RecordData> recordDatas = new List<RecordData>();
                foreach (DiscData discData in discList)
                {
                    if (string.Equals(discData.FilePath, filePath))
                    {
                        recordDatas = discData.Records;
                        break;
                    }
                }
                ReportDataSource reportDataSource = new ReportDataSource("RecordSet", recordDatas);
                e.DataSources.Add(reportDataSource);
            }
            catch (Exception) { }
        }
        private void LocalReport_ParameterChanged(object sender, EventArgs e)
        {
            try
            {
                if (Program.IsReport)
                {
                    Control control = sender as Control;
                    // The changed control's value is saved to the settings, and then the report
                    // parameters are applied again.
                    ReportSetting_WriteBinding(control);
                    LocalReport_SetParameters();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void LocalReport_Sort()
        {
            try
            {
                DiscData.ReportComparer comparer = new DiscData.ReportComparer();
                // radioButtonFA selects ascending order, and any other choice sorts descending.
                comparer.Ascending = this.radioButtonFA.Checked;
                // The sort key follows the checked button, F1 to F5. When none is checked, the key
                // is "Title".
                comparer.Name = this.radioButtonF1.Checked ? "Title"
                              : this.radioButtonF2.Checked ? "Class"
                              : this.radioButtonF3.Checked ? "Start"
                              : this.radioButtonF4.Checked ? "Date"
                              : this.radioButtonF5.Checked ? "Count" : "Title";
                // The list is sorted in place, so the data source bound to discList sees the new
                // order after RefreshReport.
                discList.Sort(comparer);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
    }
}
