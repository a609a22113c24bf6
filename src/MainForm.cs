/*
 * Main window of a recorder-reservation app. The constructor loads the settings, the devices and
 * the saved reservations, then restores the disc panel and the two folder trees. Picking a device
 * rebuilds its channel, station and mode menus and refills the record and reservation tables. Grid
 * handlers colour rows, check title edits, keep the selection in sync and queue jobs (fetch,
 * update, set reservation) on the selected device. A title search keeps matching rows in two
 * stacks around a current row for previous/next moves. Closing either hides the window to the
 * tray, asks for confirmation, or saves the settings and reservations to files. Handlers read Diga
 * directly, so it must be set before they run.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DIGA録画予約アプリ
{
	public partial class MainForm : Form
	{
		/// <summary>アプリの設定</summary>
		public SettingRoot SettingRoot = new SettingRoot();
		/// <summary>登録されたDIGAのリスト</summary>
		public List<DigaClass> DigaList = new List<DigaClass>();
		/// <summary>選択中のDIGA</summary>
		public DigaClass Diga;

		/// <summary>
		/// When false and the resident setting is on, closing the window only hides it.
		/// </summary>
		bool exitFlag;
		/// <summary>
		/// True while Alt (Keys.Menu) is held in a grid; it lets the selection count reach the
		/// status label even while the device worker is busy.
		/// </summary>
		bool altKey;
		bool ctrlFlag;
		ListSortDirection sortOrder1;
		ListSortDirection sortOrder2;
		ListSortDirection sortOrder3;
		// 検索結果の前後の行
		Stack<DataGridViewRow> prev = new Stack<DataGridViewRow>();
		/// <summary>
		/// prev holds matches above the current one, and next holds matches below it. The nearest
		/// match is on top of each stack.
		/// </summary>
		Stack<DataGridViewRow> next = new Stack<DataGridViewRow>();
		/// <summary>
		/// The match that was last scrolled into view; null when there is no search.
		/// </summary>
		DataGridViewRow current;
		// 比較元・比較先
		TreeNode treeNodeA;
		TreeNode treeNodeB;
		List<RecordData> recordsA = new List<RecordData>();
		List<RecordData> recordsB = new List<RecordData>();
		List<RecordData> recordsC = new List<RecordData>();
		List<RecordData> recordsD = new List<RecordData>();
		// ディスク情報（discData: 保存済みの内容、bindingData: 編集中の内容）
		DiscData discData;
		DiscData bindingData;
		List<DiscData> discList = new List<DiscData>();
		bool imageChanged;
		bool tabChanged;
		string treeViewTooltip1 = "右クリックで表示方法（フォルダ構造・分類構造）を切り替えます。";
		string treeViewTooltip2 = "RecordList の表示中は、ディスク情報を編集できません。";
		Point dragPoint = Point.Empty;
		TextBox dragControl;

		public MainForm()
		{
			// Initialize must run before the UI is restored below, because it replaces SettingRoot
			// with the deserialized settings that those lines read.
			InitializeComponent();
			// ツリーのパスをファイルのパスとして使う
			treeView1.PathSeparator = treeView2.PathSeparator = Path.DirectorySeparatorChar.ToString();
			pictureBox3.AllowDrop = true;

			// 設定・機器・予約の読み込み
			Initialize();

			// 前回終了時の表示を復元する
			radioButton2.Checked = SettingRoot.Disc.UseTitle;
			radioButton1.Checked = !SettingRoot.Disc.UseTitle;
			分類構造ToolStripMenuItem.Checked = SettingRoot.Disc.UseClass;
			フォルダ構造ToolStripMenuItem.Checked = !SettingRoot.Disc.UseClass;
			// The stored class names are a comma-joined list of quoted names, as written by
			// GetClassNames on close.
			SetClassNames(comboBox1, SettingRoot.Disc.ClassNames1);
			SetClassNames(comboBox2, SettingRoot.Disc.ClassNames2);
			SetClassNames(comboBox3, SettingRoot.Disc.ClassNames3);
			toolStripTextBox1.Text = SettingRoot.Disc.CustomDate1;
			toolStripTextBox2.Text = SettingRoot.Disc.CustomDate2;
			toolStripTextBox3.Text = SettingRoot.Disc.CustomDate3;
			toolStripTextBox4.Text = SettingRoot.Disc.CustomDateJoin;
			notifyIcon1.Visible = SettingRoot.Resident;

			// ディスク情報とディスク一覧
			bindingData = new DiscData(SettingRoot.Disc.Embedded);
			LoadBinding();
			InitializeReport();
			if (reportViewer1 != null) reportViewer1.Dock = DockStyle.Fill;	// Mono ではアンカーで広がらないため
			ReportSetting_LoadBinding();
			ClearBinding();
			ImageAnimator.Animate(bitmap, Image_FrameChanged);

			// RecordList と DiscList のツリーを表示する
			string recordPath = Directory.Exists(SettingRoot.Disc.RecordPath) ? SettingRoot.Disc.RecordPath : Application.StartupPath;
			string discPath = Directory.Exists(SettingRoot.Disc.DiscPath) ? SettingRoot.Disc.DiscPath : Application.StartupPath;
			UpdateTreeView1(treeView1, recordPath);
			// The menu check restored above decides whether the disc tree is built as folders or
			// as classes.
			if (フォルダ構造ToolStripMenuItem.Checked) UpdateTreeView1(treeView2, discPath);
			else UpdateTreeView2(treeView2, discPath);

			// The timer is started last, after the settings, devices and trees are in place.
			timer1.Start();
		}
		// ディスクの画像を表示する
		void LoadImage(DiscData disc)
		{
			// A cached disc.Image is shown as is. When there is no cached image and the file is
			// missing, the null cached value is shown. Only when there is no cached image and the
			// file exists is the image read from disk.
			string path = disc.ImagePath;
			pictureBox3.Image = disc.Image != null || !File.Exists(path) ? disc.Image : LoadImage(disc, ref path);
		}
		// 画像ファイルを読み込んで表示する（path は絶対パスにする）
		Image LoadImage(DiscData disc, ref string path)
		{
			// Relative image paths are resolved against the current directory here.
			path = Path.GetFullPath(path);
			// Image.FromFile keeps the file locked until disposed. Copying into a new Bitmap lets
			// the using block release the file while the copy stays displayed.
			using (Image image = Image.FromFile(path))
				pictureBox3.Image = new Bitmap(image);
			return pictureBox3.Image;
		}
		// 右クリックしたセルの内容をクリップボードにコピーする
		void クリップボードにコピーToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The Tag is expected to hold the hit-test result of the right-clicked cell in
				// dataGridView3. Any failure, such as a missing Tag, ends in ShowError.
				DataGridView.HitTestInfo info = クリップボードにコピーToolStripMenuItem.Tag as DataGridView.HitTestInfo;
				// FormattedValue copies the text as the grid shows it, not the raw cell value.
				object value = dataGridView3.Rows[info.RowIndex].Cells[info.ColumnIndex].FormattedValue;
				Clipboard.SetText(Convert.ToString(value));
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// Task-manager kills and system shutdown skip every prompt and save nothing.
				if (e.CloseReason == CloseReason.TaskManagerClosing ||
					e.CloseReason == CloseReason.WindowsShutDown)
				{
					// Taskkill、終了、システムシャットダウン
				}
				else
				{
					// Each device's GetInAction result is OR-ed in. Only bit 4 is tested below, so
					// the starting 3 never triggers the prompt by itself.
					int action = 3;
					foreach (DigaClass diga in DigaList)
					{
						action |= diga.GetInAction(string.Empty);
					}
					// With the resident setting on, a close is turned into a hide unless exitFlag
					// was set first.
					if (SettingRoot.Resident && !exitFlag)
					{
						// 常駐する場合、終了をキャンセルして非表示にする
						e.Cancel = true;
						Visible = false;
					}
					else if ((action & 4) != 0 && Utilities.ExMessageBox.Show(this, "機器を操作中です。終了しても宜しいですか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{
						// 終了操作のキャンセル
						e.Cancel = true;
						// The window is shown again because the close may have started while it
						// was hidden in the tray.
						Visible = true;
					}
					else if (CheckBinding(true) == false)
					{
						// 終了操作のキャンセル
						e.Cancel = true;
						Visible = true;
					}
					else
					{
						// 設定データをXMLファイルに保存する
						SettingRoot.Disc.UseTitle = radioButton2.Checked;
						SettingRoot.Disc.UseClass = 分類構造ToolStripMenuItem.Checked;
						SettingRoot.Disc.Remarks = SettingRoot.Disc.GetRemarks();
						SettingRoot.Disc.ClassNames1 = GetClassNames(comboBox1);
						SettingRoot.Disc.ClassNames2 = GetClassNames(comboBox2);
						SettingRoot.Disc.ClassNames3 = GetClassNames(comboBox3);
						SettingRoot.Disc.CustomDate1 = toolStripTextBox1.Text;
						SettingRoot.Disc.CustomDate2 = toolStripTextBox2.Text;
						SettingRoot.Disc.CustomDate3 = toolStripTextBox3.Text;
						SettingRoot.Disc.CustomDateJoin = toolStripTextBox4.Text;
						SettingRoot.Serialize(settingFilePath, SettingRoot);

						// 設定予約リストをファイルに保存する
						List<ReserveData> rsvlist = ReserveData.GetReserveList(DigaList);
						// An empty reservation list writes nothing, which leaves any existing
						// reservation file untouched.
						if (rsvlist.Count != 0) ReserveData.Serialize(reserveFilePath, rsvlist);

						// トレイアイコンを隠す
						notifyIcon1.Visible = false;
					}
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
		}
		void Initialize()
		{
			// DIGAリストの読み込み
			SettingRoot = SettingRoot.Deserialize(settingFilePath);
			SettingRoot.SetChannel();
			SettingRoot.List.Sort();
			DigaList.Clear();
			LoadDiga();

			// 録画停止時間の選択メニューを作成する
			if (toolStripDropDownButton4.DropDownItems.Count <= 6)
			{
				foreach (int minute in new int[] { 30, 60, 90, 120, 180, 240 })
				{
					EventHandler handler = new EventHandler(Off_Click);
					string text = string.Format("{0}分", minute);
					toolStripDropDownButton4.DropDownItems.Add(text, null, handler).Tag = minute;
				}
			}

			// 録画予約リストの読み込み
			if (File.Exists(reserveFilePath))
			{
				// Saved reservations are handed out to the devices, so this must follow LoadDiga,
				// which fills DigaList.
				ReserveData.SetReserveList(ReserveData.Deserialize(reserveFilePath), DigaList);
			}
		}
		/// <summary>
		/// Rebuilds the device menu from the settings list and reconciles DigaList with it, then
		/// selects a device through Diga_Click.
		/// </summary>
		void LoadDiga()
		{
			toolStripSplitButton3.DropDownItems.Clear();
			ToolStripItem diga_item = null;

			// 録画機器リストの作成
			foreach (SettingData setting in SettingRoot.List)
			{
				DigaClass diga = new DigaClass(this, setting);
				// An existing DigaClass found by IndexOf (its equality) is reused, so its fetched
				// lists and jobs survive a reload.
				int index = DigaList.IndexOf(diga);
				if (index != -1)
					diga = DigaList[index];
				else
					DigaList.Add(diga);
				EventHandler handler = new EventHandler(Diga_Click);
				ToolStripItem item = toolStripSplitButton3.DropDownItems.Add(diga.Name, null, handler);
				item.Tag = diga;
				// The first item is the default choice. Any later item whose device equals the
				// current Diga replaces it, so the selection is kept across reloads.
				if (diga_item == null || diga == Diga)
				{
					diga_item = item;
				}
			}

			// 機器リストにない機器を削除する
			for (int i = DigaList.Count - 1; i >= 0; i--)
			{
				DigaClass diga = DigaList[i];
				if (!SettingRoot.List.Contains(diga.Setting)) DigaList.RemoveAt(i);
			}

			// With no devices configured, nothing is selected and Diga keeps its old value.
			if (diga_item != null) Diga_Click(diga_item, null);
		}
		/// <summary>
		/// Menus are built from the Diga field and the tables from the diga argument, so Diga must
		/// already be set when this runs. It returns the argument unchanged.
		/// </summary>
		DigaClass LoadDiga(DigaClass diga)
		{
			// チャンネル・局選択メニューの作成
			toolStripSplitButton1.DropDownItems.Clear();
			foreach (DigaClass.Channel channel in Diga.ChannelList)
			{
				ToolStripDropDownButton newMenu = new ToolStripDropDownButton(channel.Name);
				int index = toolStripSplitButton1.DropDownItems.Add(newMenu);
				toolStripSplitButton1.DropDownItems[index].Tag = channel;
				foreach (DigaClass.Station station in channel.StationList)
				{
					EventHandler handler = new EventHandler(Station_Click);
					newMenu.DropDownItems.Add(station.Name, null, handler).Tag = station;
					// Each station gets a reference to its owning channel.
					station.Channel = channel;
				}
			}

			// 録画モード選択メニューの作成
			toolStripSplitButton2.DropDownItems.Clear();
			foreach (DigaClass.Mode mode in Diga.ModeList)
			{
				EventHandler handler = new EventHandler(Mode_Click);
				toolStripSplitButton2.DropDownItems.Add(mode.Name, null, handler).Tag = mode;
			}

			// 録画リストと録画予約リストの表示
			DataTable recTable1 = dataSet1.Tables["RecordTable"];
			recTable1.Rows.Clear();
			foreach (RecordData data in diga.RecordList)
			{
				data.GetDataRow(recTable1, -1);
			}
			DataTable resTable1 = dataSet1.Tables["ReserveTable"];
			resTable1.Rows.Clear();
			foreach (ReserveData data in diga.ReserveList)
			{
				data.GetDataRow(resTable1);
			}
			// 予約実行履歴の表示
			foreach (ReserveData data in diga.ViewList)
			{
				data.GetDataRow(resTable1);
			}

			return diga;
		}
		void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Tab 1 shows recordings and tab 2 shows reservations. Each list is fetched only
				// once, the first time its tab is opened while the list is still empty.
				if (tabControl1.SelectedIndex == 1 && Diga.RecordList.Count == 0)
				{
					// 録画リストが未取得の場合、取得ジョブを登録する
					dataSet1.Tables["RecordTable"].Rows.Clear();
					Diga.PushJob(new DigaClass.Job("GetRecord", 0x3101, 1));
				}
				if (tabControl1.SelectedIndex == 2 && Diga.ReserveList.Count == 0)
				{
					// 録画予約リストが未取得の場合、取得ジョブを登録する
					dataSet1.Tables["ReserveTable"].Rows.Clear();
					Diga.PushJob(new DigaClass.Job("GetReserve", 0x3001, 1));
				}
			}
			catch (Exception ex) { ShowError(ex); }
			finally { SetVisible(); }
		}
		/// <summary>
		/// Quotes each item and joins them with commas. For example, items A and B become "A","B".
		/// </summary>
		string GetClassNames(ComboBox comboBox)
		{
			List<string> list = new List<string>();
			foreach (string item in comboBox.Items) list.Add(string.Format("\"{0}\"", item));
			return String.Join(",", list.ToArray());
		}
		void SetClassNames(ComboBox comboBox, string classNames)
		{
			// Splits on every comma, including any inside quotes, then trims the quotes and drops
			// empty pieces. An empty setting leaves the box empty.
			string[] items = classNames.Split(',');
			comboBox.Items.Clear();
			foreach (string item in items)
			{
				string text = item.Trim('\"');
				if (!string.IsNullOrEmpty(text)) comboBox.Items.Add(text);
			}
		}
		public void ShowError(Exception ex)
		{
			Utilities.ExMessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		void button1_Click(object sender, EventArgs e)
		{
			try
			{
				// The button text is the state: 更新 queues a fetch, 中断 suspends the running fetch,
				// and any other text resumes it.
				switch (button1.Text)
				{
					case "更新":
						{
							// 確認メッセージ
							int setCnt = Diga.GetRecordCount(null,1);
							int delCnt = Diga.GetRecordCount(null,3);
							// The discard prompt appears only when there are pending edits.
							if (setCnt + delCnt != 0 && Utilities.ExMessageBox.Show(this, "編集内容を破棄しても宜しいですか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;
							// 録画リストを更新する
							dataSet1.Tables["RecordTable"].Rows.Clear();
							Diga.PushJob(new DigaClass.Job("GetRecord", 0x3101, 1));
						}
						break;
					case "中断":
						Diga.Suspend("GetRecord");
						break;
					default:
						Diga.Resume("GetRecord");
						break;
				}
			}
			catch (Exception ex) { ShowError(ex); }
			finally { SetVisible(); }
		}
		void button2_Click(object sender, EventArgs e)
		{
			try
			{
				switch (button2.Text)
				{
					case "変更":
						{
							// 確認メッセージ
							int setCnt = Diga.GetRecordCount(null, 1);
							int delCnt = Diga.GetRecordCount(null, 3);
							// Unlike a refresh, the update always asks first and shows both
							// counts.
							if (Utilities.ExMessageBox.Show(this, string.Format("{0:#,0} 件のタイトル変更、{1:#,0} 件の削除を実行しても宜しいですか？", setCnt, delCnt), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;
							// 録画リストを更新する
							Diga.PushJob(new DigaClass.Job("Update", 0x3100, Diga.RecordList));
						}
						break;
					case "中断":
						Diga.Suspend("SetRecord");
						Diga.Suspend("DelRecord");
						break;
					default:
						Diga.Resume("SetRecord");
						Diga.Resume("DelRecord");
						break;
				}
			}
			catch (Exception ex) { ShowError(ex); }
			finally { SetVisible(); }
		}
		/// <summary>
		/// Loads a saved record list and applies UpdateRecord to every grid row whose record
		/// matches an entry in it.
		/// </summary>
		void button3_Click(object sender, EventArgs e)
		{
			try
			{
				// 確認メッセージ
				int setCnt = Diga.GetRecordCount(null, 1);
				int delCnt = Diga.GetRecordCount(null, 3);
				if (setCnt + delCnt != 0 && Utilities.ExMessageBox.Show(this, "編集内容を破棄しても宜しいですか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;

				// ファイルから録画リストを読み込む
				FileDialog fileDialog = openFileDialog1;
				DataGridView dataGrid = dataGridView1;
				string currentDir = fileDialog.InitialDirectory;
				// The folder falls back in order: the last-used folder, then RecordList under the
				// application folder, then the application folder itself.
				if (string.IsNullOrEmpty(currentDir) || !Directory.Exists(currentDir))
					currentDir = Path.Combine(Application.StartupPath, "RecordList");
				if (!Directory.Exists(currentDir))
					currentDir = Application.StartupPath;
				string ext = string.IsNullOrEmpty(fileDialog.FileName) ? ".csv" : Path.GetExtension(fileDialog.FileName);
				int index = Array.IndexOf(new string[] { ".xml", ".csv", ".txt" }, ext.ToLower());
				fileDialog.InitialDirectory = currentDir;
				fileDialog.FileName = string.Empty;
				fileDialog.Filter = "XML(*.xml)|*.xml|CSV(*.csv)|*.csv|TEXT(*.txt)|*.txt|ALL(*.*)|*.*";
				// FilterIndex is 1-based. .xml maps to 1, .csv to 2 and .txt to 3, and any other
				// extension falls back to CSV.
				fileDialog.FilterIndex = index == -1 ? 2 : index + 1;
				if (fileDialog.ShowDialog(this) == DialogResult.OK)
				{
					string path = fileDialog.FileName;
					string ext2 = Path.GetExtension(path).ToLower();
					// .xml files are deserialized, .csv files are split on commas, and any other
					// extension is read as tab-separated.
					List<RecordData> data = ext2.EndsWith("xml") ? RecordData.Deserialize(path) : RecordData.ReadFile(path, ext2.EndsWith("csv") ? "," : "\t");
					// 並び替え（番組名）
					int lastColumnIndex = dataGrid.Columns.Count - 1;
					DataGridViewColumn column = dataGrid.Columns[lastColumnIndex];
					// The grid is sorted ascending by its last column only when it is not already
					// sorted by that column; an existing direction is kept.
					if (dataGridView1.SortedColumn != column)
					{
						// 現状の並び順と異なる場合、昇順に指定された列で並び替える
						sortOrder1 = ListSortDirection.Ascending;
						dataGrid.Sort(column, sortOrder1);
					}
					// 一致した行の連ドラ登録
					foreach (DataGridViewRow row in dataGrid.Rows)
					{
						// Column 6 holds the RecordData object behind each row; rows without one
						// are skipped.
						RecordData record = row.Cells[6].Value as RecordData;
						if (record != null && record.Match(data))
						{
							UpdateRecord(row.Index);
						}
					}
					// The folder and file are remembered for the next open.
					fileDialog.InitialDirectory = Path.GetDirectoryName(path);
					fileDialog.FileName = path;
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void button4_Click(object sender, EventArgs e)
		{
			try
			{
				// ファイルに録画リストを保存する
				FileDialog fileDialog = saveFileDialog1;
				DataGridView dataGrid = dataGridView1;
				string currentDir = fileDialog.InitialDirectory;
				if (string.IsNullOrEmpty(currentDir) || !Directory.Exists(currentDir))
					currentDir = Path.Combine(Application.StartupPath, "RecordList");
				if (!Directory.Exists(currentDir))
					currentDir = Application.StartupPath;
				// The suggested name is the device name in brackets plus today's date. GetFilePath
				// appends a two-digit counter that no existing file uses.
				string name = string.Format("[{0}] {1:yyyy-MM-dd} ", Diga.Name, DateTime.Now);
				string ext = string.IsNullOrEmpty(fileDialog.FileName) ? ".csv" : Path.GetExtension(fileDialog.FileName);
				string path = GetFilePath(currentDir, name, 1, ext);
				fileDialog.InitialDirectory = currentDir;
				fileDialog.FileName = Path.GetFileNameWithoutExtension(path);
				int index = Array.IndexOf(new string[] { ".xml", ".csv", ".txt" }, ext.ToLower());
				fileDialog.Filter = "XML(*.xml)|*.xml|CSV(*.csv)|*.csv|TEXT(*.txt)|*.txt|ALL(*.*)|*.*";
				fileDialog.FilterIndex = index == -1 ? 2 : index + 1;
				if (fileDialog.ShowDialog(this) == DialogResult.OK)
				{
					List<RecordData> data = new List<RecordData>();
					// header and status become true only when at least one record (or one record
					// with a Status) is collected. Otherwise the matching question is skipped
					// below.
					bool header = false;
					bool status = false;
					// 選択行のみを対象とするか？
					if (dataGrid.SelectedRows.Count > 0 && Utilities.ExMessageBox.Show(this, "選択行のみを対象としますか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						foreach (DataGridViewRow row in dataGrid.SelectedRows)
						{
							RecordData record = row.Cells[6].Value as RecordData;
							if (record != null)
							{
								data.Add(record);
								header = true;
								status |= !string.IsNullOrEmpty(record.Status);
							}
						}
					}
					else
					{
						foreach (DataGridViewRow row in dataGrid.Rows)
						{
							RecordData record = row.Cells[6].Value as RecordData;
							if (record != null)
							{
								data.Add(record);
								header = true;
								status |= !string.IsNullOrEmpty(record.Status);
							}
						}
					}
					header = header && Utilities.ExMessageBox.Show(this, "列ヘッダを付加しますか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
					status = status && Utilities.ExMessageBox.Show(this, "Status列の内容を出力しますか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
					string path2 = fileDialog.FileName;
					if (Path.GetExtension(path2).ToLower().EndsWith("xml"))
					{
						RecordData.Serialize(path2, data);
					}
					else
					{
						string split = Path.GetExtension(path2).ToLower().EndsWith("csv") ? "," : "\t";
						RecordData.WriteFile(path2, data, split, header, status);
					}
					fileDialog.InitialDirectory = Path.GetDirectoryName(path2);
					fileDialog.FileName = path2;
				}
				else if (!string.IsNullOrEmpty(path))
				{
					// 元に戻す
					fileDialog.InitialDirectory = Path.GetDirectoryName(path);
					fileDialog.FileName = path;
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void button5_Click(object sender, EventArgs e)
		{
			try
			{
				// Drops the selected device's queued jobs, then SetStatus refreshes the status
				// display.
				Diga.ClearJob();
				SetStatus();
			}
			catch (Exception ex) { ShowError(ex); }
		}
		/// <summary>
		/// Highlights rows whose column-4 text contains the search text and moves to the first
		/// match. For example, with matches in rows 2, 5 and 9, prev is pushed 2, 5, 9; popping
		/// moves 9 and then 5 into next (5 on top); current becomes 2 and prev ends empty.
		/// </summary>
		void button6_Click(object sender, EventArgs e)
		{
			try
			{
				List<DataGridViewRow> list = new List<DataGridViewRow>();
				list.AddRange(prev);
				list.AddRange(next);
				if (current != null) list.Add(current);
				// The old highlights are cleared before the stacks are emptied.
				foreach (DataGridViewRow row in list) row.DefaultCellStyle.BackColor = SystemColors.Window;
				prev.Clear();
				next.Clear();
				current = null;

				// The Tag remembers the searched text so textBox1_TextChanged can tell whether the
				// box still shows it.
				textBox1.Tag = textBox1.Text;
				if (string.IsNullOrEmpty(textBox1.Text)) return;
				foreach (DataGridViewRow row in dataGridView1.Rows)
				{
					if (row.Cells[4].Value.ToString().Contains(textBox1.Text))
					{
						row.DefaultCellStyle.BackColor = Color.Azure;
						prev.Push(row);
					}
				}
				while (prev.Count > 1)
				{
					DataGridViewRow last = prev.Pop();
					next.Push(last);
				}
				if (prev.Count > 0)
				{
					current = prev.Pop();
					dataGridView1.FirstDisplayedCell = current.Cells[4];
				}
			}
			catch (Exception ex) { ShowError(ex); }
			finally
			{
				// Navigation buttons are enabled only when their stack has a row, so Pop below
				// does not run on an empty stack from the UI.
				button7.Enabled = prev.Count > 0;
				button8.Enabled = next.Count > 0;
			}
		}
		void button7_Click(object sender, EventArgs e)
		{
			try
			{
				// Moving up pushes the current row onto next before taking the nearest row above
				// it.
				if (current != null) next.Push(current);
				current = prev.Pop();
				dataGridView1.FirstDisplayedCell = current.Cells[4];
			}
			catch (Exception ex) { ShowError(ex); }
			finally
			{
				button7.Enabled = prev.Count > 0;
				button8.Enabled = next.Count > 0;
			}
		}
		void button8_Click(object sender, EventArgs e)
		{
			try
			{
				// Moving down pushes the current row onto prev before taking the nearest row below
				// it.
				if (current != null) prev.Push(current);
				current = next.Pop();
				dataGridView1.FirstDisplayedCell = current.Cells[4];
			}
			catch (Exception ex) { ShowError(ex); }
			finally
			{
				button7.Enabled = prev.Count > 0;
				button8.Enabled = next.Count > 0;
			}
		}
		/// <summary>
		/// Builds dir/base(NN)ext, raising index until no file has that name.
		/// </summary>
		public static string GetFilePath(string dir, string name, int index, string ext)
		{
			// 保存するファイル名の作成
			string name1 = Regex.Match(name, @"^(.*?\\)?(?<name>.+?)(\s*\(\d+\))?(\..+?)?$").Groups["name"].Value;
			// {3:0#} pads to two digits: 1 gives "01" and 12 gives "12". So the base abc with
			// index 1 and .csv gives abc(01).csv, and abc(02).csv if that exists.
			string path1 = string.Format("{1}{0}{2}({3:0#}){4}", Path.DirectorySeparatorChar, dir, name1, index, ext);
			if (File.Exists(path1))
			{
				return GetFilePath(dir, name, ++index, ext);
			}
			return path1;
		}
		void textBox1_TextChanged(object sender, EventArgs e)
		{
			// True when the box still holds the last searched text. Searching is offered only
			// after an edit, and navigation only when there is no edit.
			bool searched = object.Equals(textBox1.Text, textBox1.Tag);
			button6.Enabled = !searched;
			button7.Enabled = searched && prev.Count > 0;
			button8.Enabled = searched && next.Count > 0;
		}
		void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (button6.Enabled && e.KeyCode == Keys.Return)
			{
				button6_Click(sender, e);
				textBox1.Focus();
				// SuppressKeyPress keeps Enter from reaching the text box after the search has
				// run.
				e.SuppressKeyPress = true;
			}
		}
		void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			try
			{
				DataGridView dataGrid = sender as DataGridView;
				// Only row-header cells are painted here. Every other cell keeps default painting.
				if (e.ColumnIndex < 0)
				{
					// 行ヘッダセル
					if (e.RowIndex < 0 || dataGrid != null && !dataGrid.Rows[e.RowIndex].IsNewRow)
					{
						int count = (dataGridView1.AllowUserToAddRows ? dataGrid.Rows.Count - 1 : dataGrid.Rows.Count);
						// The top-left cell shows the row count and each row shows its 1-based
						// number. For example, 1234 rows give "1,234" in the corner and "1" on the
						// first row, while a count of 0 gives empty text.
						int index = e.RowIndex < 0 ? count : e.RowIndex + 1;
						string text = index <= 0 ? string.Empty : index.ToString("#,0");
						// The background and borders are painted first, then the number is drawn
						// right-aligned inside a 2-pixel margin.
						e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
						Rectangle rect = e.CellBounds;
						rect.Inflate(-2, -2);
						TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font, rect, e.CellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
						e.Handled = true;
					}
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{
				if (e.RowIndex < 0) return;
				DataGridView dataGrid = sender as DataGridView;
				RecordData data = dataGrid.Rows[e.RowIndex].Cells[6].Value as RecordData;
				if (data == null) return;
				// Priority runs Flag 4 (dark gray, whole row), then Flag 3 (dim gray), then an
				// edited title in column 4 (orange), then column 5 (dark gray), and otherwise
				// black.
				e.CellStyle.ForeColor = (data.Flag == 4 ? Color.DarkGray :
					data.Flag == 3 ? Color.DimGray :
					e.ColumnIndex == 4 && !string.IsNullOrEmpty(data.NewTitle) ? Color.Orange :
					e.ColumnIndex == 5 ? Color.DarkGray : Color.Black);
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView2_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{
				if (e.RowIndex < 0) return;
				DataGridView dataGrid = sender as DataGridView;
				ReserveData data = dataGrid.Rows[e.RowIndex].Cells[9].Value as ReserveData;
				if (data == null) return;
				// Column 9 holds the ReserveData. History rows win over recording ones, and
				// recording over unchanged ones.
				e.CellStyle.ForeColor = data.IsView ? Color.DarkCyan : data.IsRecording ? Color.OrangeRed : data.IsUnchange ? Color.DimGray : Color.Black;
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			try
			{
				if (e.RowIndex < 0) return;
				DataGridView dataGrid = sender as DataGridView;
				RecordData data = dataGrid.Rows[e.RowIndex].Cells[6].Value as RecordData;
				if (data == null) return;
				// Only the new-title column is checked. Cancelling keeps the cell in edit mode
				// until the text passes RecordData.Validating.
				if (e.ColumnIndex == 4 && !RecordData.Validating(e.FormattedValue.ToString()))
				{
					Utilities.ExMessageBox.Show(this, string.Format("新しいタイトルに禁止文字が含まれています。\n\n「{0}」", RecordData.BanString), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					e.Cancel = true;
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			try
			{
				DataGridView dataGrid = sender as DataGridView;
				// Switches to cell selection and selects only the edited cell.
				// dataGridView1_SelectionChanged restores full-row selection once column 4 is no
				// longer being edited.
				dataGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
				foreach (DataGridViewCell cell in dataGrid.SelectedCells) cell.Selected = false;
				dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
				if (e.ColumnIndex == 4) dataGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (e.RowIndex < 0) return;
				DataGridView dataGrid = sender as DataGridView;
				DataGridViewRow row = dataGrid.Rows[e.RowIndex];
				RecordData data = row.Cells[6].Value as RecordData;
				if (data == null) return;

				if (e.ColumnIndex == 4)
				{
					string newTitle = row.Cells[4].Value.ToString();
					// Typing the original title back clears NewTitle, so the row no longer counts
					// as a title change.
					data.NewTitle = string.Equals(data.Title, newTitle) ? string.Empty : newTitle;
				}
				// Edits in column 0 or column 4 refresh the row through UpdateRecord.
				if (e.ColumnIndex == 0 || e.ColumnIndex == 4) UpdateRecord(e.RowIndex);
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (e.RowIndex < 0) return;
				DataGridView dataGrid = sender as DataGridView;
				DataGridViewRow row = dataGrid.Rows[e.RowIndex];
				ReserveData data = row.Cells[9].Value as ReserveData;
				if (data == null) return;

				if (e.ColumnIndex == 0)
				{
					// Column 0 is the active flag. Each toggle is sent to the device as a
					// SetReserve job, except for history rows, which only change locally.
					bool value = (bool)row.Cells[e.ColumnIndex].Value;
					data.IsActive = value;
					if (!data.IsView)
					{
						Diga.PushJob(new DigaClass.Job("SetReserve", 0x1101, data));
						SetVisible();
					}
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				DataGridView dataGrid = sender as DataGridView;
				// Only the focused grid reports its selection. While the worker is busy, the label
				// is left as is unless Alt is held.
				if (dataGrid.Focused && (!Diga.Worker.IsBusy || altKey))
				{
					toolStripStatusLabel1.Text = dataGrid.SelectedRows.Count == 0 ? string.Empty :
						string.Format(" ・{0:#,0} 件を選択", dataGrid.SelectedRows.Count);
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView1_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				DataGridView dataGrid = sender as DataGridView;
				dataGridView_SelectionChanged(sender, e);
				dataGrid.SelectionMode = (dataGrid.SelectedCells.Count > 0 && dataGrid.SelectedCells[0].IsInEditMode && dataGrid.SelectedCells[0].ColumnIndex == 4) ?
					DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView2_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				dataGridView_SelectionChanged(sender, e);
				// A Tag of true skips the sync. Null or false lets each reservation's IsSelected
				// follow its row.
				if (dataGridView2.Tag == null || (bool)dataGridView2.Tag == false)
				{
					// 選択行を予約リストと同期する
					foreach (DataGridViewRow row in dataGridView2.Rows)
					{
						ReserveData data = row.Cells[9].Value as ReserveData;
						if (data != null) data.IsSelected = row.Selected;
					}
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// Keys.Menu is the Alt key. Any key release clears the flag again.
				if (e.KeyCode == Keys.Menu) altKey = true;
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				altKey = false;
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView_SizeChanged(object sender, EventArgs e)
		{
			try
			{
				DataGridView dataGrid = sender as DataGridView;
				// Centres the picture box paired with the grid: pictureBox1 for dataGridView1 and
				// pictureBox2 for any other grid.
				PictureBox wait = dataGridView1.Equals(dataGrid) ? pictureBox1 : pictureBox2;
				int x = (dataGrid.Width - wait.Width) / 2;
				int y = (dataGrid.Height - wait.Height) / 2;
				wait.Location = new Point(x, y);
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView1_SizeChanged(object sender, EventArgs e)
		{
			try
			{
				dataGridView_SizeChanged(sender, e);
				DataGridView dataGrid = sender as DataGridView;
				// Columns 4 and 5 share the width left after 65 pixels and the other visible
				// columns, split 2:1. For example, a client width of 1000 with 335 pixels of other
				// columns gives w = 600, so column 4 is 400 and column 5 is 200.
				int w = dataGrid.ClientSize.Width - 65;
				foreach (DataGridViewColumn column in dataGrid.Columns)
				{
					if (column.Visible && column.Index != 4 && column.Index != 5) w -= column.Width;
				}
				dataGrid.Columns[4].Width = w * 2 / 3;
				dataGrid.Columns[5].Width = w / 3;
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView2_SizeChanged(object sender, EventArgs e)
		{
			try
			{
				DataGridView dataGrid = sender as DataGridView;
				dataGridView_SizeChanged(sender, e);
				// The same 2:1 split as in dataGridView1_SizeChanged, applied to columns 6 and 8.
				int w = dataGrid.ClientSize.Width - 65;
				foreach (DataGridViewColumn column in dataGrid.Columns)
				{
					if (column.Visible && column.Index != 6 && column.Index != 8) w -= column.Width;
				}
				dataGrid.Columns[6].Width = w * 2 / 3;
				dataGrid.Columns[8].Width = w / 3;
			}
			catch (Exception ex) { ShowError(ex); }
		}
		void dataGridView1_Sorted(object sender, EventArgs e)
		{
			try
			{
				// Sorting moves rows, so the stored matches no longer follow screen order. The
				// stacks are emptied instead.
				prev.Clear();
				next.Clear();
				current = null;

				// Clearing the Tag marks the text as not yet searched, and the call then
				// re-enables the search button and disables navigation.
				textBox1.Tag = null;
				textBox1_TextChanged(sender, e);
			}
			catch (Exception ex) { ShowError(ex); }
		}
	}
}
