/*
 * Starts the app as a Windows Forms UI when no arguments are given, or as a command-line batch run
 * through BatchClass. On either path, an exception ends in an error message box. On the UI thread
 * the app then exits, and for unhandled exceptions elsewhere the process exits. ShowInfo and
 * ShowHelp build version, disclaimer and help text. When no form is passed, they try AttachText
 * first. AttachText writes to the parent console only when the parent process is cmd. Otherwise
 * the text falls back to a message box.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace DIGA録画予約アプリ
{
  static class Program
  {
    /// <summary>
    /// The process name follows the executable file name, and it serves as the caption for every
    /// message box here.
    /// </summary>
    public static string Title { get { return Process.GetCurrentProcess().ProcessName; } }

    [DllImport("kernel32.dll")]
    private static extern bool AttachConsole(uint dwProcessId);
    [DllImport("Kernel32.dll")]
    private static extern bool AllocConsole();
    [DllImport("Kernel32.dll")]
    private static extern bool FreeConsole();

    /// <summary>デバッグ版かどうか</summary>
    public static bool IsDebug = false;
    /// <summary>ディスク一覧のレポートを表示できるか（ReportViewer が読み込めたか）</summary>
    public static bool IsReport = true;
    /// <summary>Dpi</summary>
    public static double DpiRate = 1;

    /// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      // Registered first, so exceptions from both the UI and batch paths, including other threads,
      // reach the handler.
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
      try
      {
        if (args == null || args.Length < 1)
        {
          Application.EnableVisualStyles();
          Application.SetCompatibleTextRenderingDefault(false);
          // UI-thread exceptions raised inside Application.Run come here instead of the domain
          // handler.
          Application.ThreadException += Application_ThreadException;

          Application.Run(new MainForm());
          return;
        }

        // No form is created in batch mode, and Run is skipped when the parsed arguments asked for
        // help or were invalid.
        BatchClass batch = new BatchClass(args);
        if (!batch.Help && !batch.Error) { batch.Run(); }
      }
      catch (Exception ex) { Utilities.ExMessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error); }
    } // Main(string[] args)

    /// <summary>
    /// CurrentDomain.UnhandledException イベント
    /// </summary>
    /// <param name="sender">オブジェクト</param>
    /// <param name="e">ハンドラ</param>
    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      // Whether the message box succeeds or the rethrow propagates, the finally block ends the
      // process with exit code 1.
      try { Utilities.ExMessageBox.Show(((Exception)e.ExceptionObject).Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error); throw (Exception)e.ExceptionObject; }
      finally { Environment.Exit(1); }
    } // CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)

    /// <summary>
    /// Application.ThreadException イベント
    /// </summary>
    /// <param name="sender">オブジェクト</param>
    /// <param name="e">ハンドラ</param>
    static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
      try { Utilities.ExMessageBox.Show(e.Exception.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error); }
      finally { Application.Exit(); }
    } // Application_ThreadException(object sender, ThreadExceptionEventArgs e)

    /// <summary>著作権/免責</summary>
    public static bool ShowInfo(Form form)
    {
      Version ver = Environment.OSVersion.Version;
      // With major 6 and minor 2 this gives 79 dashes. Minor is tested on its own, so version 10.0
      // gives 75.
      string line = new string('-', ver.Major >= 6 && ver.Minor >= 2 ? 79 : 75) + "\n";

      string s1 = "「" + Application.ProductName + "」  - Version " + Application.ProductVersion + (IsDebug ? " (Debug)" : " (Release)") + "\n" + line;

      string s2 = "・このアプリの著作権は、作者である 'sample.dev' が保有しています。\n\n";
      s2 += "・このアプリを使用したことによって生じたすべての障害・損害・";
      s2 += "不具合等に関して、作者は一切の責任を負いません。\n";

      // A non-null form always gets the message box. With a null form, console output is tried
      // first, and the box is shown only if AttachText returns false.
      if (form != null || !AttachText("\n\n" + s1 + s2))
      {
        string c = Application.ProductName + "  - 著作権および免責事項";
        Utilities.ExMessageBox.Show(form, s1 + "\n" + s2, c, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      return true;
    }

    public static bool ShowHelp(Form form)
    {
      Version ver = Environment.OSVersion.Version;
      // Same rule as ShowInfo, but with 80 dashes for the wider help layout.
      string line = new string('-', ver.Major >= 6 && ver.Minor >= 2 ? 80 : 75) + "\n";

      string s1 = "「" + Application.ProductName + "」  - Version " + Application.ProductVersion + (IsDebug ? " (Debug)" : " (Release)") + "\n" + line;

      string s2 = "【 Panasonic DIGA を制御するアプリです。】\n";
      s2 += "(DMR-BWT500などDIGA MANAGERが使用できる機種が対象です。)\n\n";
      s2 += "・DIGA本体で録画やダビングなど操作中には、";
      s2 += "本アプリでの番組・録画一覧の取得などの操作を避けて下さい。\n\n";
      s2 += "・本アプリでレコードのタイトル変更、削除操作が可能ですが、";
      s2 += "予期せぬ動作が発生しても作者は責任を負いません。自己責任で使用して下さい。\n";
      s2 = s2 + line + "\n";

      s2 += "※ コマンドライン オプション/パラメータが使用できます。";
      s2 += " 詳細は、コンソールから /help 若しくは /? を指定してコマンドライン・ヘルプを参照して下さい。";

      if (form != null || !AttachText("\n\n" + s1 + s2))
      {
        string c = Application.ProductName + "  - ヘルプ";
        Utilities.ExMessageBox.Show(form, s1 + "\n" + s2, c, MessageBoxButtons.OK, MessageBoxIcon.Question);
      }
      return true;
    }

    public static bool AttachText(string text)
    {
      try
      {
        // Gets the parent process id from this process's Creating Process Id counter instance,
        // named by Title. Any failure, such as a missing counter or a parent that has exited,
        // reaches the catch and returns false.
        using (var o = new PerformanceCounter("Process", "Creating Process Id", Title))
          if (Regex.Match(Process.GetProcessById((int)o.RawValue).ProcessName,
            "^Cmd$", RegexOptions.IgnoreCase).Success)
          {
            /*
            * 親プロセスがコマンド プロンプトの時は、親のコンソールへ Console.WriteLine()で
            *  出力する。
            */
            AttachConsole(uint.MaxValue);
            // uint.MaxValue is the Win32 value for the parent's console, so the text appears in
            // the cmd window that launched the app.
            Console.WriteLine(text);

            FreeConsole(); return true;
          }
          else { return false; }
      }
      catch { return false; }
    }
  } // class Program
} // namespace DIGA録画予約アプリ
