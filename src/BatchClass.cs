/*
 * Runs the application as a command-line batch job that fetches a recorder's recorded-program list
 * and saves it to a file. The constructor attaches to the parent console, parses the arguments
 * into the output settings, then prints either help or the parameters and looks up the named
 * recorder in Setting.xml. Run must be called afterwards: it logs in, queues two jobs and polls
 * the worker until they finish, then writes XML or delimited text. Progress events from the worker
 * share the progress, status and counter fields with the polling loop, which redraws a single
 * status line from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DIGA録画予約アプリ {
    
    /// <summary>
    /// Parsing, recorder lookup and event wiring all happen in the constructor, so a caller only
    /// constructs the object and then calls Run.
    /// </summary>
    public class BatchClass {

        #region バッチ機能

        // 指定したプロセスからコンソール アプリケーションに実行を委ねます。
        [DllImport("kernel32.dll")]
        static extern bool AttachConsole(uint dwProcessId);
        // フリーコンソールを行います。
        [DllImport("Kernel32.dll")]
        static extern bool FreeConsole();

        /// <summary>
        /// DIGA設定の格納されているファイルパス
        /// </summary>
        private static string filePath = Path.Combine(Application.StartupPath, "Setting.xml");

        /// <summary>
        /// DIGA設定
        /// </summary>
        public SettingRoot SettingRoot = new SettingRoot();

        /// <summary>
        /// DIGAのリスト
        /// </summary>
        public List<DigaClass> DigaList = new List<DigaClass>();

        /// <summary>
        /// DIGA
        /// </summary>
        public DigaClass Diga;

        /// <summary>
        /// DIGAの名前
        /// </summary>
        public string DigaName { get; set; } = string.Empty;

        /// <summary>
        /// 保存するフォルダパス
        /// </summary>
        public string Folder { get; set; } = string.Empty;

        /// <summary>
        /// 保存するファイル名
        /// </summary>
        public string FileName { get; set; } = string.Empty;

        /// <summary>
        /// 保存するファイルパス
        /// </summary>
        public string FilePath { 
            // Recomputed on every read, so it follows later changes to Folder or FileName, such as
            // the ones made at the end of Initialize.
            get { return Path.Combine(Folder, FileName); } 
        }

        /// <summary>
        /// 保存するファイル種類
        /// </summary>
        public string FileType { get; set; } = "CSV";

        /// <summary>
        /// ファイルにヘッダを付加するかどうか
        /// </summary>
        public bool Header { get; set; } = true;

        /// <summary>
        /// ファイルが存在する場合、上書きするかどうか
        /// </summary>
        public bool Overwrite { get; set; }

        /// <summary>
        /// パラメータにHelpが指定されているか
        /// </summary>
        public bool Help { get; set; }

        /// <summary>
        /// 処理でエラー発生
        /// </summary>
        public bool Error { get; set; }

        /// <summary>
        /// Last accepted percentage from the worker, kept between 0 and 100 by
        /// Worker_ProgressChanged and drawn by WriteStatus.
        /// </summary>
        private int progress;
        /// <summary>
        /// Last string UserState reported by the worker, padded to 120 columns when drawn.
        /// </summary>
        private string status = string.Empty;
        /// <summary>
        /// Tick count of the polling loop in Run, wrapped back to 0 after it passes 1000, used to
        /// pick the spinner character.
        /// </summary>
        private int counter;
        /// <summary>
        /// 120 dashes, the same width that WriteStatus pads the status text to.
        /// </summary>
        private string separator = new string('-', 120);

        #endregion

        #region 処理

        /// <summary>
        /// バッチのコンストラクタ
        /// </summary>
        public BatchClass(string[] args) {
            // Any failure outside argument parsing, for example while reading settings, is
            // reported as a console message instead of escaping the constructor.
            try {
                // Attach runs first so that help, parameters and errors written below reach the
                // console.
                Attach();

                try {
                    // A parsing exception, such as the same key given twice (e.g. "/d A -d B",
                    // which both become "d"), turns into Error and the help text.
                    Initialize(args);
                }
                catch {
                    Error = true;
                }

                // When help is shown, Diga stays null, so a later Run reports that the recorder
                // was not found.
                if (Help || Error) {
                    WriteHelp();
                } else {
                    WriteParameter();

                    Diga = GetDigaClass();
                    if (Diga != null) {
                        // Both are set before Run queues any job.
                        Diga.IsActive = true;
                        Diga.Timer.Enabled = false;
                    }
                }
            }
            catch (Exception ex) {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Runs on the finalizer thread at an unpredictable time. Removing a newly created delegate
        /// works because delegates compare equal by target and method.
        /// </summary>
        ~BatchClass() {
            if (this.Diga != null && this.Diga.Worker != null) {
                this.Diga.Worker.ProgressChanged -= new ProgressChangedEventHandler(Worker_ProgressChanged);
                this.Diga.Worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
            }
            FreeConsole();
        }

        /// <summary>
        /// バッチのアタッチ処理
        /// </summary>
        public void Attach() {
            // uint.MaxValue is the Win32 value for attaching to the parent process's console. If
            // that fails, nothing is redirected and the banner is skipped.
            if (AttachConsole(uint.MaxValue)) {
                // Output is re-encoded as Shift-JIS so the Japanese messages print correctly in
                // the console, and AutoFlush makes each line appear at once.
                Encoding sjis = Encoding.GetEncoding("Shift-JIS");
                StreamWriter stdout = new StreamWriter(Console.OpenStandardOutput(), sjis);
                stdout.AutoFlush = true;
                Console.SetOut(stdout);

                Console.Out.WriteLine();
                Console.Out.WriteLine();
                Console.Out.WriteLine("DIGA録画予約アプリ   --- 本体に録画済み番組のリストを取得・保存します。 ---");
                Console.Out.WriteLine(separator);
            }
        }

        /// <summary>
        /// バッチの実行処理
        /// </summary>
        public void Run() {
            try {
                if (Diga != null) {

                    //登録されたDigaにログイン
                    Diga.Login(Diga.Setting.CryptoPassword);

                    //スタンバイオンの要求
                    Diga.PushJob(new DigaClass.Job("Power", 0x1005, true));

                    //録画済み番組のリストの取得要求
                    Diga.PushJob(new DigaClass.Job("GetRecord", 0x3101, 1));

                    // Keeps polling while the worker is busy or while GetInAction("GetRecord")
                    // returns 8 or more. The 50 ms sleep and DoEvents pass between checks.
                    while ((Diga.Worker != null && Diga.Worker.IsBusy) || 
                            Diga.GetInAction("GetRecord") >= 8) {

                        // Lets pending window messages be handled while this thread waits.
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);

                        counter += 1;
                        // Wrapping at 1000 keeps the value small. The spinner depends only on
                        // counter / 10 modulo 4, so the wrap causes at most one irregular step.
                        if (counter > 1000) { counter = 0; }

                        WriteStatus();
                    }

                    Console.Out.WriteLine("録画済み番組のリストを取得完了しました。");

                    // The file is written only when the recorder reports no error. A clash with an
                    // existing file and Overwrite false returns early, but the finally block still
                    // prints the blank line.
                    if (!Diga.Status.IsError) {

                        if (File.Exists(FilePath)) {
                            Console.Out.WriteLine("同名のファイルが存在します。");
                            if (!Overwrite) { return; }
                        }

                        // The lower-cased FileType without a leading dot, e.g. "CSV" becomes
                        // "csv", is what selects XML versus delimited output in WriteFile.
                        WriteFile(FilePath, Diga.RecordList, FileType.ToLower().TrimStart('.'), Header, false);

                        Console.Out.WriteLine("ファイルの保存を完了しました。");
                    }
                } else {
                    // Reached when the constructor printed help or no registered name matched. The
                    // catch below prints this message.
                    throw new Exception("指定されたDIGAの情報が見つかりませんでした。");
                }
            }
            catch (Exception ex) {
                ShowError(ex);
            }
            finally {
                Console.Out.WriteLine();
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="args"></param>
        private void Initialize(string[] args) {
            //引数を解析
            Dictionary<string, string> dic = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++) {
                // Only arguments starting with "/" or "-" become keys, and the following argument
                // is taken as the value even if it is itself an option. "/overwrite /help" gives
                // overwrite the value "/help", which leaves Overwrite false.
                Match match = Regex.Match(args[i], @"^[\/-](?<option>.+?)$");
                if (match.Success) {
                    string key = match.Groups["option"].Value.ToLower();
                    string value = (i + 1 < args.Length) ? args[i + 1].Trim('"') : string.Empty;
                    // Dictionary.Add throws on a duplicate key, which the constructor turns into
                    // Error.
                    dic.Add(key, value);
                }
            }

            //辞書にしたがって各変数を初期化
            foreach (KeyValuePair<string, string> pair in dic) {
                switch (pair.Key) {
                    case "diga":
                    case "d":
                        DigaName = pair.Value;
                        break;
                    case "folder":
                    case "f":
                        // Path takes priority: when path or p is present, folder and name are
                        // ignored whatever their order.
                        if (dic.ContainsKey("path") || dic.ContainsKey("p")) { break; }
                        Folder = pair.Value;
                        break;
                    case "name":
                    case "n":
                        if (dic.ContainsKey("path") || dic.ContainsKey("p")) { break; }
                        FileName = pair.Value;
                        break;
                    case "path":
                    case "p":
                        Folder = Path.GetDirectoryName(pair.Value);
                        FileName = Path.GetFileName(pair.Value);
                        break;
                    case "type":
                    case "t":
                        FileType = pair.Value;
                        break;
                    case "header":
                    case "h":
                        // Anything other than "false" or "f", including an empty value, leaves
                        // Header true.
                        Header = !(string.Equals(pair.Value.ToLower(), "false") || string.Equals(pair.Value.ToLower(), "f"));
                        break;
                    case "overwrite":
                    case "o":
                        // Only "true" or "t" enable overwriting. Any other value, or none, leaves
                        // it false.
                        Overwrite = string.Equals(pair.Value.ToLower(), "true") || string.Equals(pair.Value.ToLower(), "t");
                        break;
                    case "help":
                    case "?":
                        Help = true;
                        break;
                    default:
                        break;
                }
            }

            //ヘルプ、パラメータの指定がない場合は、エラーを起こしヘルプの表示を行わせる
            if (!Help && args.Length <= 1) { Error = true; }

            //ファイルの保存先のフォルダが指定されていない場合は、既定値をセット
            if (string.IsNullOrEmpty(Folder)) {
                Folder = Path.Combine(Application.StartupPath, "RecordList");
                // Falls back to the startup folder when the RecordList subfolder does not exist.
                if (!Directory.Exists(Folder)) { Folder = Application.StartupPath; }
            }

            //ファイルの保存先のファイル名が指定されていない場合は、既定値をセット
            if (string.IsNullOrEmpty(FileName) || string.Equals(FileName.ToLower(), "auto")) {
                // The base name is the recorder name in square brackets, the current date as
                // yyyy-MM-dd, and a trailing space. GetFilePath receives it together with 1 and
                // the extension, and only the file-name part of its result is kept.
                string fileBase = string.Format("[{0}] {1:yyyy-MM-dd} ", DigaName, DateTime.Now);
                string fileExt = string.Format(".{0}", FileType.ToLower().TrimStart('.'));
                string fileFull = MainForm.GetFilePath(Folder, fileBase, 1, fileExt);
                FileName = Path.GetFileName(fileFull);
            }
            //ファイルの保存先のファイル拡張子を判定し、ファイルの種類に反映する
            else if (string.IsNullOrEmpty(Path.GetExtension(FileName))) {
                // A name without an extension gets one from FileType, e.g. "list" with type "tsv"
                // becomes "list.tsv".
                string fileExt = string.Format(".{0}", FileType.ToLower().TrimStart('.'));
                FileName = Path.ChangeExtension(FileName, fileExt);
            } else {
                string ext = Path.GetExtension(FileName);
                // An explicit extension overrides /type, e.g. "out.xml" sets FileType to "XML".
                FileType = ext.ToUpper().TrimStart('.');
            }
        }

        /// <summary>
        /// ファイルを作成する
        /// </summary>
        public void WriteFile(string file, List<RecordData> list, string ext, bool header, bool status) {
            // The format choice comes from the ext parameter, but the delimiter below comes from
            // the file's own extension.
            if (ext.EndsWith("xml")) {
                //xmlとして保存する
                RecordData.Serialize(file, list);
            } else {
                //拡張子から区切り文字を決定し、ファイルを保存する
                string delimiter = Path.GetExtension(file).ToLower().EndsWith("csv") ? "," : "\t";
                // Any non-XML extension other than csv, such as txt or tsv, gets a tab delimiter.
                RecordData.WriteFile(file, list, delimiter, header, status);
            }
        }

        /// <summary>
        /// パラメータの表示
        /// </summary>
        private void WriteParameter() {
            Console.Out.WriteLine("Diga     \t : {0}", DigaName);
            Console.Out.WriteLine("Folder   \t : {0}", Folder);
            Console.Out.WriteLine("FileName \t : {0}", FileName);
            Console.Out.WriteLine("FileType \t : {0}", FileType.ToUpper().TrimStart('.'));
            //xmlでない場合は、ヘッダ出力の有無を表示
            if(!FileType.ToLower().EndsWith("xml")) { Console.Out.WriteLine("Header   \t : {0}", Header); }
            Console.Out.WriteLine("Overwrite\t : {0}", Overwrite);
            Console.Out.WriteLine(separator);
        }

        /// <summary>
        /// 処理状況の表示
        /// </summary>
        private void WriteStatus() {
            // Remembers the current row so the cursor can return to column 0 afterwards, letting
            // each call overwrite the same line.
            int top = Console.CursorTop;
            Console.CursorVisible = false;
            char[] array = new[] { '／', '―', '＼', '｜' };
            // The character changes every 10 ticks, e.g. counter 25 gives 25/10 % 4 = 2, the third
            // symbol.
            Console.Out.Write(array[(counter / 10) % 4]);
            // The percentage is right-aligned in four columns, e.g. 7 prints as "   7%".
            Console.Out.Write("{0, 4:d0}%", this.progress);
            Console.Out.Write(" ");
            Console.Out.Write(status.PadRight(120));
            Console.SetCursorPosition(0, top);
            Console.CursorVisible = true;
        }

        /// <summary>
        /// ヘルプの表示
        /// </summary>
        private void WriteHelp() {
            Console.Out.WriteLine(" ・/diga      [-d] \t: 対象のDIGAの登録名称を指定します。[必須]");
            Console.Out.WriteLine(" ・/path      [-p] \t: 保存するファイルのパスを指定します。[優先]");
            Console.Out.WriteLine(" ・/folder    [-f] \t: ファイルを保存するフォルダを指定します。[既定: .\\RecordList]");
            Console.Out.WriteLine(" ・/name      [-n] \t: 保存するファイルの名称を指定します。[既定: Auto]");
            Console.Out.WriteLine(" ・/type      [-t] \t: 保存するファイルの種類を指定します。[既定: CSV]");
            Console.Out.WriteLine(" ・/header    [-h] \t: ファイルにヘッダを付加するか指定します。[既定: True] ※ XML以外");
            Console.Out.WriteLine(" ・/overwrite [-o] \t: ファイルが存在する場合、上書きするか指定します。[既定: False]");
            Console.Out.WriteLine(separator);
            Console.Out.WriteLine(" 例：DIGA録画予約アプリ.exe /diga \"DMR-BWT500\" /name Auto /header False");
            Console.Out.WriteLine();
        }

        /// <summary>
        /// DIGAの情報を取得する
        /// </summary>
        /// <returns></returns>
        private DigaClass GetDigaClass() {
            //1) 保存されたDIGAの設定を取得
            if (File.Exists(filePath)) {
                // Without a settings file the empty SettingRoot is kept, so no name matches and
                // null is returned.
                SettingRoot = SettingRoot.Deserialize(filePath);
                SettingRoot.SetChannel();
                SettingRoot.List.Sort();
            }

            //2) DIGAがすでに登録されていないかチェック
            foreach (SettingData stg in SettingRoot.List) {
                // The comparison is exact and case-sensitive, and the first match in sorted order
                // wins.
                if (string.Equals(stg.Name, DigaName)) {
                    //3) 接続処理(DIGAクラスを作成)
                    DigaClass diga = new DigaClass(null, stg);
                    //BKWorkerの初期化
                    diga.Worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
                    // The handlers are attached before the object is returned, so progress from
                    // the jobs queued in Run is shown.
                    diga.Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
                    return diga;
                }
            }
            return null;
        }

        /// <summary>
        /// BGWorkerのイベント：進捗を更新する
        /// </summary>
        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            try {
                // Percentages outside 0 to 100 are ignored, and the previous value stays on
                // screen.
                if (0 <= e.ProgressPercentage && e.ProgressPercentage <= 100) {
                    this.progress = e.ProgressPercentage;
                }
                // Only a UserState of exactly type string replaces the status text. Other objects
                // leave it unchanged.
                if (e.UserState != null && e.UserState.GetType().Equals(typeof(string))) {
                    this.status = e.UserState.ToString();
                }

                WriteStatus();
            }
            catch (Exception ex) {
                ShowError(ex);
            }
        }

        /// <summary>
        /// BGWorkerのイベント：処理の終了
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            try {
                if (e.Error != null) {
                    // The worker's exception is rethrown only so that the catch below prints its
                    // message. The Run loop still ends through its own condition.
                    throw e.Error;
                }
            }
            catch (Exception ex) {
                ShowError(ex);
            }
        }

        /// <summary>
        /// エラー発生時にメッセージを表示する
        /// </summary>
        /// <param name="ex"></param>
        public void ShowError(Exception ex) {
            // Only the message is written, without the stack trace or exception type.
            Console.Out.WriteLine(ex.Message);
        }

        #endregion

    }

}
