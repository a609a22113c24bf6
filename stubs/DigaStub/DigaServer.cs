// DIGA 録画機 (ウェブ操作画面) と EPG ウェブサイト (番組表) の代替サーバー (stubs)。
// 実機やサイトを作り直すものではない: 本プログラムの正規表現が読む形の HTML を、状態を持って返すだけ。
// DIGA の画面 (/cgi-bin/...) は Shift_JIS、EPG の画面 (/chart/..., /schedule/...) は UTF-8。
// 初期状態はデータファイル (diga.xml) から読む。日時は「今日からの日数 時:分」で書く。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using Form = System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>;

namespace DigaStub
{
    /// <summary>DIGA と EPG サイトの代替サーバー</summary>
    public class DigaServer : IDisposable
    {
        /// <summary>放送局 (Number = DIGA のチャンネル番号 cCHNUM、Value = EPG の局番号)</summary>
        public class Station { public string Name, Value; public int Number; }
        /// <summary>録画済みタイトル</summary>
        public class Title { public int Id; public DateTime Date; public string Station, Name, State = ""; public TimeSpan Length; }
        /// <summary>タイマー予約 (Days = 繰り返す曜日 0:日～6:土)</summary>
        public class Reserve { public int No; public DateTime Start, End; public Station Station; public string Mode, Name; public List<int> Days = new List<int>(); public bool Active = true; }
        /// <summary>録画中の番組 (録画ボタン)</summary>
        public class Recording { public Station Station; public string Mode; }
        /// <summary>番組表 (地域、または BS)</summary>
        public class Region { public string Code, Name; public bool BS; public List<Station> Stations = new List<Station>(); }
        /// <summary>番組 (EPG)</summary>
        public class Schedule { public int Id; public Station Station; public string Chart, Title, Genre, Overview, Detail, Note; public DateTime Start, End; }

        public string Password, Drive, Mode;
        public bool LoggedIn, Power;
        /// <summary>この回数だけ状態要求に「通信中」を返す</summary>
        public int Busy;
        public Station Current;
        /// <summary>残量 (DR 換算)</summary>
        public TimeSpan RemainHDD, RemainBD;
        public DateTime? OffTime;
        public List<string> Modes = new List<string>();
        public Dictionary<string, double> Rates = new Dictionary<string, double>();
        public List<Station> Stations = new List<Station>();
        public List<Recording> Recordings = new List<Recording>();
        public List<Title> Titles = new List<Title>();
        public List<Reserve> Reserves = new List<Reserve>();
        public List<Region> Regions = new List<Region>();
        public List<Schedule> Schedules = new List<Schedule>();

        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly string[] WeekKeys = { "cSUN", "cMON", "cTUE", "cWED", "cTHU", "cFRI", "cSAT" };
        private const string WeekChars = "日月火水木金土";
        private int lastNo;
        private HttpListener listener;
        private Thread thread;

        /// <summary>http://127.0.0.1:port/ で開始する (Dispose まで別スレッドで応答する)</summary>
        public static DigaServer Start(int port, string dataFile)
        {
            var server = new DigaServer();
            server.Load(XElement.Load(dataFile));
            server.listener = new HttpListener();
            server.listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            server.listener.Start();
            server.thread = new Thread(server.Run) { IsBackground = true };
            server.thread.Start();
            return server;
        }

        public void Dispose()
        {
            try { listener.Close(); } catch { }
            thread.Join(2000);
        }

        // データファイルの読み込み
        private static string At(XElement e, string name) => (string)e.Attribute(name);

        private void Load(XElement root)
        {
            Password = At(root, "password");
            Power = At(root, "power") == "on";
            Drive = At(root, "drive");
            Mode = At(root, "mode");
            RemainHDD = Span(At(root, "hdd"));
            RemainBD = Span(At(root, "bd"));
            foreach (var kv in ((string)root.Element("modes")).Split(' ').Select(m => m.Split('=')))
            {
                Modes.Add(kv[0]);
                Rates[kv[0]] = double.Parse(kv[1], Inv);
            }
            foreach (var e in root.Elements().Where(e => e.Name == "region" || e.Name == "bs"))
            {
                var region = new Region { Code = At(e, "code"), Name = At(e, "name"), BS = e.Name == "bs" };
                foreach (var s in e.Elements("s"))
                {
                    // 本プログラムの RegionData と同じ計算: 地上 = 局番号×10+局名末尾の数字、BS = 局番号の下3桁
                    string value = At(s, "v"), name = At(s, "n");
                    int number = region.BS ? int.Parse(value.Substring(value.Length - 3)) : int.Parse(value) * 10 + Digit(name);
                    region.Stations.Add(new Station { Name = name, Value = value, Number = number });
                }
                foreach (var p in e.Elements("p"))
                {
                    var start = Date(At(p, "at"));
                    Schedules.Add(new Schedule
                    {
                        Id = (int)p.Attribute("id"), Chart = region.Code, Station = region.Stations.First(s => s.Number.ToString() == At(p, "s")),
                        Start = start, End = EndOf(start, At(p, "end")), Title = At(p, "n"), Genre = At(p, "genre"),
                        Overview = At(p, "overview"), Detail = At(p, "detail"), Note = At(p, "note") ?? "",
                    });
                }
                Regions.Add(region);
                if (region.BS || region.Code == At(root, "region")) Stations.AddRange(region.Stations);
            }
            Current = FindStation(At(root, "station"));
            foreach (var t in root.Elements("t"))
                Titles.Add(new Title
                {
                    Id = Titles.Count + 1, Date = Date(At(t, "at")), Station = FindStation(At(t, "s")).Name,
                    Length = Span(At(t, "len")), Name = At(t, "n"), State = At(t, "state") ?? "",
                });
            foreach (var r in root.Elements("r"))
            {
                var start = Date(At(r, "at"));
                var rsv = new Reserve { No = ++lastNo, Start = start, End = EndOf(start, At(r, "end")), Station = FindStation(At(r, "s")), Mode = At(r, "mode"), Name = At(r, "n"), Active = At(r, "active") != "off" };
                if (At(r, "repeat") == "weekly") rsv.Days.Add((int)start.DayOfWeek);
                Reserves.Add(rsv);
            }
        }

        private static int Digit(string name)
        {
            char c = name[name.Length - 1];
            if (c >= '０' && c <= '９') c = (char)(c - 0xFEE0);
            return c >= '1' && c <= '9' ? c - '0' : 1;
        }

        private static TimeSpan Span(string hm) => new TimeSpan(int.Parse(hm.Split(':')[0]), int.Parse(hm.Split(':')[1]), 0);

        private static DateTime Date(string text) => DateTime.Today.AddDays(int.Parse(text.Split(' ')[0])) + Span(text.Split(' ')[1]);

        private static DateTime EndOf(DateTime start, string hm)
        {
            var end = start.Date + Span(hm);
            return end <= start ? end.AddDays(1) : end;
        }

        private Station FindStation(string number) => Stations.FirstOrDefault(s => s.Number.ToString() == (number ?? "").TrimStart('0'));

        // HTTP
        private void Run()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch { break; }
                try { Handle(context); }
                catch (Exception ex) { try { Write(context.Response, 500, "text/plain", Encoding.UTF8, ex.ToString()); } catch { } }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath, raw = request.RawUrl;
            int q = raw.IndexOf('?');
            var form = Parse((q < 0 ? "" : raw.Substring(q + 1)).Select(c => (byte)c).ToArray());
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                form.AddRange(Parse(ms.ToArray()));
            }
            string html = null;
            bool epg = path.StartsWith("/chart/") || path.StartsWith("/schedule/");
            lock (this)
            {
                if (epg) html = Epg(path, request.Url.GetLeftPart(UriPartial.Authority));
                else if (path.StartsWith("/cgi-bin/")) html = Cgi(path.Substring(path.LastIndexOf('/') + 1), form);
            }
            if (html == null) Write(context.Response, 404, "text/plain", Encoding.UTF8, "Not Found");
            else if (epg) Write(context.Response, 200, "text/html; charset=UTF-8", Encoding.UTF8, html);
            else Write(context.Response, 200, "text/html; charset=Shift_JIS", Sjis, html);
        }

        private static void Write(HttpListenerResponse response, int status, string type, Encoding encoding, string text)
        {
            byte[] bytes = encoding.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        // フォームの値: & と最初の = で分け、Shift_JIS として URL デコード (生の Shift_JIS バイトも可)
        private static Form Parse(byte[] data)
        {
            var form = new Form();
            for (int i = 0; i < data.Length;)
            {
                int amp = Array.IndexOf(data, (byte)'&', i);
                if (amp < 0) amp = data.Length;
                int eq = Array.IndexOf(data, (byte)'=', i, amp - i);
                string name = Decode(data, i, eq < 0 ? amp : eq);
                if (name.Length > 0) form.Add(new KeyValuePair<string, string>(name, eq < 0 ? "" : Decode(data, eq + 1, amp)));
                i = amp + 1;
            }
            return form;
        }

        private static string Decode(byte[] data, int start, int end)
        {
            var bytes = new List<byte>();
            for (int i = start, hex; i < end; i++)
            {
                if (data[i] == '+') bytes.Add((byte)' ');
                else if (data[i] == '%' && i + 2 < end && int.TryParse(Encoding.ASCII.GetString(data, i + 1, 2), NumberStyles.HexNumber, Inv, out hex)) { bytes.Add((byte)hex); i += 2; }
                else bytes.Add(data[i]);
            }
            return Sjis.GetString(bytes.ToArray());
        }

        private static string Get(Form form, string name) => form.Where(kv => kv.Key == name).Select(kv => kv.Value).LastOrDefault();

        private static string H(string text) => HttpUtility.HtmlEncode(text);

        // DIGA の状態
        private double Rate(string mode) => Rates.ContainsKey(mode ?? "") ? Rates[mode] : 1;

        /// <summary>予約の次回 (終わっていない回) の開始日時</summary>
        private DateTime Next(Reserve r)
        {
            for (int i = -1; i < 8 && r.Days.Count > 0; i++)
            {
                var start = DateTime.Today.AddDays(i) + r.Start.TimeOfDay;
                if (r.Days.Contains((int)start.DayOfWeek) && start + (r.End - r.Start) > DateTime.Now) return start;
            }
            return r.Start;
        }

        // 電源切 (録画も止まる)
        private void PowerOff()
        {
            Recordings.Clear();
            Power = false;
            OffTime = null;
        }

        private static string Page(string body) => "<html>\n<head>\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=Shift_JIS\">\n<title>DIGA</title>\n</head>\n<body>\n" + body + "\n</body>\n</html>\n";

        private static string Error(string message) => Page("<font color=\"#FF0000\">\n" + message + "<br></font>");

        private string StatusTable()
        {
            var state = new List<string> { !Power ? "電源切" : Titles.Any(t => t.State == "再生中") ? "再生" : "停止" };
            if (Power)
            {
                state.AddRange(Recordings.Select(r => string.Format("録画({0}[{1}])", H(r.Station.Name), r.Mode)));
                if (OffTime > DateTime.Now) state.Add(string.Format("オフタイマー({0}分)", Math.Ceiling((OffTime.Value - DateTime.Now).TotalMinutes)));
            }
            var span = TimeSpan.FromMinutes(Math.Floor((Drive == "HDD" ? RemainHDD : RemainBD).TotalMinutes * Rate(Mode)));
            string reserve = Reserves.Any(r => r.Active) ? "入" : "切";
            var cells = new[] { Drive, string.Join("<br>", state), H(Current == null ? "" : Current.Name), Mode, string.Format("{0}:{1:D2}", (int)span.TotalHours, span.Minutes), reserve };
            return "<table border=\"1\">\n<tr bgcolor=\"#FFFFFF\" height=\"40\">\n" + string.Concat(cells.Select(c => "<td><b>" + c + "</b></td>\n")) + "</tr>\n</table>";
        }

        // DIGA の画面
        private string Cgi(string name, Form form)
        {
            if (name == "login.cgi")
            {
                if (Get(form, "cPASSWD") != Password) return Error("パスワードが違います。");
                LoggedIn = true;
                return Page(StatusTable());
            }
            if (!LoggedIn) return Error("ログインしてください。");
            switch (name)
            {
                case "dispframe.cgi":
                    if (Busy <= 0) return Page(StatusTable());
                    Busy--;
                    return Page("DIGAと通信中です。しばらくお待ちください。");
                case "dvdr_ctrl.cgi": return Control(form);
                case "dvdr_chtune.cgi":
                    var station = FindStation(Get(form, "cCHNUM"));
                    if (station == null) return Error("指定されたチャンネルは選べません。");
                    Current = station;
                    return Page(StatusTable());
                case "apl_err.cgi":
                    if (Get(form, "cCMD_JIKKOU") != null) PowerOff();
                    return Page(StatusTable());
                case "reserve_list.cgi": return ReserveForm(form);
                case "reserve_edit.cgi":
                case "reserve_add.cgi": return ReserveConfirm(name, form);
                case "reserve_editq.cgi":
                case "reserve_addq.cgi":
                case "reserve_delq.cgi": return ReserveExecute(name, form);
                case "title_list.cgi": return TitleList(form);
                case "title_edit.cgi": return TitleEdit(form);
                case "title_delq.cgi": return TitleDelete(form);
            }
            return null;
        }

        private string Control(Form form)
        {
            string cmd = (form.Select(kv => kv.Key).LastOrDefault(k => k.StartsWith("cCMD_")) ?? "cCMD_").Substring(5);
            int minutes;
            // 録画中の電源切は確認画面 (apl_err.cgi へ cCMD_JIKKOU で実行)
            if (cmd == "POWER" && Power && Recordings.Count > 0)
                return Page(StatusTable() + "\n" + Confirm("録画中です。電源を切ると録画を停止します。よろしいですか？", "apl_err.cgi",
                    new Dictionary<string, string> { { "cERRNO", "201" }, { "cERRCMD", "cCMD_POWER" } }));
            if (cmd == "POWER")
            {
                if (Power) PowerOff();
                else Power = true;
            }
            else if (cmd == "MDHDD") Drive = Drive == "HDD" ? "BD" : "HDD";
            else if (cmd == "REC")
            {
                if (!Power) return Error("電源が切です。");
                Recordings.Add(new Recording { Station = Current, Mode = Mode });
            }
            else if (cmd == "STOP") Recordings.Clear();
            else if (cmd == "RSVLST") return ReserveList();
            else if (cmd.StartsWith("OFFTM") && int.TryParse(cmd.Substring(5), out minutes)) OffTime = DateTime.Now.AddMinutes(minutes);
            else if (Modes.Contains(cmd)) Mode = cmd;
            else return Error("この操作はできません。");
            return Page(StatusTable());
        }

        // 予約
        private string ReserveList()
        {
            var sb = new StringBuilder("<table border=\"1\">\n");
            int index = 1;
            foreach (var r in Reserves.OrderBy(Next).ThenBy(r => r.No))
            {
                var start = Next(r);
                string days = string.Concat(r.Days.OrderBy(d => d).Select(d => WeekChars[d]));
                string status = !r.Active ? "実行切" : days.Length == 0 ? "&nbsp;" : days.Length == 1 ? "毎週" : days.Length == 7 ? "毎日" : days == "月火水木金" ? "月金" : "曜日指定";
                sb.AppendFormat(Inv, "<tr class=\"s_Bffffff\">\n<td><a href=\"/cgi-bin/reserve_list.cgi?ANC_RSVLSTNO={0}&ANC_X=1\">{1}</a></td>\n<td>&nbsp;</td>\n<td>\n{2:M/d}({3})\n</td>\n<td>{4}</td>\n<td>{2:HH:mm}～{5:HH:mm}</td>\n<td>{6}</td>\n<td>{7}</td>\n</tr>\n",
                    r.No, index++, start, WeekChars[(int)start.DayOfWeek], H(r.Station.Name), start + (r.End - r.Start), r.Mode, status);
            }
            return Page(sb.Append("</table>").ToString());
        }

        private static string Hidden(string name, string value) => string.Format("<input type=\"hidden\" name=\"{0}\" value=\"{1}\">\n", H(name), H(value));

        // 確認画面の本文 (fields を hidden で持ち回り、実行で action へ送る)
        private static string Confirm(string message, string action, IEnumerable<KeyValuePair<string, string>> fields) =>
            "<p>" + message + "</p>\n<form action=\"/cgi-bin/" + action + "\" method=\"post\">\n" + string.Concat(fields.Select(kv => Hidden(kv.Key, kv.Value))) + "<input type=\"submit\" value=\"実行\">\n</form>";

        private Reserve FindReserve(Form form, string key) => Reserves.FirstOrDefault(r => r.No.ToString() == Get(form, key));

        // 予約の詳細 (変更画面)
        private string ReserveForm(Form form)
        {
            var r = FindReserve(form, "ANC_RSVLSTNO");
            if (r == null) return Error("指定された予約はありません。");
            var sb = new StringBuilder("<form action=\"/cgi-bin/reserve_edit.cgi\" method=\"post\">\n");
            sb.Append(Hidden("cRSVNO", r.No.ToString())).Append(Hidden("cRVMD", Next(r).ToString("MMdd", Inv))).Append(Hidden("cRVHM1", r.Start.ToString("HHmm", Inv)))
              .Append(Hidden("cRVHM2", r.End.ToString("HHmm", Inv))).Append(Hidden("cCHSRC", r.Station.Number > 100 ? "4" : "e")).Append(Hidden("cCHNUM", r.Station.Number.ToString())).Append(Hidden("cRSPD1", r.Mode));
            sb.AppendFormat("番組名 <input type=\"text\" name=\"cTHEX\" value=\"{0}\" size=\"40\">\n", H(r.Name));
            for (int i = 0; i < 7; i++)
                sb.AppendFormat("<input type=\"checkbox\" name=\"{0}\" value=\"{1:X}\"{2} onClick=\"WeekdayChkboxClicked()\">{3}\n", WeekKeys[i], 1 << (i + 1), r.Days.Contains(i) ? " checked" : "", WeekChars[i]);
            return Page(sb.Append("<input type=\"submit\" name=\"RSV_EDIT\" value=\"変更\">\n<input type=\"submit\" name=\"RSV_DEL\" value=\"削除\">\n</form>").ToString());
        }

        // 送られた値から予約を作る (誤りは error に)
        private Reserve Build(Form form, out string error)
        {
            var station = FindStation(Get(form, "cCHNUM"));
            string md = Get(form, "cRVMD"), hm1 = Get(form, "cRVHM1"), hm2 = Get(form, "cRVHM2"), mode = Get(form, "cRSPD1");
            DateTime date = DateTime.MinValue, start = date, end = date;
            error = station == null ? "指定されたチャンネルは選べません。"
                : !DateTime.TryParseExact(DateTime.Today.Year + md, "yyyyMMdd", Inv, DateTimeStyles.None, out date) ? "日付が正しくありません。"
                : !DateTime.TryParseExact(hm1, "HHmm", Inv, DateTimeStyles.None, out start) || !DateTime.TryParseExact(hm2, "HHmm", Inv, DateTimeStyles.None, out end) || hm1 == hm2 ? "時刻が正しくありません。"
                : !string.IsNullOrEmpty(mode) && !Modes.Contains(mode) ? "録画モードが正しくありません。" : null;
            if (error != null) return null;
            if (date < DateTime.Today) date = date.AddYears(1);
            var r = new Reserve { Station = station, Start = date + start.TimeOfDay, Mode = string.IsNullOrEmpty(mode) ? Mode : mode, Name = Get(form, "cTHEX") ?? "", Active = Get(form, "cTIMER") != "0" };
            r.End = EndOf(r.Start, end.ToString("HH:mm", Inv));
            r.Days.AddRange(Enumerable.Range(0, 7).Where(i => Get(form, WeekKeys[i]) != null));
            if (r.Days.Count == 0 && r.End <= DateTime.Now) error = "過去の日時は予約できません。";
            return error == null ? r : null;
        }

        // 変更・削除・追加の確認画面 (受け取った値をすべて hidden で持ち回る)
        private string ReserveConfirm(string name, Form form)
        {
            bool delete = Get(form, "RSV_DEL") != null;
            string error;
            if (name == "reserve_edit.cgi" && FindReserve(form, "cRSVNO") == null) return Error("指定された予約はありません。");
            if (!delete && Build(form, out error) == null) return Error(error);
            return Page(Confirm(delete ? "この予約を削除しますか？" : "この内容で登録しますか？",
                delete ? "reserve_delq.cgi" : name == "reserve_add.cgi" ? "reserve_addq.cgi" : "reserve_editq.cgi", form.Where(kv => !kv.Key.StartsWith("RSV_"))));
        }

        private string ReserveExecute(string name, Form form)
        {
            string error;
            var old = FindReserve(form, "cRSVNO");
            if (name != "reserve_addq.cgi" && old == null) return Error("指定された予約はありません。");
            if (name == "reserve_delq.cgi")
            {
                Reserves.Remove(old);
                return Page("<p>予約を削除しました。</p>");
            }
            var r = Build(form, out error);
            if (r == null) return Error(error);
            if (name == "reserve_addq.cgi")
            {
                r.No = ++lastNo;
                Reserves.Add(r);
                return Page("<p>予約を登録しました。</p>");
            }
            r.No = old.No;
            if (Get(form, "cTIMER") == null) r.Active = old.Active;
            Reserves[Reserves.IndexOf(old)] = r;
            return Page("<p>予約を変更しました。</p>");
        }

        // 録画済みタイトル
        private string TitleList(Form form)
        {
            int page;
            if (!int.TryParse(Get(form, "TTL_PAGE"), out page) || page < 1) page = 1;
            var sb = new StringBuilder(string.Format("<p>録画一覧 全{0}件</p>\n<table border=\"1\">\n", Titles.Count));
            foreach (var t in Titles.Skip((page - 1) * 20).Take(20))
                sb.AppendFormat(Inv, "<tr class=\"s_Bffffff\"><td>{0}</td><td>{1:yyyy/MM/dd HH:mm}</td><td>{2}</td><td>{3:D2}:{4:D2}</td><td>{5}</td><td>{6}</td><td><input type=\"hidden\" name=\"cTTLNO\" value=\"{0:D4}\"></td></tr>\n",
                    t.Id, t.Date, H(t.Station), (int)t.Length.TotalHours, t.Length.Minutes, H(t.Name), t.State);
            return Page(sb.Append("</table>").ToString());
        }

        // 対象のタイトル (見つからない・保護なら error に)
        private Title FindTitle(Form form, out string error)
        {
            int id;
            var t = int.TryParse(Get(form, "cTTLNO"), out id) ? Titles.FirstOrDefault(x => x.Id == id) : null;
            error = t == null ? Error("指定されたタイトルはありません。") : t.State == "保護" ? Error("保護されているタイトルです。") : null;
            return t;
        }

        private string TitleEdit(Form form)
        {
            string error, name = Get(form, "cTHEX") ?? "";
            var t = FindTitle(form, out error);
            if (error != null) return error;
            if (Get(form, "TTL_DEL") != null)
                return Page(Confirm("このタイトルを削除しますか？", "title_delq.cgi", new Dictionary<string, string> { { "cTTLNO", t.Id.ToString("D4") } }));
            if (name.Trim().Length == 0) return Error("タイトルを入力してください。");
            if (name.IndexOfAny("\"\\/:*?<>|".ToCharArray()) >= 0) return Error("タイトルに使用できない文字が含まれています。");
            t.Name = name;
            return Page("<p>タイトルを変更しました。</p>");
        }

        private string TitleDelete(Form form)
        {
            string error;
            var t = FindTitle(form, out error);
            if (error != null) return error;
            Titles.Remove(t);
            return Page("<p>タイトルを削除しました。</p>");
        }

        // EPG (番組表サイト)
        private string Epg(string path, string site)
        {
            var m = Regex.Match(path, @"^/chart/(?<code>[^/]+)\.action$");
            if (m.Success)
            {
                var region = Regions.FirstOrDefault(r => r.Code == m.Groups["code"].Value);
                return region == null && m.Groups["code"].Value != "10" ? null : Chart(region, site);
            }
            m = Regex.Match(path, @"^/schedule/(?<id>\d+)\.action$");
            var s = Schedules.FirstOrDefault(x => m.Success && x.Id.ToString() == m.Groups["id"].Value);
            return s == null ? null : Detail(s);
        }

        private static string EpgPage(string title, string body) =>
            string.Format("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"UTF-8\">\n<title>{0}</title>\n</head>\n<body>\n{1}\n</body>\n</html>\n", H(title), body).Replace("\n", "\r\n");

        private string Chart(Region region, string site)
        {
            var sb = new StringBuilder("<form action=\"/chart/10.action\" method=\"get\">\n<select name=\"stationAreaId\" onchange=\"location.href='/chart/'+this.value+'.action'\">\n");
            foreach (var r in Regions.Where(r => !r.BS))
                sb.AppendFormat("<option value=\"{0}\"{1}>{2}</option>\n", r.Code, r == region ? " selected" : "", H(r.Name));
            sb.Append("</select>\n</form>\n");
            if (region == null) return EpgPage("番組表", sb.Append("<p>地域を選んでください。</p>").ToString());
            // 地上の局の見出しは上・番組欄・下の3回出す (RegionData.GetRegions は最後の3分の1を読む)
            foreach (string part in new[] { "head", "body", "foot" })
            {
                sb.AppendFormat("<div class=\"station-{0}\">\n", part);
                foreach (var s in region.Stations)
                {
                    if (!region.BS) sb.AppendFormat("<a href=\"/chart/{0}.action#st{1}\" target=\"blank\">\n  {1}.{2}\n</a>\n", region.Code, s.Value, H(s.Name));
                    else if (part == "body") sb.AppendFormat("<div id=\"cell-station-top-{0}\" class=\"cell-station-top\">\n<a href=\"/chart/{1}.action\" title=\"{2}\">{2}</a>\n</div>\n", s.Value, region.Code, H(s.Name));
                    if (part != "body") continue;
                    foreach (var p in Schedules.Where(p => p.Chart == region.Code && p.Station == s).OrderBy(p => p.Start))
                        sb.AppendFormat(Inv, "<div class=\"cell-schedule\">{0:d日 HH:mm} <a href=\"{1}/schedule/{2}.action\">{3}</a></div>\n", p.Start, site, p.Id, H(p.Title));
                }
                sb.Append("</div>\n");
            }
            return EpgPage(region.Name + "の番組表", sb.ToString());
        }

        // 番組の詳細 (ReserveData.GetReserve が読む形)
        private static string Detail(Schedule p)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(Inv, "<div class=\"contBlock utileSetting\">\n<h2 class=\"basicContTitle\">{0}</h2>\n<dl class=\"basicTxt\">\n<dt>放送日時</dt>\n<dd>{1:M/d}({2})&nbsp;{1:HH:mm}～{3:HH:mm}&nbsp;（{4}分）</dd>\n",
                H(p.Title), p.Start, WeekChars[(int)p.Start.DayOfWeek], p.End, (int)(p.End - p.Start).TotalMinutes);
            // 局名のあとに空白を入れない (GetTagText が最後の空白・'('・'<' の前までを局名とするため)
            sb.AppendFormat("<dt>放送局</dt>\n<dd>{0}({1}ch)</dd>\n<dt>ジャンル</dt>\n<dd>\n<a href=\"/genre/{2}.action\">{3}</a>\n</dd>\n</dl>\n</div> <!-- contBlock -->\n", H(p.Station.Name), p.Station.Value, p.Id, H(p.Genre));
            sb.AppendFormat("<div class=\"contBlock utileSetting\">\n<h3 class=\"contTitle\">番組概要</h3>\n<p class=\"basicTxt\">{0}</p>\n<p class=\"basicTxt\">{1}</p>\n", H(p.Overview), H(p.Detail));
            foreach (var note in p.Note.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) sb.AppendFormat("<span class=\"note\">{0}</span>\n", H(note));
            return EpgPage(p.Title, sb.Append("</div> <!-- contBlock -->").ToString());
        }
    }
}
