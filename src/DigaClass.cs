using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DIGA録画予約アプリ {
	/// <summary>DIGA（録画機器）の制御</summary>
	public class DigaClass {
		#region 放送波・放送局・録画モード
		/// <summary>放送波（地上D・BSなど）</summary>
		public class Channel {
			/// <summary>並び順</summary>
			public int Code;
			/// <summary>表示名</summary>
			public string Name;
			/// <summary>放送波の区分（cCHSRC）</summary>
			public string Text;
			/// <summary>放送局のリスト</summary>
			public List<Station> StationList = new List<Station>();

			public Channel() { Name = Text = string.Empty; }

			public Channel( int code, string name, string text ) : this() {
				Code = code;
				Name = name;
				Text = text;
			}

			/// <summary>放送局に放送波の参照をセットする</summary>
			public void SetChannel() { foreach( var s in StationList ) s.Channel = this; }

			public override string ToString() { return Name; }
		}

		/// <summary>放送局</summary>
		public class Station : IComparable {
			/// <summary>未定義の放送局</summary>
			public static Station Empty = new Station() { Name = StatusData.Empty };

			/// <summary>並び順</summary>
			public int Index;
			/// <summary>放送局名</summary>
			public string Name = string.Empty;
			/// <summary>チャンネル番号（cCHNUM）</summary>
			public int Number;
			/// <summary>リモコンのボタン番号</summary>
			public int Button;
			/// <summary>サブチャンネル</summary>
			public int Sub;
			/// <summary>番組表のエリア番号</summary>
			public int Code;
			/// <summary>番組表のエリア名</summary>
			public string Region = string.Empty;

			/// <summary>放送波（XMLには保存しない）</summary>
			[XmlIgnore]
			public Channel Channel;

			/// <summary>チャンネル番号のテキスト</summary>
			public string Text { get { return Number.ToString(); } }

			public Station() { }

			public Station( int index, string name, Channel channel, int number, int button, int sub ) {
				Index = index;
				Name = name;
				Channel = channel;
				Number = number;
				Button = button;
				Sub = sub;
			}

			public Station Clone() { return (Station)MemberwiseClone(); }

			public int CompareTo( object obj ) { return string.Compare( Name, Convert.ToString( obj ), StringComparison.Ordinal ); }

			public override string ToString() { return Name; }
		}

		/// <summary>録画モード</summary>
		public class Mode : IComparable {
			/// <summary>未定義の録画モード</summary>
			public static readonly Mode Empty = new Mode( StatusData.Empty, string.Empty, -1, 1 );

			/// <summary>モード名（cCMD_モード名）</summary>
			public string Name;
			/// <summary>予約の録画モード（cRSPD1）</summary>
			public string Text;
			/// <summary>種類（DR / AVC）</summary>
			public int Type;
			/// <summary>DRモードに対する録画時間の倍率</summary>
			public double Rate = 1;

			public Mode() { Name = Text = string.Empty; }

			public Mode( string name, string text, int type, double rate ) {
				Name = name;
				Text = text;
				Type = type;
				Rate = rate;
			}

			public Mode Clone() { return (Mode)MemberwiseClone(); }

			/// <summary>現在のモードでの残量を、このモードでの残量に換算する</summary>
			/// <param name="remain">現在のモードでの残量</param>
			/// <param name="current">現在のモード</param>
			public TimeSpan GetSpan( TimeSpan remain, Mode current ) {
				// A missing, empty or non-positive current rate counts as 1, so the division never
				// hits zero.
				double rate = ( current == null || ReferenceEquals( current, Empty ) || current.Rate <= 0 ) ? 1 : current.Rate;
				// Example: 60 minutes left in HG (rate 2) converts to floor(60 × 5.5 / 2) = 165
				// minutes in HE.
				return TimeSpan.FromMinutes( Math.Floor( remain.TotalMinutes * Rate / rate ) );
			}

			/// <summary>時間のテキスト（時間:分）</summary>
			public static string GetSpanText( TimeSpan span ) { return string.Format( "{0:D2}:{1:D2}", (int)span.TotalHours, span.Minutes ); }

			public int CompareTo( object obj ) { return string.Compare( Name, Convert.ToString( obj ), StringComparison.Ordinal ); }

			public override string ToString() { return Name; }
		}

		/// <summary>ドライブ（機器状態の表示名）</summary>
		public enum DriveType { Empty, HDD, BD }

		/// <summary>ジョブ（DIGAへの要求）</summary>
		public class Job {
			/// <summary>ジョブ名</summary>
			public string Name;
			/// <summary>優先度（小さい方が先）</summary>
			public int Priority;
			/// <summary>ジョブのデータ</summary>
			public object Data;
			/// <summary>ジョブを登録した親ジョブ名</summary>
			public string Parent = string.Empty;
			/// <summary>中断中か</summary>
			public bool Suspended;
			/// <summary>登録順</summary>
			public long Seq;

			/// <summary>
			/// 0x1000 is the default priority, and smaller values run first.
			/// </summary>
			public Job( string name ) : this( name, 0x1000, null ) { }

			public Job( string name, object data ) : this( name, 0x1000, data ) { }

			public Job( string name, int priority, object data ) {
				Name = name;
				Priority = priority;
				Data = data;
			}
		}
		#endregion

		#region プロパティ
		/// <summary>機器の設定</summary>
		public SettingData Setting { get; private set; }
		/// <summary>機器の名称</summary>
		public string Name { get { return Setting.Name; } }
		/// <summary>HTTP クライアント（DIGAは Shift-JIS）</summary>
		public WebClient Client { get; private set; }
		/// <summary>機器状態</summary>
		public StatusData Status { get; private set; }
		/// <summary>ジョブを実行するバックグラウンド処理</summary>
		public BackgroundWorker Worker { get; private set; }
		/// <summary>機器状態の定期取得タイマー</summary>
		public System.Windows.Forms.Timer Timer { get; private set; }
		/// <summary>画面に表示中の機器か</summary>
		public bool IsActive { get; set; }
		/// <summary>待機を中止するか</summary>
		public bool IsCanceled { get; set; }
		/// <summary>ログイン済みか</summary>
		public bool LoggedIn { get; private set; }

		/// <summary>受信できる放送波</summary>
		public List<Channel> ChannelList { get { return Setting.ChannelList; } }
		/// <summary>録画モード</summary>
		public List<Mode> ModeList = new List<Mode>() {
			new Mode( "DR", "DR", 0, 1 ), new Mode( "HG", "HG", 1, 2 ), new Mode( "HX", "HX", 1, 3 ), new Mode( "HE", "HE", 1, 5.5 ),
			new Mode( "HL", "HL", 1, 8 ), new Mode( "HM", "HM", 1, 11 ), new Mode( "HZ", "HZ", 1, 15 ),
		};

		/// <summary>録画済み番組のリスト</summary>
		public List<RecordData> RecordList = new List<RecordData>();
		/// <summary>DIGAから取得した予約</summary>
		public List<ReserveData> ReserveList = new List<ReserveData>();
		/// <summary>保存されていた予約（Reserve.xml）</summary>
		public List<ReserveData> SavedReserveList = new List<ReserveData>();
		/// <summary>試聴予約</summary>
		public List<ReserveData> ViewList = new List<ReserveData>();

		private List<Job> jobs = new List<Job>();
		private List<string> suspended = new List<string>();
		private Job current;
		private long seq;
		#endregion

		/// <summary>コンストラクタ</summary>
		/// <param name="form">メイン画面（バッチ処理では null）</param>
		/// <param name="setting">機器の設定</param>
		public DigaClass( MainForm form, SettingData setting ) {
			Setting = setting;
			// Bodies and responses are converted with Shift-JIS, so posted text must be
			// URL-encoded with the same encoding.
			Client = new WebClient() { Encoding = Encoding.GetEncoding( "Shift-JIS" ) };
			Status = new StatusData( this );

			Worker = new BackgroundWorker() { WorkerReportsProgress = true };
			Worker.DoWork += Worker_DoWork;
			Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;

			//定期的に機器状態を取得する
			Timer = new System.Windows.Forms.Timer() { Interval = Math.Max( 1000, setting.Interval ) };
			// Each tick only queues a Status job, and PushJob drops it while an identical one is
			// still waiting.
			Timer.Tick += ( s, e ) => PushJob( new Job( "Status" ) );

			if( form != null ) {
				//表示中の機器だけが画面を更新する
				Worker.ProgressChanged += ( s, e ) => { if( IsActive ) form.Worker_ProgressChanged( s, e ); };
				Worker.RunWorkerCompleted += ( s, e ) => { if( IsActive ) form.Worker_RunWorkerCompleted( s, e ); };
				// BeginInvoke runs ShowRemain on the UI thread without blocking the raiser. It
				// throws when no window handle exists, hence the check.
				Status.RemainEvent += ( s, e ) => {
					if( IsActive && Status.IsRemain && form.IsHandleCreated ) form.BeginInvoke( new Func<DigaClass, bool>( form.ShowRemain ), this );
				};
			}
		}

		/// <summary>同じ設定の機器は同じ機器</summary>
		public override bool Equals( object obj ) {
			var diga = obj as DigaClass;
			// Instances with equal settings count as the same device, and GetHashCode follows
			// Setting to match.
			return diga != null && Equals( Setting, diga.Setting );
		}

		public override int GetHashCode() { return Setting.GetHashCode(); }

		public override string ToString() { return Name; }

		#region ジョブ管理
		/// <summary>ジョブを登録する（同じジョブが待機中なら登録しない）</summary>
		public void PushJob( Job job ) {
			lock( jobs ) {
				// Duplicates are checked only against waiting jobs, not the running one, so a
				// Status tick during a status fetch still queues one more.
				if( jobs.Any( j => j.Name == job.Name && j.Priority == job.Priority && Equals( j.Data, job.Data ) ) ) return;
				// Seq keeps first-in, first-out order among equal priorities.
				job.Seq = ++seq;
				// If the name was suspended before the job arrives, the job starts suspended.
				job.Suspended = suspended.Contains( job.Name );
				jobs.Add( job );
			}
			Next();
		}

		/// <summary>待機中のジョブをすべて取り消す</summary>
		public void ClearJob() {
			lock( jobs ) {
				jobs.Clear();
				suspended.Clear();
			}
			// The running job is not stopped. IsCanceled only tells waits to end.
			IsCanceled = true;
		}

		/// <summary>ジョブを中断する</summary>
		public void Suspend( string name ) {
			lock( jobs ) {
				if( !suspended.Contains( name ) ) suspended.Add( name );
				foreach( var job in jobs.Where( j => j.Name == name ) ) job.Suspended = true;
			}
		}

		/// <summary>中断したジョブを再開する</summary>
		public void Resume( string name ) {
			lock( jobs ) {
				suspended.Remove( name );
				foreach( var job in jobs.Where( j => j.Name == name ) ) job.Suspended = false;
			}
			Next();
		}

		/// <summary>ジョブの状態 12以上:実行中・待機中 8～11:中断中 8未満:なし</summary>
		/// <param name="name">ジョブ名（空はすべてのジョブ）</param>
		public int GetInAction( string name ) {
			int action = 0;
			lock( jobs ) {
				foreach( var job in current == null ? jobs : jobs.Concat( new Job[] { current } ) ) {
					// Bit 8 marks any matching job and bit 4 only a non-suspended one, so an
					// active match gives 12 and suspended-only matches give 8. Names match by
					// substring or by Parent, so "Update" also covers the SetRecord and DelRecord
					// jobs it queued, and the running job counts too.
					if( string.IsNullOrEmpty( name ) || job.Name.Contains( name ) || job.Parent == name ) action |= job.Suspended ? 8 : 12;
				}
			}
			return action;
		}

		/// <summary>優先度の高い（値の小さい）ジョブから、登録順に1つずつ実行する</summary>
		private void Next() {
			Job job;
			lock( jobs ) {
				// Only one job runs at a time. RunWorkerAsync throws while the worker is busy, so
				// both the current slot and IsBusy must be clear.
				if( current != null || Worker.IsBusy ) return;
				job = jobs.Where( j => !j.Suspended ).OrderBy( j => j.Priority ).ThenBy( j => j.Seq ).FirstOrDefault();
				if( job == null ) return;
				jobs.Remove( job );
				current = job;
			}
			// Error and cancel flag are reset per job, so they reflect only this job.
			Status.Error = string.Empty;
			IsCanceled = false;
			Worker.RunWorkerAsync( job );
		}

		private void Worker_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e ) {
			// Clearing current lets Next start. With no synchronization context (batch use), the
			// next job starts at once.
			lock( jobs ) current = null;
			//画面側の完了処理の後に、次のジョブを開始する
			var context = SynchronizationContext.Current;
			if( context != null ) context.Post( o => Next(), null );
			else Next();
		}

		private void Worker_DoWork( object sender, DoWorkEventArgs e ) {
			var job = (Job)e.Argument;
			Worker.ReportProgress( -1, string.Format( "[{0}] {1} を実行中です。", Name, job.Name ) );
			try {
				switch( job.Name ) {
					case "Login": Login( Setting.CryptoPassword ); break;
					case "Status": Status.GetStatus(); break;
					case "Power":
						if( job.Data is bool ) Status.ChangePower( (bool)job.Data );
						else Status.ChangePower();
						break;
					case "Drive": Status.ChangeDrive(); break;
					case "Rec": Status.SetRecording( (bool)job.Data ); break;
					case "Stop": Status.SetForcedStop(); break;
					case "Off": Status.SetOffTimer( (int)job.Data ); break;
					case "Station": Status.ChangeStation( (Station)job.Data ); break;
					case "Mode": Status.ChangeMode( (Mode)job.Data ); break;
					case "Reserve": e.Result = Reserve( (ReserveData)job.Data ); break;
					case "SetReserve":
						Status.GetError( ( (ReserveData)job.Data ).Change( this ) );
						e.Result = GetReserve();
						break;
					case "DelReserve":
						Status.GetError( ( (ReserveData)job.Data ).Delete( this ) );
						e.Result = GetReserve();
						break;
					case "GetReserve": e.Result = GetReserve(); break;
					case "GetRecord": e.Result = GetRecord( job ); break;
					case "SetRecord": SetRecord( (RecordData)job.Data ); break;
					case "DelRecord": DelRecord( (RecordData)job.Data ); break;
					case "Update": Update( (List<RecordData>)job.Data ); break;
				}
			}
			catch( Exception ex ) { Status.Error = ex.Message; }
			// Any exception, including a Data value of the wrong type for the job, ends up in
			// Status.Error and is reported once with 100.
			if( Status.IsError ) Worker.ReportProgress( 100, Status.Error );
		}
		#endregion

		#region DIGAの操作
		/// <summary>DIGAにログインする</summary>
		/// <param name="cryptoPassword">暗号化したパスワード</param>
		/// <returns>ログインできたか</returns>
		public bool Login( string cryptoPassword ) {
			Uri uri = new Uri( Setting.Uri, "/cgi-bin/login.cgi" );
			// The password is decrypted only here and URL-encoded in Shift-JIS.
			string post = string.Format( "cPASSWD={0}&cCMD_LOGIN=onClick", HttpUtility.UrlEncode( SettingData.Decrypt( cryptoPassword ), Client.Encoding ) );
			string html = UploadString( uri, post );
			// A response without an error counts as logged in, and the same page is parsed for
			// status so no second request is needed.
			LoggedIn = !Status.GetError( html );
			if( LoggedIn ) Status.GetStatus( html );
			return LoggedIn;
		}

		/// <summary>予約を登録・変更する（試聴予約は機器に送らない）</summary>
		private List<ReserveData> Reserve( ReserveData data ) {
			// Viewing reservations stay local, and Contains keeps the same one from being added
			// twice.
			if( data.IsView ) {
				if( !ViewList.Contains( data ) ) data.Append( ViewList );
				return GetReserves();
			}
			// Sending it as a real reservation takes it out of the viewing list.
			ViewList.Remove( data );
			// An existing reservation with a saved query is changed in place, and anything else is
			// sent as a new reservation.
			if( data.RsvNo != 0 && !string.IsNullOrEmpty( data.Query ) ) Status.GetError( data.Change( this ) );
			else Status.SetReserve( data );
			return GetReserve();
		}

		/// <summary>DIGAの予約一覧と各予約の詳細を取得する</summary>
		private List<ReserveData> GetReserve() {
			var list = ReserveData.GetReserves( this );
			for( int i = 0 ; i < list.Count ; i++ ) {
				// i stays below Count inside the loop, so no division by zero occurs. With 4 items
				// it reports 0, 25, 50 and 75.
				Worker.ReportProgress( i * 100 / list.Count, string.Format( "予約情報を取得中です。({0:#,0} / {1:#,0} 件)", i + 1, list.Count ) );
				list[i].Update( this );
				list[i].DigaName = Name;
				// Selection survives a refresh by matching reservation numbers.
				var old = ReserveList.Find( r => r.RsvNo == list[i].RsvNo );
				if( old != null ) list[i].IsSelected = old.IsSelected;
			}
			ReserveList.Clear();
			ReserveList.AddRange( list );
			return GetReserves();
		}

		/// <summary>表示する予約（DIGAの予約、未取得なら保存されていた予約、と試聴予約）</summary>
		public List<ReserveData> GetReserves() {
			// A new list is returned so callers cannot change the stored lists. Saved reservations
			// are shown only until the first fetch fills ReserveList.
			var list = new List<ReserveData>( ReserveList.Count > 0 ? ReserveList : SavedReserveList );
			list.AddRange( ViewList );
			return list;
		}

		/// <summary>録画済み番組のリストを1ページ取得する（続きがあれば次のページのジョブを登録する）</summary>
		private List<RecordData> GetRecord( Job job ) {
			int page = (int)job.Data;
			string html = DownloadString( new Uri( Setting.Uri, "/cgi-bin/title_list.cgi?TTL_PAGE=" + page ) );
			if( Status.GetError( html ) ) return null;
			// Page 1 starts a new listing, and later pages append to it.
			if( page == 1 ) RecordList.Clear();

			var list = new List<RecordData>();
			// A row with fewer than six cells throws, and the job ends with that message in
			// Status.Error. Cells are index, date, station, length, title and status, in that
			// order.
			foreach( Match tr in Regex.Matches( html, "<tr class=\"s_Bffffff\">(?<tr>.+?)</tr>" ) ) {
				var tds = Regex.Matches( tr.Groups["tr"].Value, "<td.*?>(?<td>.*?)</td>" ).Cast<Match>()
					.Select( m => HttpUtility.HtmlDecode( Regex.Replace( m.Groups["td"].Value, "<.+?>", "" ) ).Trim() ).ToList();
				// Playing (再生) is tested before protected (保護), so a row showing both gets 2.
				var record = new RecordData() {
					FileName = Regex.Match( tr.Value, "name=\"cTTLNO\" value=\"(?<id>.*?)\"" ).Groups["id"].Value,
					Station = tds[2],
					Length = tds[3],
					Title = tds[4],
					Status = tds[5],
					Flag = tds[5].Contains( "再生" ) ? 2 : tds[5].Contains( "保護" ) ? 4 : 0,
				};
				int index;
				// Text that cannot be parsed leaves index 0 and date DateTime.MinValue.
				int.TryParse( tds[0], out index );
				record.Index = index;
				DateTime date;
				DateTime.TryParse( tds[1], out date );
				record.Date = date;
				list.Add( record );
			}
			RecordList.AddRange( list );

			int total;
			int.TryParse( Regex.Match( html, "全(?<total>\\d+)件" ).Groups["total"].Value, out total );
			// Paging stops on an empty page even if the total is not reached, so a wrong total
			// cannot loop forever. Example: with a total of 250 and 200 collected, the next page
			// is queued at the same priority.
			if( list.Count > 0 && RecordList.Count < total ) PushJob( new Job( "GetRecord", job.Priority, page + 1 ) );
			Worker.ReportProgress( total == 0 ? 100 : RecordList.Count * 100 / total, string.Format( "録画一覧を取得しました。({0:#,0} / {1:#,0} 件)", RecordList.Count, total ) );
			return list;
		}

		/// <summary>録画番組のタイトルを変更する</summary>
		private void SetRecord( RecordData record ) {
			Uri uri = new Uri( Setting.Uri, "/cgi-bin/title_edit.cgi" );
			string post = string.Format( "cTTLNO={0}&cTHEX={1}&TTL_EDIT=onClick", record.FileName, HttpUtility.UrlEncode( record.NewTitle, Client.Encoding ) );
			string html = UploadString( uri, post );
			if( Status.GetError( html ) ) record.Status = Status.Error;
			else {
				record.Title = record.NewTitle;
				record.NewTitle = string.Empty;
				// Flag 0 clears the pending change, so Update does not send it again.
				record.Flag = 0;
				record.Status = "変更しました。";
			}
			if( record.Row != null ) Worker.ReportProgress( 100, record );
		}

		/// <summary>録画番組を削除する</summary>
		private void DelRecord( RecordData record ) {
			string html = UploadString( new Uri( Setting.Uri, "/cgi-bin/title_edit.cgi" ), string.Format( "cTTLNO={0}&TTL_DEL=onClick", record.FileName ) );
			// The device may answer with a confirmation page. Its form fields are posted back with
			// TTL_EXEC to confirm, and without that page the first response is checked as it is.
			if( html.Contains( "このタイトルを削除しますか？" ) ) {
				html = UploadString( new Uri( Setting.Uri, "/cgi-bin/title_delq.cgi" ), GetPostData( html ) + "&TTL_EXEC=onClick" );
			}
			if( Status.GetError( html ) ) record.Status = Status.Error;
			else {
				// Flag 4 marks the title deleted, so Update does not send it again.
				record.Flag = 4;
				record.Status = "削除しました。";
			}
			if( record.Row != null ) Worker.ReportProgress( 100, record );
		}

		/// <summary>変更予定・削除予定の録画番組をすべて処理する</summary>
		private void Update( List<RecordData> list ) {
			foreach( var record in list.ToList() ) {
				string name = record.Flag == 1 ? "SetRecord" : record.Flag == 3 ? "DelRecord" : null;
				// Priority 0x1100 + Index (4352 + Index) puts these after default 0x1000 jobs and
				// runs them in record order. Parent lets GetInAction("Update") track them.
				if( name != null ) PushJob( new Job( name, 0x1100 + record.Index, record ) { Parent = "Update" } );
			}
		}

		/// <summary>指定の状態の録画番組の数</summary>
		/// <param name="list">録画番組のリスト（null は録画済み番組のリスト）</param>
		/// <param name="flag">状態</param>
		public int GetRecordCount( List<RecordData> list, int flag ) { return ( list ?? RecordList ).Count( r => r.Flag == flag ); }
		#endregion

		#region 放送局・録画モードの検索
		/// <summary>表示名から放送局を探す（見つからなければ Station.Empty）</summary>
		public Station GetStation( string text ) {
			if( string.IsNullOrEmpty( text ) ) return Station.Empty;
			// Stations with empty names are dropped because every text contains the empty string,
			// so they would match anything in the partial search.
			var stations = ChannelList.SelectMany( c => c.StationList ).Where( s => !string.IsNullOrEmpty( s.Name ) ).ToList();
			// An exact match wins over a partial one in either direction, and the first station in
			// channel order is taken.
			return stations.FirstOrDefault( s => s.Name == text ) ??
				stations.FirstOrDefault( s => text.Contains( s.Name ) || s.Name.Contains( text ) ) ?? Station.Empty;
		}

		/// <summary>表示名から録画モードを探す（見つからなければ Mode.Empty）</summary>
		public Mode GetMode( string text ) {
			return ModeList.FirstOrDefault( m => m.Name == text || m.Text == text ) ?? Mode.Empty;
		}
		#endregion

		#region HTTP
		public string DownloadString( Uri uri ) { return Client.DownloadString( uri ); }

		public string UploadString( Uri uri, string body ) { return Client.UploadString( uri, body ); }

		/// <summary>HTMLのフォームの値を送信用の文字列（name=value&amp;...）にする</summary>
		/// <param name="html">HTML</param>
		/// <returns>送信用の文字列（値はURLエンコード）</returns>
		public static string GetPostData( string html ) {
			var list = new List<string>();
			var encoding = Encoding.GetEncoding( "Shift-JIS" );
			foreach( Match input in Regex.Matches( html, "<input (?<attrs>[^>]*)>", RegexOptions.IgnoreCase ) ) {
				string attrs = input.Groups["attrs"].Value;
				// Only double-quoted attribute values are read; any other form yields an empty
				// string.
				string type = GetAttribute( attrs, "type" ).ToLower();
				string name = GetAttribute( attrs, "name" );
				//チェックボックス（曜日）は予約情報から送る
				if( string.IsNullOrEmpty( name ) || type == "checkbox" || type == "submit" || type == "button" || type == "reset" ) continue;
				// Only the selected radio button of a group is sent, as a browser would.
				if( type == "radio" && !attrs.Contains( "checked" ) ) continue;
				// The value is HTML-decoded first so entities are not sent literally, then
				// URL-encoded in Shift-JIS.
				list.Add( name + "=" + HttpUtility.UrlEncode( HttpUtility.HtmlDecode( GetAttribute( attrs, "value" ) ), encoding ) );
			}
			return string.Join( "&", list );
		}

		private static string GetAttribute( string attrs, string name ) {
			// The name goes into the pattern unescaped, so it must not contain regex
			// metacharacters.
			return Regex.Match( attrs, name + "=\"(?<value>[^\"]*)\"", RegexOptions.IgnoreCase ).Groups["value"].Value;
		}

		/// <summary>画面を応答させながら待機する</summary>
		public void Sleep( int milliseconds ) {
			// Messages are pumped every 50 ms, so other UI events run inside the wait and it can
			// overrun by about that much.
			DateTime end = DateTime.Now.AddMilliseconds( milliseconds );
			while( DateTime.Now < end ) {
				Application.DoEvents();
				Thread.Sleep( 50 );
			}
		}
		#endregion
	}
}
