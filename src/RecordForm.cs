/*
 * A fixed dialog for adding or editing one recording on a disc. The constructor takes the given
 * record, or a new one set to the current hour, and copies its date, station, title and length
 * into the controls. FormClosing writes them back only when the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DIGA録画予約アプリ
{
    /// <summary>ディスク情報のレコード（録画データ）の追加・編集ダイアログ</summary>
    public class RecordForm : Form
    {
        private DateTimePicker dateTimePickerDate;
        private TextBox textBoxStation;
        private TextBox textBoxTitle;
        private TextBox textBoxLength;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>編集中の録画データ（OK の時に書き込む）</summary>
        public RecordData Record { get; }

        /// <summary>新規のレコードを作成する</summary>
        /// <param name="owner">メインフォーム</param>
        public RecordForm(MainForm owner) : this(owner, null) { }

        /// <summary>レコードを編集する</summary>
        /// <param name="owner">メインフォーム</param>
        /// <param name="record">編集する録画データ（null の時は新規に作成する）</param>
        public RecordForm(MainForm owner, RecordData record)
        {
            InitializeComponent();

            Text = record == null ? "レコードの追加" : "レコードの編集";
            // A new record starts today at the current whole hour; for example, at 14:35 it gets
            // 14:00.
            Record = record ?? new RecordData { Date = DateTime.Today.AddHours(DateTime.Now.Hour) };

            DateTime date = Record.Date;
            // The picker throws on a value outside its range. So an earlier date is shown as today
            // and a later one as the maximum.
            dateTimePickerDate.Value = date < dateTimePickerDate.MinDate ? DateTime.Today : date > dateTimePickerDate.MaxDate ? dateTimePickerDate.MaxDate : date;
            textBoxStation.Text = Record.Station;
            textBoxTitle.Text = Record.Title;
            textBoxLength.Text = Record.Length;
        }

        // OK で閉じる時に入力内容を録画データに書き込む
        private void RecordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only OK writes back. Cancel leaves Record unchanged, and for an edit Record is the
            // caller's own object.
            if (DialogResult != DialogResult.OK) return;

            Record.Date = dateTimePickerDate.Value;
            Record.Station = textBoxStation.Text;
            Record.Title = textBoxTitle.Text;
            Record.Length = textBoxLength.Text;
        }

        /// <summary>コントロールの作成</summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            int y = 12;
            void AddLabel(string text)
            {
                Controls.Add(new Label { Text = text, Location = new Point(12, y + 3), AutoSize = true });
            }
            AnchorStyles topWide = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            AddLabel("録画日時");
            dateTimePickerDate = new DateTimePicker { Location = new Point(96, y), Size = new Size(160, 23), Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy/MM/dd HH:mm" };
            y += 30;
            AddLabel("放送局");
            textBoxStation = new TextBox { Location = new Point(96, y), Size = new Size(276, 23), Anchor = topWide };
            y += 30;
            AddLabel("番組名");
            textBoxTitle = new TextBox { Location = new Point(96, y), Size = new Size(276, 23), Anchor = topWide };
            y += 30;
            AddLabel("録画時間");
            textBoxLength = new TextBox { Location = new Point(96, y), Size = new Size(80, 23) };
            y += 40;

            AnchorStyles bottomRight = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(190, y), Size = new Size(88, 28), Anchor = bottomRight };
            buttonCancel = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(284, y), Size = new Size(88, 28), Anchor = bottomRight };

            Controls.AddRange(new Control[] { dateTimePickerDate, textBoxStation, textBoxTitle, textBoxLength, buttonOK, buttonCancel });

            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(384, y + 40);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            FormClosing += RecordForm_FormClosing;

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
