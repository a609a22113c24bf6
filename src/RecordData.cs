/*
 * Describes one recording on the recorder and carries it between a DataTable row, XML lists and
 * delimited text files. GetDataRow links the record and its row in both directions. Match later
 * copies a planned new title and delete mark from a loaded list onto the record and that row.
 * Serialize and Deserialize store whole lists as XML. WriteFile, ReadFile, Quote and Split handle
 * delimited text with double-quote escaping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DIGA録画予約アプリ {
	/// <summary>録画データ（DIGAに録画済みの番組）</summary>
	public class RecordData {
		#region 録画データ
		/// <summary>状態 0:変化なし 1:変更予定 2:再生中 3:削除予定 4:変更不可（完了・保護）</summary>
		public int Flag { get; set; }

		/// <summary>DIGAでのタイトル番号</summary>
		public int Index { get; set; }

		/// <summary>ディスク・リストでの並び順</summary>
		public int No { get; set; }

		/// <summary>DIGAでのタイトルの識別子</summary>
		public string FileName { get; set; } = string.Empty;

		/// <summary>録画日時</summary>
		public DateTime Date { get; set; }

		/// <summary>放送局</summary>
		public string Station { get; set; } = string.Empty;

		/// <summary>録画時間（HH:mm）</summary>
		public string Length { get; set; } = string.Empty;

		/// <summary>番組名</summary>
		public string Title { get; set; } = string.Empty;

		/// <summary>新しい番組名（空は変更なし）</summary>
		public string NewTitle { get; set; } = string.Empty;

		/// <summary>ステータス</summary>
		public string Status { get; set; } = string.Empty;

		/// <summary>データ行</summary>
		[XmlIgnore]
		public DataRow Row;
		#endregion

		/// <summary>ファイルの列名</summary>
		private static readonly string[] columns = { "FileName", "Date", "Station", "Length", "Title", "Status" };

		/// <summary>DIGAのタイトルに使用できない文字</summary>
		public static string BanString = "\"\\/:*?<>|";

		/// <summary>新しいタイトルに使用できない文字が含まれていないか</summary>
		/// <param name="newTitle">新しいタイトル</param>
		/// <returns>使用できる時は true</returns>
		public static bool Validating( string newTitle ) {
			// Returns true only when none of the banned characters appear. newTitle must not be
			// null.
			return newTitle.IndexOfAny( BanString.ToCharArray() ) == -1;
		}

		/// <summary>録画一覧のデータ行を追加する</summary>
		/// <param name="table">録画一覧のテーブル</param>
		/// <param name="n">呼び出し側の行番号（行は常に末尾に追加し、元の並び順は Index 列で保つ）</param>
		/// <returns>データ行</returns>
		public DataRow GetDataRow( DataTable table, int n ) {
			Row = table.NewRow();
			// Only Flag 3, the planned deletion, ticks the Delete column.
			Row["Delete"] = Flag == 3;
			Row["FileName"] = FileName;
			Row["Date"] = Date;
			Row["Station"] = Station;
			// A pending new title is shown in place of the current one.
			Row["Title"] = string.IsNullOrEmpty( NewTitle ) ? Title : NewTitle;
			Row["Status"] = Status;
			// The Data column holds this record and Row points back to the row, so each can reach
			// the other.
			Row["Data"] = this;
			Row["Index"] = Index;
			table.Rows.Add( Row );
			return Row;
		}

		/// <summary>データ行を表示しているグリッドの行を取得する</summary>
		public DataGridViewRow GetDataGridViewRow( DataGridView grid ) {
			foreach( DataGridViewRow row in grid.Rows ) {
				var view = row.DataBoundItem as DataRowView;
				// The underlying DataRow is compared by reference, so the row is found even after
				// the grid is sorted. The method returns null when no grid row shows it.
				if( view != null && view.Row == Row ) return row;
			}
			return null;
		}

		/// <summary>ディスクのレコード一覧の行の値（最後の2つは録画データと並び順）</summary>
		public object[] GetObjects() { return new object[] { Date, Station, Title, Length, this, No }; }

		/// <summary>並び順を指定して複製する</summary>
		/// <param name="index">並び順（0から）</param>
		public RecordData Clone( int index ) {
			// MemberwiseClone copies every field. The copy is then detached from the grid row,
			// reset to no change, and numbered from one, so index 0 gives No 1.
			var record = (RecordData)MemberwiseClone();
			record.Row = null;
			record.Flag = 0;
			record.No = index + 1;
			return record;
		}

		/// <summary>読み込んだリストの一致するデータから、変更・削除の予定を写す</summary>
		/// <param name="list">読み込んだ録画データのリスト</param>
		/// <returns>一致するデータがあれば true</returns>
		public bool Match( List<RecordData> list ) {
			// Flag 4 marks a finished or protected title, which is left unchanged.
			if( Flag == 4 ) return false;
			//録画日時と放送局が同じ番組を探す
			var data = list.FirstOrDefault( r => Date == r.Date && Station == r.Station );
			if( data == null ) return false;
			string title = string.IsNullOrEmpty( data.NewTitle ) ? data.Title : data.NewTitle;
			// If the loaded title equals the current one, NewTitle is cleared. For example, a
			// loaded NewTitle X against Title Y gives X, while a loaded Title Y with no NewTitle
			// gives an empty string.
			NewTitle = string.Equals( title, Title ) ? string.Empty : title;
			if( Row != null ) {
				Row["Title"] = string.IsNullOrEmpty( NewTitle ) ? Title : NewTitle;
				// The loaded deletion reaches only the row's Delete column; Flag itself is not
				// changed here.
				Row["Delete"] = data.Flag == 3;
			}
			return true;
		}

		/// <summary>録画日時・放送局・番組名が同じなら同じ録画</summary>
		public override bool Equals( object obj ) {
			var data = obj as RecordData;
			if( data == null ) return false;
			// Length is compared too, so the same date, station and title with a different length
			// is not equal.
			return Date == data.Date && Station == data.Station && Title == data.Title && Length == data.Length;
		}

		/// <summary>
		/// The hash uses only the date and title, which Equals also compares, so equal records hash
		/// alike.
		/// </summary>
		public override int GetHashCode() { return Date.GetHashCode() ^ ( Title ?? string.Empty ).GetHashCode(); }

		public override string ToString() { return string.Format( "{0:g} {1} {2}", Date, Station, Title ); }

		#region ファイル入出力
		/// <summary>録画データのリストをXMLファイルに保存する</summary>
		public static void Serialize( string file, List<RecordData> list ) {
			// A new serializer is built on every call.
			var serializer = new XmlSerializer( typeof( List<RecordData> ) );
			//書き込むファイルを開く（UTF-8 BOM無し）
			using( var sw = new StreamWriter( file, false, new UTF8Encoding( false ) ) ) serializer.Serialize( sw, list );
		}

		/// <summary>録画データのリストをXMLファイルから読み込む</summary>
		public static List<RecordData> Deserialize( string file ) {
			var serializer = new XmlSerializer( typeof( List<RecordData> ) );
			// Reads UTF-8, the encoding that Serialize writes.
			using( var sr = new StreamReader( file, new UTF8Encoding( false ) ) ) return serializer.Deserialize( sr ) as List<RecordData>;
		}

		/// <summary>録画データのリストを区切り文字のテキストファイルに保存する</summary>
		/// <param name="file">ファイル名</param>
		/// <param name="list">録画データのリスト</param>
		/// <param name="delimiter">区切り文字</param>
		/// <param name="header">列ヘッダを付加するか</param>
		/// <param name="status">Status列を出力するか</param>
		public static void WriteFile( string file, List<RecordData> list, string delimiter, bool header, bool status ) {
			// Status is the last column, so leaving out one column drops exactly Status.
			int count = status ? columns.Length : columns.Length - 1;
			using( var sw = new StreamWriter( file, false, new UTF8Encoding( false ) ) ) {
				if( header ) sw.WriteLine( string.Join( delimiter, columns.Take( count ) ) );
				foreach( var r in list ) {
					// The Title column takes the pending new title when there is one.
					var values = new string[] { r.FileName, r.Date.ToString( "yyyy/MM/dd HH:mm" ), r.Station, r.Length, string.IsNullOrEmpty( r.NewTitle ) ? r.Title : r.NewTitle, r.Status };
					sw.WriteLine( string.Join( delimiter, values.Take( count ).Select( v => Quote( v, delimiter ) ) ) );
				}
			}
		}

		/// <summary>区切り文字のテキストファイルから録画データのリストを読み込む</summary>
		/// <param name="file">ファイル名</param>
		/// <param name="delimiter">区切り文字</param>
		/// <returns>録画データのリスト</returns>
		public static List<RecordData> ReadFile( string file, string delimiter ) {
			var list = new List<RecordData>();
			foreach( string line in File.ReadAllLines( file, Encoding.UTF8 ) ) {
				// A line is skipped as a header when it equals the leading column names, taking as
				// many names as the line has fields split on the first delimiter character. With a
				// comma, the header is recognised both with and without Status.
				if( string.IsNullOrEmpty( line ) || line == string.Join( delimiter, columns.Take( line.Split( delimiter[0] ).Length ) ) ) continue;
				// Each data line must yield at least five values, since indexes 0 to 4 are read
				// directly. Status is optional.
				var values = Split( line, delimiter );
				DateTime date;
				// A date that cannot be parsed leaves Date at DateTime.MinValue, which TryParse
				// sets on failure.
				DateTime.TryParse( values[1], out date );
				// No numbers the records from one, in file order.
				list.Add( new RecordData() {
					FileName = values[0], Date = date, Station = values[2], Length = values[3], Title = values[4],
					Status = values.Count > 5 ? values[5] : string.Empty, No = list.Count + 1,
				} );
			}
			return list;
		}

		/// <summary>区切り文字や引用符を含む値を引用符で囲む</summary>
		internal static string Quote( string value, string delimiter ) {
			value = value ?? string.Empty;
			// A value with neither the delimiter nor a quote is written as it is.
			if( !value.Contains( delimiter ) && !value.Contains( "\"" ) ) return value;
			// Embedded quotes are doubled, so say "hi" becomes "say ""hi""".
			return "\"" + value.Replace( "\"", "\"\"" ) + "\"";
		}

		/// <summary>引用符を考慮して1行を値に分ける</summary>
		private static List<string> Split( string line, string delimiter ) {
			// Each match starts at the line start or at a delimiter. It takes either a quoted
			// value, where a doubled quote stands for one, or a run of characters that are neither
			// a quote nor the delimiter. For example, a,"b,c",d yields a, b,c and d.
			var pattern = string.Format( "(?:^|{0})(?:\"(?<v>(?:[^\"]|\"\")*)\"|(?<v>[^{0}\"]*))", Regex.Escape( delimiter ) );
			// Doubled quotes are then reduced to one, so "say ""hi""" yields say "hi".
			return Regex.Matches( line, pattern ).Cast<Match>().Select( m => m.Groups["v"].Value.Replace( "\"\"", "\"" ) ).ToList();
		}
		#endregion
	}
}
