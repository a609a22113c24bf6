/*
 * Wraps MessageBox.Show so that callers can pass an owner that may be null, and optionally a
 * default button. The shorter owner overload forwards to the full one.
 */
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// メッセージボックス（所有者の有無・既定ボタンの指定をまとめる）
    /// </summary>
    public static class ExMessageBox
    {
        /// <summary>所有者なしでメッセージを表示する</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>所有者を指定してメッセージを表示する（所有者は null 可）</summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The first button is used as the default.
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>所有者と既定ボタンを指定してメッセージを表示する</summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // A null owner falls back to the overload without an owner, so callers may pass null
            // freely.
            if (owner == null) return MessageBox.Show(text, caption, buttons, icon, defaultButton);
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}
