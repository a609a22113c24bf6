/*
 * Edits one reservation in a resizable dialog, filled from the main form's recorder lists of
 * stations and recording modes. The constructor copies the reservation into the controls and
 * supplies defaults where values are missing. FormClosing writes the controls back only when the
 * dialog is closed with the record or view button, which return Yes and No. The same object is
 * edited in place and returned by GetReserve.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Station = DIGA録画予約アプリ.DigaClass.Station;
using Mode = DIGA録画予約アプリ.DigaClass.Mode;

namespace DIGA録画予約アプリ
{
    /// <summary>録画予約・試聴予約の編集ダイアログ</summary>
    public class ReserveForm : Form
    {
        // 曜日のチェックボックスに対応する HTMLフォームの曜日名
        private static readonly string[] weekNames = { "cSUN", "cMON", "cTUE", "cWED", "cTHU", "cFRI", "cSAT" };
        /// <summary>
        /// Each label matches weekNames in the same order, so index i links a checkbox to its name.
        /// </summary>
        private static readonly string[] weekTexts = { "日", "月", "火", "水", "木", "金", "土" };

        /// <summary>編集対象の予約データ</summary>
        private readonly ReserveData data;

        private TextBox textBoxTitle;
        private ComboBox comboBoxStation;
        private ComboBox comboBoxMode;
        private DateTimePicker dateTimePickerDate;
        private DateTimePicker dateTimePickerStart;
        private DateTimePicker dateTimePickerEnd;
        private CheckBox[] checkBoxWeeks;
        private CheckBox checkBoxActive;
        private TextBox textBoxInfo;
        private Button buttonRecord;
        private Button buttonView;
        private Button buttonCancel;

        /// <summary>コンストラクタ</summary>
        /// <param name="owner">メインフォーム</param>
        /// <param name="data">編集する予約データ（null の時は新規に作成する）</param>
        /// <param name="isNew">新規の予約か否か</param>
        public ReserveForm(MainForm owner, ReserveData data, bool isNew)
        {
            InitializeComponent();

            DigaClass diga = owner.Diga;
            // A null reservation is replaced by a new ReserveData for this recorder.
            this.data = data ?? new ReserveData(diga);
            Text = isNew ? "新規予約" : "予約の変更";

            // 放送局の一覧（全チャンネルの局）
            if (diga != null && diga.ChannelList != null)
            {
                // The stations of every channel go into one list, in channel order.
                foreach (var channel in diga.ChannelList)
                    foreach (var station in channel.StationList) comboBoxStation.Items.Add(station);
            }
            // Items are matched by display text, so the station is found by name even when it is a
            // different object. With no match, the next line picks the first station.
            comboBoxStation.SelectedItem = FindItem(comboBoxStation, this.data.Station == null ? null : this.data.Station.Name);
            if (comboBoxStation.SelectedIndex < 0 && comboBoxStation.Items.Count > 0) comboBoxStation.SelectedIndex = 0;

            // 録画モードの一覧（既定は DR）
            if (diga != null && diga.ModeList != null)
            {
                foreach (var mode in diga.ModeList) comboBoxMode.Items.Add(mode);
            }
            // A new reservation starts with DR. An existing one keeps its mode by name, falling
            // back to DR and then to the first item.
            comboBoxMode.SelectedItem = (isNew ? null : FindItem(comboBoxMode, this.data.Mode == null ? null : this.data.Mode.Name))
                ?? FindItem(comboBoxMode, "DR");
            if (comboBoxMode.SelectedIndex < 0 && comboBoxMode.Items.Count > 0) comboBoxMode.SelectedIndex = 0;

            // 日時（未設定の時は次の正時から1時間）
            DateTime start = this.data.Start, end = this.data.End;
            // MinValue marks an unset start. For example, opened at 14:35, the start becomes 15:00
            // today and the end 16:00.
            if (start == DateTime.MinValue)
            {
                start = DateTime.Today.AddHours(DateTime.Now.Hour + 1);
                end = start.AddHours(1);
            }
            dateTimePickerDate.Value = start.Date;
            dateTimePickerStart.Value = start;
            // An end earlier than the start is shown as the start.
            dateTimePickerEnd.Value = end < start ? start : end;

            textBoxTitle.Text = this.data.Title;
            // A title that cannot be changed is shown but locked, and FormClosing does not write
            // it back.
            textBoxTitle.Enabled = !this.data.IsUnchange;
            // Each day box is ticked when the reservation's Weeks holds its name.
            for (int i = 0; i < weekNames.Length; i++) checkBoxWeeks[i].Checked = this.data.Weeks.Contains(weekNames[i]);
            checkBoxActive.Checked = this.data.IsActive;

            // EPG の番組情報（読み取り専用）
            var infos = new[] { this.data.Genre, this.data.Overview, this.data.Detail }.Where(s => !string.IsNullOrEmpty(s)).ToArray();
            // Empty parts are dropped and the rest are joined by a blank line. Line breaks are
            // normalised so that a lone LF becomes CRLF for the TextBox.
            textBoxInfo.Text = string.Join("\r\n\r\n", infos).Replace("\r\n", "\n").Replace("\n", "\r\n");
            textBoxInfo.Visible = infos.Length > 0;
            // With no EPG text, the box is hidden and the form shrinks so the bottom-anchored
            // buttons move up to where the box began.
            if (infos.Length == 0) ClientSize = new Size(ClientSize.Width, textBoxInfo.Top + 44);
            // Set after any shrink, so the form can be enlarged but not made smaller than its
            // opening size.
            MinimumSize = Size;
        }

        /// <summary>編集した予約データを取得する（キャンセル時は未変更のデータ）</summary>
        /// <returns>予約データ</returns>
        public ReserveData GetReserve()
        {
            // Returns the object passed in or created in the constructor, edited in place.
            return data;
        }

        // 表示名が一致する項目を探す
        private static object FindItem(ComboBox comboBox, string name)
        {
            // Returns null when no item's text equals name, including when name is null.
            foreach (object item in comboBox.Items)
                if (string.Equals(item.ToString(), name)) return item;
            return null;
        }

        // 録画予約・試聴予約で閉じる時に入力内容を予約データに書き込む
        private void ReserveForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the record (Yes) and view (No) buttons save. Cancel, or closing the window,
            // returns without changes.
            if (DialogResult != DialogResult.Yes && DialogResult != DialogResult.No) return;

            // An empty station or mode list leaves nothing selected, so the close is blocked with
            // a warning.
            if (!(comboBoxStation.SelectedItem is Station station) || !(comboBoxMode.SelectedItem is Mode mode))
            {
                Utilities.ExMessageBox.Show(this, "放送局と録画モードを選択してください。", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

            DateTime date = dateTimePickerDate.Value.Date;
            // Start and end take only the hour and minute from their pickers, and the day from the
            // date picker.
            DateTime start = date.AddHours(dateTimePickerStart.Value.Hour).AddMinutes(dateTimePickerStart.Value.Minute);
            DateTime end = date.AddHours(dateTimePickerEnd.Value.Hour).AddMinutes(dateTimePickerEnd.Value.Minute);
            // For example, 23:30 to 00:30 gives an end at 00:30 on the following day.
            if (end < start) end = end.AddDays(1);  // 終了が開始より前なら翌日

            // A title that cannot be changed is left as it was.
            if (!data.IsUnchange) data.Title = textBoxTitle.Text;
            data.Station = station;
            data.Mode = mode;
            data.Start = start;
            data.End = end;

            // 曜日の指定が変わった時だけ繰り返し情報を作り直す
            var weeks = weekNames.Where((w, i) => checkBoxWeeks[i].Checked).ToList();
            // The old Weeks is filtered through weekNames, so its order and any names not in
            // weekNames are ignored. An unchanged selection keeps the existing Weeks.
            if (!weeks.SequenceEqual(weekNames.Where(w => data.Weeks.Contains(w)))) data.Weeks = weeks;

            data.IsActive = checkBoxActive.Checked;
            // IsView records which button closed the dialog: No means a viewing reservation, Yes a
            // recording one.
            data.IsView = (DialogResult == DialogResult.No);
        }

        /// <summary>コントロールの作成</summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            int y = 12;
            Label AddLabel(string text, int top)
            {
                var label = new Label { Text = text, Location = new Point(12, top + 3), AutoSize = true };
                Controls.Add(label);
                return label;
            }

            // 番組名
            AddLabel("番組名", y);
            textBoxTitle = new TextBox { Location = new Point(96, y), Size = new Size(372, 23), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            y += 30;

            // 放送局・録画モード
            AddLabel("放送局", y);
            comboBoxStation = new ComboBox { Location = new Point(96, y), Size = new Size(180, 23), DropDownStyle = ComboBoxStyle.DropDownList };
            var labelMode = AddLabel("モード", y);
            labelMode.Left = 290;
            comboBoxMode = new ComboBox { Location = new Point(348, y), Size = new Size(120, 23), DropDownStyle = ComboBoxStyle.DropDownList };
            y += 30;

            // 日付・開始・終了
            AddLabel("日付", y);
            dateTimePickerDate = new DateTimePicker { Location = new Point(96, y), Size = new Size(130, 23), Format = DateTimePickerFormat.Short };
            y += 30;
            AddLabel("時間", y);
            dateTimePickerStart = new DateTimePicker { Location = new Point(96, y), Size = new Size(80, 23), Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true };
            var labelTo = AddLabel("～", y);
            labelTo.Left = 182;
            dateTimePickerEnd = new DateTimePicker { Location = new Point(206, y), Size = new Size(80, 23), Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true };
            y += 30;

            // 繰り返し（曜日）
            AddLabel("繰り返し", y);
            checkBoxWeeks = new CheckBox[weekTexts.Length];
            for (int i = 0; i < weekTexts.Length; i++)
            {
                checkBoxWeeks[i] = new CheckBox { Text = weekTexts[i], Location = new Point(96 + i * 46, y), Size = new Size(44, 23) };
                Controls.Add(checkBoxWeeks[i]);
            }
            y += 30;

            // 有効・無効
            checkBoxActive = new CheckBox { Text = "有効", Location = new Point(96, y), AutoSize = true };
            y += 30;

            // EPG の番組情報
            textBoxInfo = new TextBox
            {
                Location = new Point(12, y),
                Size = new Size(456, 358 - y),
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            };

            // ボタン
            AnchorStyles bottomRight = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonRecord = new Button { Text = "録画予約", DialogResult = DialogResult.Yes, Location = new Point(192, 368), Size = new Size(88, 28), Anchor = bottomRight };
            buttonView = new Button { Text = "試聴予約", DialogResult = DialogResult.No, Location = new Point(286, 368), Size = new Size(88, 28), Anchor = bottomRight };
            buttonCancel = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(380, 368), Size = new Size(88, 28), Anchor = bottomRight };

            Controls.AddRange(new Control[] { textBoxTitle, comboBoxStation, comboBoxMode, dateTimePickerDate, dateTimePickerStart, dateTimePickerEnd,
                checkBoxActive, textBoxInfo, buttonRecord, buttonView, buttonCancel });

            // フォーム
            AcceptButton = buttonRecord;
            CancelButton = buttonCancel;
            ClientSize = new Size(480, 408);
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            FormClosing += ReserveForm_FormClosing;

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
