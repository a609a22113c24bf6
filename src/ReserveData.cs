/*
 * Models one recorder reservation, either a real recording read from a DIGA recorder's web pages
 * or a locally kept viewing reservation. GetReserves scrapes the reservation list table into
 * objects. Update(DigaClass) fills in repeat days and title from a reservation's detail page,
 * using the Query captured from the list. Change, Delete and Append build a form post with
 * GetPostData and send it; when the recorder answers with a confirmation page, they post that
 * page's form back with RSV_EXEC. GetReserve parses EPG program pages into the same type. Each
 * object can feed a DataTable row, and lists round-trip through XML, where members marked
 * XmlIgnore are dropped.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;

using DigaClass = DIGA録画予約アプリ.DigaClass;
using Channel = DIGA録画予約アプリ.DigaClass.Channel;
using Station = DIGA録画予約アプリ.DigaClass.Station;
using Mode = DIGA録画予約アプリ.DigaClass.Mode;
using DriveType = DIGA録画予約アプリ.DigaClass.DriveType;

namespace DIGA録画予約アプリ {
	/// <summary>予約データ</summary>
	public class ReserveData : IComparable {
		#region 予約管理用データ
		/// <summary>Digaの参照</summary>
		[XmlIgnore]
		public DigaClass Diga;

		/// <summary>Digaにて読み出された順位</summary>
		public int Index = 0;

		/// <summary>予約番号</summary>
		public int RsvNo = 0;

		/// <summary>対象のDIGA</summary>
		public string DigaName = string.Empty;

		/// <summary>予約されているチャンネル</summary>
		public Station Station = Station.Empty;

		/// <summary>予約されている放送モード</summary>
		public Mode Mode = Mode.Empty;

		/// <summary>予約されている開始時間</summary>
		public DateTime Start = DateTime.MinValue;

		/// <summary>予約されている時間の長さ</summary>
		public TimeSpan Span { get { return this.End - this.Start; } }

		/// <summary>予約されている終了時間</summary>
		public DateTime End = DateTime.MinValue;

		/// <summary>予約されている番組名</summary>
		public string Title;
		/// <summary>表示する番組名（Gコード予約は GCodeTitle）</summary>
		public string DisplayTitle { get { return GCode ? GCodeTitle : Title; } }
		/// <summary>手動入力番組名（cTHEX、Gコード予約では空）</summary>
		public string InputTitle { get { return GCode ? string.Empty : Title; } }
		/// <summary>Gコード予約時の番組名表示</summary>
		public string GCodeTitle { get { return !string.IsNullOrEmpty( Title ) ? string.Format( "【G】 {0}", Title ) : "【 Gコードから取得します。】"; } }

		/// <summary>概要</summary>
		public string Overview;

		/// <summary>番組情報の補足</summary>
		public string Detail;

		/// <summary>ジャンル</summary>
		public string Genre;

		/// <summary>備考</summary>
		public string Note;

		/// <summary>STRでスタートできるほど時間に余裕がない</summary>
		[XmlIgnore]
		public bool IsExpire { get { return ( Start - DateTime.Now ) < ( new TimeSpan( 0, 0, 5, 0 ) ); } }

		/// <summary>次回の放送までの日数</summary>
		public int NextDays {
			// Finds the day of Start in Weeks and returns the days until the next repeat day in
			// that list, wrapping around the week; a start day not in Weeks gives 0.
			get {
				int day = (int)Start.DayOfWeek;
				string week = weekNames[day];
				int index = Weeks.IndexOf( week );
				if( index == -1 ) return 0;
				week = Weeks[( index + 1 ) % Weeks.Count];
				// Example: Start on Monday (day 1) with Weeks [cMON, cTHU] moves to cTHU at index
				// 4, so (4 - 1 + 7) % 7 = 3; a single entry points back to itself and gives 0.
				return ( Array.IndexOf( weekNames, week ) - day + 7 ) % 7;
			}
		}

		/// <summary>録画・試聴の有効・無効</summary>
		public bool IsActive = true;

		/// <summary>ステータス</summary>
		[XmlIgnore]
		public string Status = string.Empty;

		/// <summary>ステータス表示</summary>
		public string StatusText {
			// Combines the recording or viewing state with the repeat pattern into the text shown
			// in the status column.
			get {
				string str = string.Empty;
				// Only entries found in weekNames add a day character; other checkbox names in
				// Weeks still count toward Weeks.Count below.
				foreach( string week in Weeks ) {
					int index = Array.IndexOf( weekNames, week );
					if( index != -1 ) str += weekTexts[index];
				}
				string temp = this.Status.Trim();
				string text = ( this.IsView ? "試聴" : "録画" ) + ( IsRecording ? "中…" : "予約" );
				// With 1 to 7 entries, the label is 毎週(days) for one entry or 指定(days) for
				// several; a viewing reservation shows only that label, while a recording
				// substitutes it into the recorder's own status text.
				if( 0 < Weeks.Count && Weeks.Count < 8 ) {
					string week = string.Format( "{0}({1})", ( Weeks.Count == 1 ) ? "毎週" : "指定", str );
					temp = this.IsView ? week : Regex.Replace( temp, "(毎週|(曜日)?指定|月金)", week );
				}
				// Eight entries on a viewing reservation display as 毎日, and an empty list shows
				// the start weekday before the status, for example "(月) ..." in a Japanese
				// culture.
				if( Weeks.Count == 8 && this.IsView ) temp = "毎日";
				if( Weeks.Count == 0 ) temp = string.Format( "({0:ddd}) {1}", this.Start, temp );
				return string.Format( "[{0}] {1}", text, temp );
			}
		}

		/// <summary>番組開始時間のテキスト</summary>
		public string TimeText { get { return string.Format( "{0:HH:mm}～{1:HH:mm}", this.Start, this.End ); } }

		/// <summary>番組時間の長さのテキスト</summary>
		public string SpanText { get { return string.Format( "{0:D2}:{1:D2}", (int)Span.TotalHours, Span.Minutes ); } }

		/// <summary>データ行</summary>
		[XmlIgnore]
		public DataRow Row;
		#endregion 予約管理用データ

		#region EPGパース用データ
		/// <summary>
		/// The query string taken from the reservation list link; GetReserveUri uses it to reopen
		/// this reservation's detail page. It is not saved to XML, so reloaded objects have it
		/// empty.
		/// </summary>
		[XmlIgnore]
		public string Query = string.Empty;
		/// <summary>
		/// Holds the time of the last Update(DigaClass) refresh and starts at MaxValue; inside this
		/// class the name DateTime refers to this field when it is used as a value.
		/// </summary>
		public DateTime DateTime = DateTime.MaxValue;

		/// <summary>リピート情報</summary>
		public List<string> Weeks = new List<string>();

		/// <summary>EPGコード</summary>
		public string EpgCode;

		/// <summary>G-Code(EPGから検索して取得した番組情報）か否か</summary>
		public bool GCode;

		/// <summary>番組名が変更できないか否か</summary>
		public bool IsUnchange;

		/// <summary>試聴予約か否か</summary>
		public bool IsView;

		/// <summary>選択されているか否か</summary>
		[XmlIgnore]
		public bool IsSelected;

		/// <summary>録画中か否か</summary>
		[XmlIgnore]
		public bool IsRecording;

		/// <summary>DIGAから予約情報を更新したか否か</summary>
		[XmlIgnore]
		public bool IsUpdated;
		#endregion EPGパース用データ

		/// <summary>
		/// Text fields start empty rather than null, so formatting and Contains calls on them do
		/// not meet null.
		/// </summary>
		public ReserveData() {
			Title = Overview = Detail = Genre = Note = EpgCode = string.Empty;
		}

		/// <summary>
		/// Chains to the default constructor so the text fields are still initialised.
		/// </summary>
		public ReserveData( DigaClass diga ) : this() { this.Diga = diga; }

		/// <summary>
		/// The copy is always flagged IsView = true and has its Status cleared; Station and Mode
		/// are copied through their own Clone, and Weeks gets a new list.
		/// </summary>
		public ReserveData Clone() {
			return new ReserveData( this.Diga ) {
				Title = this.Title,
				Overview = this.Overview,
				Detail = this.Detail,
				Genre = this.Genre,
				Note = this.Note,
				Station = this.Station.Clone(),
				Mode = this.Mode.Clone(),
				Start = this.Start,
				End = this.End,
				Weeks = new List<string>( this.Weeks ),
				Index = Index,
				RsvNo = RsvNo,
				Status = string.Empty,

				EpgCode = this.EpgCode,
				GCode = GCode,
				IsView = true,
				IsActive = this.IsActive,
				IsRecording = IsRecording,
				IsSelected = IsSelected,
				IsUnchange = IsUnchange,
				IsUpdated = IsUpdated,
			};
		}

		/// <summary>予約データをもとに予約一覧のデータ行を取得する</summary>
		/// <param name="table">同じ列構成の予約録画一覧</param>
		/// <returns>データ行</returns>
		public DataRow GetDataRow( DataTable table ) {
			//予約データを編成したデータ行を追加する
			table.Rows.Add( this.Row = table.NewRow() );
			// The row is added to the table before it is filled, and it is remembered in Row so
			// UpdateRow can refresh it later.
			return UpdateRow();
		}

		/// <summary>予約データをもとに予約一覧のデータ行を編成する</summary>
		/// <returns>データ行</returns>
		public DataRow UpdateRow() {
			// Does nothing and returns null until GetDataRow has attached a row; the column names
			// must exist in the table passed earlier.
			if( Row == null ) return null;
			Row["Active"] = IsActive;
			Row["No"] = RsvNo;
			Row["Date"] = Start;
			Row["Station"] = Station;
			Row["Time"] = TimeText;
			Row["Span"] = SpanText;
			Row["Title"] = DisplayTitle;
			Row["Mode"] = Mode;
			Row["Status"] = StatusText;
			// Stores the object itself in the row so that UI code can get back to the reservation
			// from a selected row.
			Row["Data"] = this;
			Row["Index"] = Index;
			return Row;
		}

		#region 予約更新と予約編集
		/// <summary>予約情報の変更（HTML Form送信）</summary>
		/// <param name="diga">DIGAの参照</param>
		/// <returns>予約登録データを送信した時のHTML内容</returns>
		public string Change( DigaClass diga ) { return Edit( diga, false ); }

		/// <summary>予約情報の削除（HTML Form送信）</summary>
		/// <param name="diga">DIGAの参照</param>
		/// <returns>予約登録データを送信した時のHTML内容</returns>
		public string Delete( DigaClass diga ) { return Edit( diga, true ); }

		/// <summary>予約情報の編集（HTML Form送信）</summary>
		/// <param name="diga">DIGAの参照</param>
		/// <param name="delete">削除フラグ</param>
		/// <returns>予約登録データを送信した時のHTML内容</returns>
		public string Edit( DigaClass diga, bool delete ) {
			// The content type is set on the shared client before the requests that follow, so the
			// form posts below go out URL-encoded.
			diga.Client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";

			Uri uri = GetReserveUri( diga );
			// The current detail page is fetched first so that its hidden form fields can be
			// merged into the post.
			string html = diga.DownloadString( uri );

			// cTIMER is 1 for an active reservation and 0 for a disabled one; the last pair names
			// the button that is being pressed.
			string post = string.Format( "{0}&cTIMER={1}&{2}=onClick", GetPostData( html ), IsActive ? "1" : "0", delete ? "RSV_DEL" : "RSV_EDIT" );
			html = diga.UploadString( new Uri( diga.Setting.Uri, "/cgi-bin/reserve_edit.cgi" ), post );

			// 削除と編集で確認メッセージが異なる
			string checker = delete ? "この予約を削除しますか？" : "この内容で登録しますか？";
			// If the confirmation text is absent, the first response is returned unchanged and no
			// confirm request is sent.
			if( html.Contains( checker ) ) {
				uri = new Uri( diga.Setting.Uri, delete ? "/cgi-bin/reserve_delq.cgi" : "/cgi-bin/reserve_editq.cgi" );
				post = DigaClass.GetPostData( html ) + "&RSV_EXEC=onClick";
				html = diga.UploadString( uri, post );
			}
			return html;
		}

		/// <summary>EPG情報のリストから同じ番組の情報で更新する</summary>
		/// <param name="list">EPG情報のリスト</param>
		/// <returns>更新された予約情報</returns>
		public ReserveData Update( List<ReserveData> list ) {
			//終了時間、開始時間、放送局が同じデータを取得する
			for( int i = 0 ; i < list.Count ; i++ ) {
				// Searches from the end of the list, so when several entries match, the last one
				// wins.
				var view = list[list.Count - ( i + 1 )];
				// A match needs the same start, the same end and the same station name; only the
				// program text fields are copied, and null is returned when nothing matches.
				if( DateTime.Equals( view.Start, Start ) && DateTime.Equals( view.End, End ) && string.Equals( view.Station.Name, Station.Name ) ) {
					Title = view.Title;
					Overview = view.Overview;
					Detail = view.Detail;
					Genre = view.Genre;
					Note = view.Note;
					return this;
				}
			}
			return null;
		}

		/// <summary>
		/// Copies only the recorder-side fields (number, times, station, mode, state, status,
		/// query) and keeps this object's title, program text and repeat days.
		/// </summary>
		public ReserveData Update( ReserveData data ) {
			this.Index = data.Index;
			RsvNo = data.RsvNo;
			Start = data.Start;
			End = data.End;
			Station = data.Station;
			Mode = data.Mode;
			IsActive = data.IsActive;
			IsRecording = data.IsRecording;
			Status = data.Status;
			Query = data.Query;
			return this;
		}

		/// <summary>DIGAから現在の予約情報で更新する</summary>
		/// <param name="diga">DIGAの参照</param>
		/// <returns>更新された予約情報</returns>
		public ReserveData Update( DigaClass diga ) {
			Uri uri = GetReserveUri( diga );
			string html = diga.DownloadString( uri );
			// Matches the repeat checkboxes by their onClick handler; the checked group captures
			// the attributes before onClick, which contain "checked" when the box is ticked.
			MatchCollection weekReg = Regex.Matches( html, "<input type=\"checkbox\" name=\"(?<name>.*?)\" value=\"(?<value>.*?)\"(?<checked>.*?) onClick=\"(AllChkboxClicked|WeekdayChkboxClicked)\\(\\)\">" );

			// Weeks is rebuilt from the page, and the checkbox names are stored as they appear in
			// the HTML.
			Weeks.Clear();
			foreach( Match match in weekReg ) {
				if( match.Groups["checked"].Value.Contains( "checked" ) ) Weeks.Add( match.Groups["name"].Value );
			}

			Match match2 = Regex.Match( html, "<input type=\"(?<type>.*?)\" name=\"cTHEX\" value=\"(?<value>.*?)\".*?>" );

			string title = HttpUtility.HtmlDecode( match2.Groups["value"].Value );
			// An empty cTHEX value marks a G-code reservation; the existing Title is then kept,
			// because the page has no title for it.
			this.GCode = string.IsNullOrEmpty( title );
			if( !GCode ) Title = title;

			// A hidden cTHEX input means the recorder does not allow the title to be edited.
			IsUnchange = string.Equals( match2.Groups["type"].Value, "hidden" );

			IsUpdated = true;
			DateTime = DateTime.Now;
			// Refreshes the attached table row, if there is one, with the newly read values.
			UpdateRow();
			return this;
		}

		/// <summary>予約情報をDIGAに登録する</summary>
		/// <param name="diga">DIGAの参照</param>
		/// <returns>予約登録データを送信した時のHTML内容</returns>
		public string Append( DigaClass diga ) {
			Uri uri = new Uri( diga.Setting.Uri, "/cgi-bin/reserve_add.cgi" );
			// Passing an empty string means no page fields are merged, so the post contains only
			// the values this object sets.
			string post = GetPostData( string.Empty ) + "&RSV_FIX=onClick";
			string html = diga.UploadString( uri, post );
			// Without the confirmation text, the first response is returned, and the second post
			// is skipped.
			if( !html.Contains( "この内容で登録しますか？" ) ) return html;

			uri = new Uri( diga.Setting.Uri, "/cgi-bin/reserve_addq.cgi" );
			post = DigaClass.GetPostData( html ) + "&RSV_EXEC=onClick";
			html = diga.UploadString( uri, post );
			return html;
		}

		/// <summary>予約情報を試聴予約のリストに追加する</summary>
		/// <param name="views">試聴予約のリスト</param>
		/// <returns>空文字列</returns>
		public string Append( List<ReserveData> views ) {
			//指定の予約情報になるように候補データを追加する
			var clone = this.Clone();
			// The copy keeps no recording mode, because a viewing reservation does not record.
			clone.Mode = Mode.Empty;
			views.Add( clone );
			// Sorting uses CompareTo, so the list is ordered by the IsView flag, then by start
			// time, then by end time.
			views.Sort();
			int i = 1001;
			//並び順に RSV_NO を付与しておく
			foreach( var v in views ) v.Index = v.RsvNo = i++;
			return string.Empty;
		}
		#endregion 予約編集

		/// <summary>動画予約からHTMLフォーム送信用データを取得する</summary>
		/// <param name="html">抽出元のHTML</param>
		/// <returns>HTMLフォーム送信時のデータ</returns>
		public string GetPostData( string html ) {
			//HTMLデータの予約情報を抽出する
			var table = new Dictionary<string, string>();
			// The trailing "&" lets the last name=value pair match; a repeated name keeps its last
			// value.
			foreach( Match match in Regex.Matches( DigaClass.GetPostData( html ) + "&", "(?<name>.+?)=(?<value>.*?)&" ) ) {
				string name = match.Groups["name"].Value;
				string value = match.Groups["value"].Value;
				table[name] = value;
			}

			/*録画する予約内容
			 * cRVMD		日
			 * cRVHM1		開始時間
			 * cRVHM2		終了時間
			 * cCHSRC		チャンネル区分
			 * cCHNUM		チャンネル番号
			 * cRSPD1		録画モード
			 * cTHEX		手動入力番組名
			 */
			table["cRVMD"] = string.Format( "{0:MMdd}", Start );
			// Times are sent as four digits, so 21:05 is sent as "2105"; the date above is sent as
			// month and day only.
			table["cRVHM1"] = string.Format( "{0:HHmm}", Start );
			table["cRVHM2"] = string.Format( "{0:HHmm}", End );
			table["cCHSRC"] = Station.Channel.Text;
			table["cCHNUM"] = Station.Text;
			table["cRSPD1"] = Mode.Text;
			// The title is URL-encoded as Shift-JIS; G-code reservations send an empty title
			// through InputTitle.
			table["cTHEX"] = HttpUtility.UrlEncode( InputTitle, Encoding.GetEncoding( "Shift-JIS" ) );

			/*リピート情報
			 * cSUN - cSAT
			 * cSAT: 0x80 (1000 0000)
			 * cFRI: 0x40 (0100 0000)
			 * cTHU: 0x20 (0010 0000)
			 * cWED: 0x10 (0001 0000)
			 * cTUE: 0x08 (0000 1000)
			 * cMON: 0x04 (0000 0100)
			 * cSUN: 0x02 (0000 0010)
			 * その他: 0xfe (1111 1110)
			 */
			foreach( string week in Weeks ) {
				int index = Array.IndexOf( weekNames, week );
				// Entries in weekNames get 2^(index+1) in hex, so cMON (index 1) becomes "4" and
				// cSAT (index 6) becomes "80"; any other name gets "fe".
				string text = ( index == -1 ) ? "fe" : string.Format( "{0:X}", (int)Math.Pow( 2, index + 1 ) );
				table[week] = text;
			}

			//HTMLフォーム送信用に予約情報を文字列にまとめる
			string list = string.Empty;
			foreach( var pair in table ) list += string.Format( "{0}={1}&", pair.Key, pair.Value );
			// Every pair is written with a trailing "&", and the final one is trimmed off.
			return list.Trim( '&' );
		}

		/// <summary>予約情報取得のREQUEST URIを取得する</summary>
		/// <param name="diga">DIGAの参照</param>
		/// <returns>REQUEST URI</returns>
		public Uri GetReserveUri( DigaClass diga ) {
			// Leading "?" and "&" are removed so the query joins cleanly after the fixed "?"
			// below.
			string query = Query.TrimStart( '?', '&' );
			return new Uri( diga.Setting.Uri, "/cgi-bin/reserve_list.cgi?" + query );
		}

		/// <summary>
		/// Orders by Index, with a null sorting before any object; two references to the same
		/// object, or two nulls, compare equal.
		/// </summary>
		public static int Compare( object x, object y ) {
			ReserveData l = x as ReserveData;
			ReserveData r = y as ReserveData;
			if( l == r ) return 0;
			if( l == null ) return -1;
			if( r == null ) return 1;
			return l.Index.CompareTo( r.Index );
		}

		public int CompareTo( object obj ) {
			ReserveData data = obj as ReserveData;
			if( data == null ) return -1;
			// false sorts before true, so recordings come before viewing reservations; a
			// non-ReserveData argument sorts this object first.
			int v = IsView.CompareTo( data.IsView );
			if( v != 0 ) return v;
			v = DateTime.Compare( Start, data.Start );
			if( v != 0 ) return v;
			v = DateTime.Compare( End, data.End );
			return v;
		}

		public override bool Equals( object obj ) {
			var data = obj as ReserveData;
			if( data == null ) return base.Equals( obj );
			// Two ReserveData objects are equal when their RsvNo values match; any other argument
			// falls back to reference equality.
			return Object.Equals( this.RsvNo, data.RsvNo );
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>テキスト表示</summary>
		/// <returns>番組名と開始日時</returns>
		public override string ToString() { return string.Format( "{0} {1:g}", DisplayTitle, Start ); }

		#region HTMLフォーム送信からの予約データのパース
		/// <summary>予約情報を取得する</summary>
		public static List<ReserveData> GetReserves( DigaClass diga ) {
			// Presses the reservation list button through a post to the recorder's control page
			// and parses the page it returns.
			Uri uri = new Uri( diga.Setting.Uri, "/cgi-bin/dvdr/dvdr_ctrl.cgi" );
			string html = diga.UploadString( uri, "cCMD_RSVLST=onClick" );
			return GetReserves( diga, html );
		}

		/// <summary>予約データを取得する</summary>
		/// <param name="diga">取得したDIGAの参照</param>
		/// <param name="html">抽出元のHTMLコード</param>
		/// <returns>予約情報</returns>
		public static List<ReserveData> GetReserves( DigaClass diga, string html ) {
			List<ReserveData> datas = new List<ReserveData>();
			// Every table row with the s_Bffffff class becomes one reservation; the columns are
			// read by position, 0 to 6.
			foreach( Match tr in Regex.Matches( html, "<tr class=\"s_Bffffff\">(?<tr>(?:.|\n)+?)</tr>" ) ) {
				var data = new ReserveData( diga );

				//htmlデータの予約情報を測定する
				MatchCollection tds = Regex.Matches( tr.Groups["tr"].Value, "<td.*?>(?<td>(?:.|\n)+?)</td>" );
				for( int i = 0 ; i < tds.Count ; i++ ) {
					string v = tds[i].Groups["td"].Value;
					v = Regex.Replace( v, "<.+?>", "" );
					v = HttpUtility.HtmlDecode( v );
					if( i == 0 ) Int32.TryParse( v, out data.Index );
					if( i == 1 ) data.IsRecording = v.Contains( "●" );
					if( i == 2 ) {
						// The date cell holds only month/day, so the parse fills in the current
						// year; a date earlier than today is moved to next year, so a "1/5" row
						// read in December lands in January.
						DateTime.TryParse( Regex.Replace( v, "\\n(?<date>\\d+/\\d+)\\(.\\)\\n", "${date}" ), out data.Start );
						if( data.Start < DateTime.Today ) data.Start = data.Start.AddYears( 1 );
					}
					if( i == 3 ) data.Station = diga.GetStation( v );
					if( i == 4 ) {
						Match match = Regex.Match( v, "(?<start>\\d+:\\d+)～(?<end>\\d+:\\d+)" );
						// Rebuilds Start and End from the parsed date plus the times in this cell,
						// so this column must come after the date column.
						DateTime.TryParse( string.Format( "{0:yyyy/MM/dd} {1}", data.Start, match.Groups["start"].Value ), out data.Start );
						DateTime.TryParse( string.Format( "{0:yyyy/MM/dd} {1}", data.Start, match.Groups["end"].Value ), out data.End );
						//日付をまたいだときは日付を加算する
						if( data.Start > data.End ) data.End = data.End.AddDays( 1 );
					}
					if( i == 5 ) data.Mode = diga.GetMode( v );
					// Keeps the raw status text and treats a status containing 実行切 as disabled.
					if( i == 6 ) data.IsActive = !( data.Status = v ).Contains( "実行切" );
				}

				//コンテンツリンクを分解して処理する
				Match m = Regex.Match( tr.Groups["tr"].Value, "/cgi-bin/reserve_list.cgi?(?<query>.*?ANC_RSVLSTNO=(?<no>.*?)&.*?)\">" );
				// The link query is kept for GetReserveUri, and ANC_RSVLSTNO in it supplies RsvNo;
				// with no link, both stay empty or 0.
				data.Query = m.Groups["query"].Value;
				Int32.TryParse( m.Groups["no"].Value, out data.RsvNo );

				//データリストに追加する
				datas.Add( data );
			}

			return datas;
		}
		#endregion 予約データのパース

		#region HTTP ClientのGETコマンドによるデータ取得のパース処理
		/// <summary>REQUEST URI から予約データを取得する</summary>
		/// <param name="url">REQUEST URI</param>
		/// <returns>番組表情報</returns>
		public static ReserveData GetReserve( DigaClass diga, string url ) {
			// The page is downloaded with a separate client decoded as UTF-8, not with the DIGA's
			// client.
			using( WebClient wc = new WebClient() ) {
				wc.Encoding = Encoding.UTF8;
				var html = wc.DownloadString( url );
				return GetReserve( diga, url, html );
			}
		}

		/// <summary>番組表から予約データを取得する</summary>
		/// <param name="diga">DIGA情報の参照</param>
		/// <param name="url">REQUEST URI</param>
		/// <param name="html">抽出先のHTML</param>
		/// <returns>予約データ</returns>
		public static ReserveData GetReserve( DigaClass diga, string url, string html ) {
			var data = new ReserveData( diga );

			// The EPG code is the number in the /schedule/{n}.action part of the URL; any other
			// URL leaves it empty.
			Match match = Regex.Match( url, MainForm.EpgDomain + "/schedule/(?<epg>\\d+?).action" );
			data.EpgCode = match.Groups["epg"].Value;

			// Only blocks with the contBlock utileSetting class are read; one block may carry the
			// program heading and another the overview.
			MatchCollection mc = Regex.Matches( html, "<div class=\"contBlock utileSetting\">(?<block>(?:.|\n)+?)</div> <!-- contBlock -->" );
			foreach( Match m in mc ) {
				string block = m.Groups["block"].Value;

				//番組のタグ群を探す
				match = Regex.Match( block, "<h.+?class=\"basicContTitle\".*?>" );
				if( match.Success ) {
					match = Regex.Match( block, "<h.+?class=\"basicContTitle\".*?>(?<value>.+?)</.+?>" );
					data.Title = GetTagText( match.Groups["value"].Value );

					//番組時間は先頭のdd
					MatchCollection dds = Regex.Matches( block, "<dd.*?>(?<value>(?:.|\n)+?)</dd>" );
					// The time text is cut at the first &nbsp; and then matched for "M/d" and two
					// "HH:mm" times separated by ～.
					match = Regex.Match( Regex.Replace( dds[0].Groups["value"].Value, "^\\s*(?<value>.+)\\&nbsp;(?:.|\n)+?$", "${value}" ),
										 "\\s*(?<date>\\d+\\s*/\\s*\\d+).*?(?<start>\\d+:\\d+)\\s*～\\s*(?<end>\\d+:\\d+)" );

					// The page gives no year, so the current one is used; a start more than six
					// months in the past is moved to next year.
					DateTime.TryParse( string.Format( "{0}/{1} {2}", DateTime.Now.Year, match.Groups["date"].Value, match.Groups["start"].Value ), out data.Start );
					if( data.Start < DateTime.Now.AddMonths( -6 ) ) data.Start = data.Start.AddYears( 1 );

					// End uses Start's year, and an end earlier than the start moves to the next
					// day, so 23:30～00:30 ends after midnight.
					DateTime.TryParse( string.Format( "{0}/{1} {2}", data.Start.Year, match.Groups["date"].Value, match.Groups["end"].Value ), out data.End );
					if( data.Start > data.End ) data.End = data.End.AddDays( 1 );

					//放送局名は2つ目にくるdd
					string text = GetTagText( dds[1].Groups["value"].Value, 1 );
					data.Station = diga.GetStation( text );
					// If the trimmed station text finds no station, the raw cell markup is tried
					// as the station name.
					if( Station.Empty.Equals( data.Station ) ) data.Station = diga.GetStation( dds[1].Groups["value"].Value );

					//ジャンルは3つ目にくるdd
					data.Genre = GetTagText( dds[2].Groups["value"].Value, 0 );
				}

				//番組概要のタグ群を探す
				match = Regex.Match( block, "<h.*?>番組概要</h.*?>" );
				if( match.Success ) {
					//番組概要は、概要、詳細の順番で構成される。
					MatchCollection ps = Regex.Matches( block, "<p.*?>(?<value>(?:.|\n)+?)</p>" );
					// The first paragraph is the overview, kept with its last tag removed, and the
					// second is the detail with all tags stripped.
					data.Overview = GetTagText( ps[0].Groups["value"].Value );
					data.Detail = GetTagText( ps[1].Groups["value"].Value, 0 );

					MatchCollection spans = Regex.Matches( block, "<span.*?>(?<value>(?:.|\n)+?)</span>" );
					var texts = new List<string>();

					//spanの文字列を備考として登録しておく
					for( int i = 0 ; i < spans.Count ; i++ ) texts.Add( GetTagText( spans[i].Groups["value"].Value ) );

					// All span texts in the block are joined with " / " into Note, in page order.
					data.Note = string.Join( " / ", texts.ToArray() );
				}
			}
			return data;
		}

		/// <summary>タグ情報から文字列を抽出する</summary>
		/// <param name="text">タグ情報</param>
		/// <returns>文字列</returns>
		private static string GetTagText( string text ) { return GetTagText( text, -1 ); }

		/// <summary>タグ情報から文字列を抽出する</summary>
		/// <param name="text">タグ情報</param>
		/// <param name="flag">解析フラグ「0」= タグをすべて除去<br />「1」= 最後の区切りより前を取り出し<br />「other」= 末尾のタグを除去</param>
		/// <returns>文字列</returns>
		private static string GetTagText( string text, int flag ) {
			// Mode 0 strips all tags, trims, and turns each CRLF (and the tabs after it) into a
			// blank line between paragraphs.
			if( flag == 0 ) {
				text = Regex.Replace( text, "<.+?>", "" );
				text = Regex.Replace( text, "^\\s*(?<value>(?:.|\n)+?)\\s*$", "${value}" );
				text = Regex.Replace( text, "\\r\\n\\t*", "\r\n\r\n" );
			}
			else if( flag == 1 ) {
				// Mode 1 keeps the text on the first line up to the last space, "<" or "(" that is
				// followed by more text.
				text = Regex.Replace( text, "^\\s*(?<value>.+)(\\s|\\<|\\()(?:.|\n)+?$", "${value}" );
			}
			else {
				// Any other mode trims the text and drops one tag pair at its end, if there is
				// one.
				text = Regex.Replace( text, "^\\s*(?<value>.+?)\\s*(\\<.+?\\>.*?\\</.+?\\>)?\\s*$", "${value}" );
			}
			// HTML entities are decoded last, after tag removal, so decoded "<" characters are not
			// stripped as tags.
			text = HttpUtility.HtmlDecode( text );
			return text;
		}
		#endregion リクエスト情報からのパース

		#region 予約情報のシリアライズ処理
		/// <summary>予約情報のシリアライズ処理</summary>
		/// <param name="file">ファイル名</param>
		/// <param name="list">予約情報のリスト</param>
		public static void Serialize( string file, List<ReserveData> list ) {
			// Station, Mode and DriveType are the extra known types, and Deserialize below uses
			// the same set; the XmlIgnore members are not written.
			var types = new Type[]{ typeof( DigaClass.Station ), typeof( DigaClass.Mode ), typeof( DigaClass.DriveType ) };
			var serializer = new XmlSerializer( typeof( List<ReserveData> ), types );
			//書き込むファイルを開く（UTF-8 BOM無し）
			using( var sw = new StreamWriter( file, false, new UTF8Encoding( false ) ) ) {
				//シリアル化し、XMLファイルに保存する
				serializer.Serialize( sw, list );
			}
		}

		/// <summary>予約情報の逆シリアライズ処理 前処理のファイルチェックはしない</summary>
		/// <returns>予約情報のリスト</returns>
		public static List<ReserveData> Deserialize( string file ) {
			// Reads with the same known types as Serialize; the result is null if the root is not
			// a List<ReserveData>.
			var types = new Type[]{ typeof( DigaClass.Station ), typeof( DigaClass.Mode ), typeof( DigaClass.DriveType ) };
			var serializer = new XmlSerializer( typeof( List<ReserveData> ), types );
			//UTF-8 BOM無しのストリームから逆シリアル化する
			using( var sr = new StreamReader( file, new UTF8Encoding( false ) ) )
				return serializer.Deserialize( sr ) as List<ReserveData>;
		}

		/// <summary>各DIGAの予約情報と試聴予約をまとめて取得する</summary>
		/// <param name="digaList">DIGA情報のリスト</param>
		/// <returns>予約情報のリスト</returns>
		public static List<ReserveData> GetReserveList( List<DigaClass> digaList ) {
			// Groups the output by DIGA in list order, and stamps each item with its recorder's
			// name so it can be matched again after a reload.
			var list = new List<ReserveData>();

			foreach( var diga in digaList ) {

				var temp = new List<ReserveData>();

				//予約番組表を先に抽出する
				foreach( var data in diga.ReserveList ) {
					data.DigaName = diga.Name;
					temp.Add( data );
				}
				// The saved reservations are used only when the recorder returned none, so live
				// data wins whenever it exists.
				if( temp.Count <= 0 ) foreach( var data in diga.SavedReserveList ) {
						data.DigaName = diga.Name;
						temp.Add( data );
					}
				foreach( var data in diga.ViewList ) {
					data.DigaName = diga.Name;
					temp.Add( data );
				}
				list.AddRange( temp );
			}
			return list;
		}

		/// <summary>予約情報を対応するDIGAに登録する</summary>
		/// <param name="list">予約情報のリスト</param>
		/// <param name="digaList">DIGA情報のリスト</param>
		public static void SetReserveList( List<ReserveData> list, List<DigaClass> digaList ) {
			// Reconnects loaded reservations to the recorder with the same name and looks up the
			// station again by name on that recorder; an item with no matching recorder is left
			// unattached.
			foreach( var data in list ) {
				foreach( var diga in digaList ) {
					if( string.Equals( diga.Name, data.DigaName ) ) {
						data.Diga = diga;
						data.Station = diga.GetStation( data.Station.Name );
						// Viewing reservations go back to ViewList and all others to
						// SavedReserveList, which GetReserveList reads when the live list is
						// empty.
						if( data.IsView ) diga.ViewList.Add( data );
						else diga.SavedReserveList.Add( data );
					}
				}
			}
		}

		#endregion シリアライズ処理

		//HTMLフォームの曜日名と表示用の曜日
		private static string[] weekNames = new string[] { "cSUN", "cMON", "cTUE", "cWED", "cTHU", "cFRI", "cSAT" };
		/// <summary>
		/// Kept index-aligned with weekNames, so the entry at a position in weekNames shows as the
		/// character at the same position here.
		/// </summary>
		private static string[] weekTexts = new string[] { "日", "月", "火", "水", "木", "金", "土" };

		//ソートで使用する
		public class Comparer : System.Collections.IComparer {
			/// <summary>
			/// Exposes the static Index-based order as an IComparer for non-generic sort APIs; it
			/// differs from CompareTo, which orders by time.
			/// </summary>
			public int Compare( object x, object y ) { return ReserveData.Compare( x, y ); }
		}
	}
}
