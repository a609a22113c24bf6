/*
 * Reads a DIGA recorder's state from its web interface and sends control commands to it.
 * GetStatus() downloads the status page with retries and cancellable waits, and GetStatus(html)
 * scrapes six bold cells from one table row into raw strings and parsed fields, stamping the read
 * time. The Is* properties test those raw strings, and the timestamp decides whether a read exists
 * or is stale. Set* and Change* methods post form commands, check the reply for a red error block,
 * then parse the reply or fall back to a fresh download. RemainEvent fires after every successful
 * download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

using DigaClass = DIGA録画予約アプリ.DigaClass;

namespace DIGA録画予約アプリ
{
    public class StatusData
    {
        /// <summary>
        /// Placeholder returned by the text properties while IsUndefined is true.
        /// </summary>
        public static string Empty = " --- ";

        public DigaClass.DriveType Drive;   // ドライブ情報
        public DigaClass.Station Station = DigaClass.Station.Empty;
        public DigaClass.Mode Mode = DigaClass.Mode.Empty;
        public bool Reserve;                // 予約実行中か
        public TimeSpan Remain = TimeSpan.Zero; // 残り時間
        public List<ReserveData> RecList = new List<ReserveData>();     // 録画中の一覧
        public string Error = string.Empty;

        public bool IsBusy; // 本体がビジー中（DIGAと通信中です。しばらくお待ちください。）

        private DigaClass diga;

        /// <summary>
        /// Raw cell texts from the last parse; IsPower, IsPlay, IsReserved and IsHDD search these
        /// strings, not the parsed fields.
        /// </summary>
        private string drive;
        private string status;
        private string station;
        private string mode;
        private string remain;
        private string reserve;
        public string ToolTipText { get { return status; } }

        /// <summary>
        /// MinValue means no successful read yet; it is set only when a parse finds at least six
        /// cells.
        /// </summary>
        private DateTime date = DateTime.MinValue;

        public string StatusText
        {
            // The recording count comes from RecList, while IsReserved comes from the raw
            // reservation cell. For example, playing with two recordings gives "Play & Rec[2]",
            // and stopped with only a running reservation gives "Rec".
            get
            {
                // 停止／再生／停止[3]／再生[1]／録画／視聴＋録画
                string text = IsUndefined ? Empty : (IsPlay ? "Play" : "Stop");
                if (IsRecording || IsReserved)
                {
                    text = IsPlay ? "Play & Rec" : "Rec";
                }
                if (IsRecording)
                {
                    text += string.Format("[{0}]", RecList.Count);
                }
                return text;
            }
        }

        public string PowerText
        {
            get { return IsUndefined ? Empty : (IsPower ? "On" : "Off"); }
        }

        public string DriveText
        {
            get { return IsUndefined ? Empty : (IsHDD ? "HDD" : "Disc"); }
        }

        public string RemainText
        {
            get { return DigaClass.Mode.GetSpanText(Remain); }
        }

        public bool IsCanceled
        {
            get { return diga.IsCanceled; }
            set { diga.IsCanceled = value; }
        }
        public bool IsError
        {
            get { return !string.IsNullOrEmpty(Error); }
        }
        public bool IsUndefined
        {
            get { return date == DateTime.MinValue; }
        }
        public bool IsInvalid
        {
            // True when the last good read is over one minute old, and also before any read, since
            // MinValue lies far in the past.
            get { return (DateTime.Now - date > new TimeSpan(0, 1, 0)); }
        }
        public bool IsPower
        {
            get { return !status.Contains("電源切"); }
        }
        public bool IsPlay
        {
            get { return status.Contains("再生"); }
        }
        public bool IsRecording
        {
            get { return RecList.Count > 0; }
        }
        public bool IsReserved
        {
            get { return reserve.Contains("実行中"); }
        }
        public bool IsHDD
        {
            get { return drive.Contains("HDD"); }
        }
        public event EventHandler RemainEvent;
        public bool IsRemain
        {
            // Needs a completed read, the HDD drive, and a remaining time below 1000 hours.
            get { return !IsUndefined && IsHDD && (Remain < new TimeSpan(1000, 0, 0)); }
        }

        public StatusData(DigaClass diga)
        {
            this.diga = diga;
            // Empty strings rather than null keep the Contains calls in the Is* properties from
            // throwing before the first read.
            drive = status = station = mode = remain = reserve = string.Empty;
        }

        public bool GetStatus()
        {
            // The busy flag from the previous parse picks the waits. When busy, wait First before
            // the first try and Second between tries; otherwise wait First between tries.
            bool busy = IsBusy;
            if (busy) Sleep(diga.Setting.First);
            int trial = diga.Setting.Trial;
            for (int i = 0; i < trial; i++)
            {
                Uri uri = new Uri(diga.Setting.Uri, "/cgi-bin/dispframe.cgi?DISP_PAGE=1001&Radio_Drive=1");
                string html = string.Empty;
                // A download exception ends the retries at once, so the method goes straight to
                // the error message and returns false.
                try { html = diga.Client.DownloadString(uri); }
                catch { break; }
                if (GetStatus(html))
                {
                    Error = string.Empty;
                    OnRemainEvent(new EventArgs());
                    return true;
                }
                Sleep(busy ? diga.Setting.Second : diga.Setting.First);
                if (IsCanceled) break;
            }
            Error = "機器状態を取得できませんでした。";
            return false;
        }

        public bool GetStatus(string html)
        {
            // When the busy banner is present, nothing is parsed, the earlier fields stay as they
            // were, and the method returns false.
            IsBusy = Regex.Match(html, "DIGAと通信中です。しばらくお待ちください。").Success;
            if (!IsBusy)
            {
                // Takes the first white, height-40 table row, matching lazily across newlines,
                // then every bold cell inside it. If that row is missing, the group is empty and
                // no cells match.
                var matches = Regex.Matches(Regex.Match(html, @"<tr bgcolor=""#FFFFFF"" height=""40"">(?<tr>(?:.|\n)+?)</tr>").Groups["tr"].Value, "<b>(?<td>.*?)</b>");
                for (int i = 0; i < matches.Count; i++)
                {
                    // Entities are decoded first, then <br> becomes a full-width slash separator,
                    // and any other tags are removed.
                    string text = HttpUtility.HtmlDecode(matches[i].Groups["td"].Value);
                    text = text.Replace("<br>", "／");
                    text = Regex.Replace(text, "<.+?>", "");
                    // Cells have fixed positions: drive, status, station, mode, remaining time,
                    // reservation. Each case keeps the raw text and the parsed value, and cells
                    // past the sixth are ignored.
                    switch (i)
                    {
                        case 0:
                            Drive = GetDrive(drive = text);
                            break;
                        case 1:
                            RecList = GetRecording(status = text);
                            break;
                        case 2:
                            Station = GetStation(station = text);
                            break;
                        case 3:
                            Mode = GetMode(mode = text);
                            break;
                        case 4:
                            Remain = GetRemain(remain = text);
                            break;
                        case 5:
                            Reserve = GetReserve(reserve = text);
                            break;
                        default: break;
                    }
                }
                // With fewer than six cells the timestamp stays unchanged, although fields from
                // the cells that did match are already overwritten.
                if (matches.Count > 5) date = DateTime.Now;
                else { Error = "機器状態を取得できませんでした。"; return false; }
            }
            return !IsBusy;
        }

        public bool GetError(string html)
        {
            // エラー
            var match = Regex.Match(html, @"<font color=""#FF0000"">\n(?<error>.+?)<br></font>");
            // Only the first red block is used, with its <br> tags turned into spaces. A true
            // result tells callers to stop before reading status.
            Error = match.Groups["error"].Value.Replace("<br>", " ");
            if (!match.Success) Error = string.Empty;

            return match.Success;
        }

        public DigaClass.DriveType GetDrive(string text)
        {
            // Needs an exact, case-sensitive match with an enum name; any other text gives
            // DriveType.Empty.
            foreach (DigaClass.DriveType drive in Enum.GetValues(typeof(DigaClass.DriveType)))
            {
                if (string.Equals(drive.ToString(), text)) return drive;
            }
            return DigaClass.DriveType.Empty;
        }

        public List<ReserveData> GetRecording(string text)
        {
            var list = new List<ReserveData>();
            // Each 録画(station[mode]) fragment becomes one ReserveData. Two such fragments joined
            // by ／ give two entries, so StatusText shows [2].
            var regex = @"録画\((?<station>.+?)\[(?<mode>.+?)\]\)";
            foreach (Match match in Regex.Matches(text, regex))
            {
                ReserveData rsv = new ReserveData();
                rsv.IsRecording = true;
                rsv.Station = GetStation(match.Groups["station"].Value);
                rsv.Mode = GetMode(match.Groups["mode"].Value);
                list.Add(rsv);
            }
            return list;
        }

        public DigaClass.Station GetStation(string text)
        {
            return diga.GetStation(text);
        }

        public DigaClass.Mode GetMode(string text)
        {
            return diga.GetMode(text);
        }

        public TimeSpan GetRemain(string text)
        {
            // 残量時間
            var match = Regex.Match(text, @"^(?<hour>\d+):(?<min>\d+)$");

            int hour = 0;
            int.TryParse(match.Groups["hour"].Value, out hour);
            int min = 0;
            int.TryParse(match.Groups["min"].Value, out min);

            return new TimeSpan(hour, min, 0);
        }

        // 無/入
        public bool GetReserve(string text)
        {
            // Any text containing 入 counts as reserved, so 無 gives false.
            return text.Contains("入");
        }

        public bool SetStatus(string name)
        {
            // メニュー共通
            Uri uri = new Uri(diga.Setting.Uri, "/cgi-bin/dvdr/dvdr_ctrl.cgi");
            // Posts the button name with =onClick. If the reply parses as a status page it is
            // used; otherwise a full retrying download follows.
            string html = diga.Client.UploadString(uri, name + "=onClick");
            if (GetError(html)) return false;
            return GetStatus(html) || GetStatus();
        }

        public bool SetStation(string channel, string station)
        {
            // 希望チャンネル
            // /cgi-bin/dvdr/dvdr_chtune.cgi
            // cCHSRC＝CHn or EX1 or EX2（放送波）
            // cCHNUM=99 or 1000 or 1101（CH番号）
            // cCMD_SET＝onClick（送信）
            Uri uri = new Uri(diga.Setting.Uri, "/cgi-bin/dvdr/dvdr_chtune.cgi");
            // Channel and station values go into the form body as given, with no URL encoding.
            string nvc = string.Format("cCHSRC={0}&cCHNUM={1}&cCMD_SET=onClick", channel, station);
            string html = diga.Client.UploadString(uri, nvc);
            if (GetError(html)) return false;
            return GetStatus(html) || GetStatus();
        }

        public bool SetForcedStop()
        {
            // 強制切り
            ChangePower(false);
            if (!IsPower) return true;
            // メニュー共通
            Uri uri = new Uri(diga.Setting.Uri, "/cgi-bin/dvdr/dvdr_ctrl.cgi");
            string html = diga.Client.UploadString(uri, "cCMD_POWER=onClick");
            // Form fields pulled from the power reply are posted again to the error page together
            // with the execute command.
            string nvc = DigaClass.GetPostData(html);
            // /cgi-bin/apl_err.cgi
            uri = new Uri(diga.Setting.Uri, "/cgi-bin/apl_err.cgi");
            html = diga.Client.UploadString(uri, nvc + "&cCMD_JIKKOU=onClick");
            if (GetError(html)) return false;
            return GetStatus(html) || GetStatus();
        }

        public bool SetOffTimer(int min)
        {
            // Formats the minutes as three digits, so 30 becomes cCMD_OFFTM030.
            return SetStatus(string.Format("cCMD_OFFTM{0:D3}", min));
        }

        public bool SetRecording(bool rec)
        {
            return SetStatus(rec ? "cCMD_REC" : "cCMD_STOP");
        }

        public bool SetReserve(ReserveData data)
        {
            // Append returning non-null counts as success, after which the status is downloaded
            // again.
            bool success = data.Append(diga) != null;
            if (success) return GetStatus();
            Error = "予約を設定できませんでした。";
            return success;
        }

        public bool ChangePower()
        {
            // A stale or missing read is refreshed first so the toggle starts from the current
            // power state.
            if (IsInvalid) if (!GetStatus()) return false;
            return ChangePower(!IsPower);
        }

        public bool ChangePower(bool power)
        {
            if (IsInvalid) if (!GetStatus()) return false;
            // No command is sent when the set is already in the requested state.
            if (IsPower == power) return true;
            return SetStatus("cCMD_POWER");
        }

        public bool ChangeDrive()
        {
            return SetStatus("cCMD_MDHDD");
        }

        public bool ChangeDrive(bool hdd)
        {
            // Compares against the last read without refreshing it; ChangeDrive itself only
            // toggles.
            if (IsHDD == hdd) return true;
            return ChangeDrive();
        }

        public bool ChangeStation(DigaClass.Station station)
        {
            return SetStation(station.Channel.Text, station.Text);
        }

        public bool ChangeMode(DigaClass.Mode mode)
        {
            // Builds the button name from mode.Name, for example cCMD_ plus that name.
            return SetStatus(string.Format("cCMD_{0}", mode.Name));
        }

        public void Sleep(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            TimeSpan term = new TimeSpan(0, 1, 0);
            // Polls in 50 ms steps so a cancel takes effect quickly. The loop also stops once the
            // time left exceeds one minute, so Sleep(120000) returns after about 50 ms.
            while (!IsCanceled)
            {
                Thread.Sleep(50);
                TimeSpan left = end - DateTime.Now;
                if (left.Ticks <= 0 || left > term) break;
            }
        }

        public void OnRemainEvent(EventArgs e)
        {
            // Handlers run synchronously on the calling thread.
            if (RemainEvent != null) RemainEvent(this, e);
        }
    }
}
