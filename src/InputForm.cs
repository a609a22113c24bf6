/*
 * A fixed dialog that renames a file or folder. It is given the original path and, optionally, a
 * disc title. On show it preselects the name without its extension. The title button turns the
 * title into a usable name. When closing with OK, names that are empty, contain banned characters,
 * or are a dot name are refused. FilePath then yields the new path in the same folder, adding the
 * old extension to a file name typed without one.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DIGA録画予約アプリ
{
    /// <summary>ファイル・フォルダの名前の変更ダイアログ</summary>
    public class InputForm : Form
    {
        /// <summary>ファイル名に使用できない文字</summary>
        private static readonly char[] invalidChars = "\\/:*?\"<>|".ToCharArray().Union(Path.GetInvalidFileNameChars()).ToArray();

        private TextBox textBoxName;
        private Button buttonTitle;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>元のパス</summary>
        private string filePath = string.Empty;
        /// <summary>元のパスがファイルか（設定した時点で判定する。OK 後に移動されても変わらない）</summary>
        private bool isFile;
        private string title = string.Empty;

        /// <summary>ファイルかフォルダのフルパス（設定: 元のパス、取得: 同じフォルダの新しい名前のパス）</summary>
        public string FilePath
        {
            // Returns the new name in the original's folder. A path with no directory part becomes
            // an empty string here, so the result is just the name.
            get { return Path.Combine(Path.GetDirectoryName(filePath) ?? string.Empty, FileName); }
            set
            {
                filePath = value ?? string.Empty;
                // isFile is fixed at this point. A folder or a path that does not exist counts as
                // not a file, so no extension is added later.
                isFile = File.Exists(filePath);
                textBoxName.Text = Path.GetFileName(filePath);
            }
        }

        /// <summary>ディスクのタイトル（設定するとタイトルを名前に使用できる）</summary>
        public string Title
        {
            get { return title; }
            set
            {
                title = value ?? string.Empty;
                // A title made only of spaces leaves the title button disabled.
                buttonTitle.Enabled = title.Trim().Length > 0;
            }
        }

        /// <summary>新しい名前（ファイルで拡張子が無い時は元の拡張子を付ける）</summary>
        public string FileName
        {
            get
            {
                string name = textBoxName.Text.Trim();
                // For example, with original show.xml, typing disc gives disc.xml, while typing
                // disc.txt stays disc.txt.
                if (isFile && string.IsNullOrEmpty(Path.GetExtension(name))) name += Path.GetExtension(filePath);
                return name;
            }
        }

        /// <summary>コンストラクタ</summary>
        public InputForm()
        {
            InitializeComponent();
        }

        // 拡張子を除いた部分を選択する
        private void InputForm_Shown(object sender, EventArgs e)
        {
            textBoxName.Focus();
            // For a file, only the part before the extension is selected, so typing keeps the
            // extension. Math.Min keeps the selection within the current text.
            int length = isFile ? Path.GetFileNameWithoutExtension(filePath).Length : textBoxName.Text.Length;
            textBoxName.Select(0, Math.Min(length, textBoxName.Text.Length));
        }

        // タイトルを名前にする（使用できない文字は "_"）
        private void buttonTitle_Click(object sender, EventArgs e)
        {
            // Each character not allowed in a file name becomes an underscore. For example, A/B:C
            // becomes A_B_C.
            string name = new string(title.Trim().Select(c => invalidChars.Contains(c) ? '_' : c).ToArray());
            textBoxName.Text = isFile ? name + Path.GetExtension(filePath) : name;
            textBoxName.Focus();
            textBoxName.Select(0, name.Length);
        }

        // OK の時は名前を確認する
        private void InputForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, or closing the window, skips the check.
            if (DialogResult != DialogResult.OK) return;

            string name = textBoxName.Text.Trim();
            // The dot and double-dot names are refused because they name the current and the
            // parent folder.
            if (name.Length == 0 || name.IndexOfAny(invalidChars) >= 0 || name == "." || name == "..")
            {
                Utilities.ExMessageBox.Show(this, string.Format("名前が空か、使用できない文字が含まれています。\n\n「{0}」", "\\/:*?\"<>|"),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cancelling the close keeps the dialog open so the name can be corrected.
                e.Cancel = true;
            }
        }

        /// <summary>コントロールの作成</summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            Controls.Add(new Label { Text = "新しい名前", Location = new Point(12, 15), AutoSize = true });
            textBoxName = new TextBox { Location = new Point(96, 12), Size = new Size(376, 23), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };

            AnchorStyles bottomLeft = AnchorStyles.Bottom | AnchorStyles.Left;
            AnchorStyles bottomRight = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonTitle = new Button { Text = "タイトルを使用", Location = new Point(96, 48), Size = new Size(110, 28), Anchor = bottomLeft, Enabled = false };
            buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(290, 48), Size = new Size(88, 28), Anchor = bottomRight };
            buttonCancel = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(384, 48), Size = new Size(88, 28), Anchor = bottomRight };
            buttonTitle.Click += buttonTitle_Click;

            Controls.AddRange(new Control[] { textBoxName, buttonTitle, buttonOK, buttonCancel });

            Text = "名前の変更";
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(484, 88);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Shown += InputForm_Shown;
            FormClosing += InputForm_FormClosing;

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
