/*
 * Holds MainForm's shared static values: the EPG base address, read from app config with a
 * built-in fallback, the setting and reserve XML paths beside the executable, a wait image
 * resource and a Shift-JIS encoding.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DIGA録画予約アプリ
{
    public partial class MainForm : Form
    {
        public static string EpgDomain = System.Configuration.ConfigurationManager.AppSettings["EpgDomain"] ?? "https://www.tvkingdom.jp";
        private static string settingFilePath = Path.Combine(Application.StartupPath, "Setting.xml");
        private static string reserveFilePath = Path.Combine(Application.StartupPath, "Reserve.xml");
        private static Bitmap bitmap = Properties.Resources.wait;
        private static System.Text.Encoding ShiftJisEncoding = System.Text.Encoding.GetEncoding("Shift-JIS");
    } // class MainForm
} // namespace DIGA録画予約アプリ
