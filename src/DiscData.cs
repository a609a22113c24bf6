/*
 * Holds one disc's description and its recordings, stored as one XML file per disc, and moves that
 * data between files, form controls and report output. GetDiscList walks a folder and runs
 * Deserialize on each XML file through one shared serializer, skipping any file that fails.
 * Serialize writes a disc back as UTF-8 without a byte order mark. The image lives only in memory
 * and reaches the XML as bytes through ImageData when Embedded is set. Controls read values
 * through bindings that do not write back, and SetBinding refreshes them from the current values.
 * ReportComparer orders the loaded list for the report.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DIGA録画予約アプリ {
	/// <summary>ディスク情報（録画データをまとめたディスク1枚分、DiscList フォルダのXMLファイル1つ）</summary>
	public class DiscData : IComparable<DiscData> {
		#region ディスク情報
		/// <summary>タイトル</summary>
		public string Title { get; set; } = string.Empty;

		/// <summary>開始日</summary>
		public DateTime Start { get; set; } = DateTime.Today;

		/// <summary>終了日</summary>
		public DateTime End { get; set; } = DateTime.Today;

		/// <summary>作成日</summary>
		public DateTime Date { get; set; } = DateTime.Today;

		/// <summary>分類1～3</summary>
		public string Class1 { get; set; } = string.Empty;
		public string Class2 { get; set; } = string.Empty;
		public string Class3 { get; set; } = string.Empty;

		/// <summary>備考</summary>
		public string Remarks { get; set; } = string.Empty;

		/// <summary>関連ファイル1～3</summary>
		public string File1 { get; set; } = string.Empty;
		public string File2 { get; set; } = string.Empty;
		public string File3 { get; set; } = string.Empty;

		/// <summary>録画データ（レコード）の一覧</summary>
		public List<RecordData> Records { get; set; } = new List<RecordData>();

		/// <summary>レコード件数（レポートの並べ替え・表示用）</summary>
		public int Count { get; set; }

		/// <summary>画像をXMLに埋め込むか</summary>
		public bool Embedded { get; set; }

		/// <summary>画像ファイルのパス</summary>
		public string ImagePath { get; set; } = string.Empty;

		/// <summary>画像</summary>
		[XmlIgnore]
		public Image Image { get; set; }

		/// <summary>埋め込み画像（Base64）。埋め込まない時は出力しない</summary>
		public byte[] ImageData {
			// Returns null when not embedding, so the serializer leaves the element out. A JPEG
			// source is saved as JPEG and every other format is re-encoded as PNG.
			get {
				if( !Embedded || Image == null ) return null;
				using( var ms = new MemoryStream() ) {
					// For example, an image loaded from a BMP or GIF file has a RawFormat other
					// than JPEG, so it is saved as PNG.
					var format = ImageFormat.Jpeg.Equals( Image.RawFormat ) ? ImageFormat.Jpeg : ImageFormat.Png;
					Image.Save( ms, format );
					return ms.ToArray();
				}
			}
			// An absent or zero-length value clears Image instead of passing empty data to
			// Image.FromStream.
			set {
				//Image.FromStream はストリームを開いたままにする必要がある
				Image = ( value == null || value.Length == 0 ) ? null : Image.FromStream( new MemoryStream( value ) );
			}
		}

		/// <summary>ディスク情報のファイルパス</summary>
		[XmlIgnore]
		public string FilePath { get; set; } = string.Empty;

		/// <summary>分類構造のツリーでのパス（[DiscList]\@分類1\@分類2\@分類3\ファイル名）</summary>
		[XmlIgnore]
		public string ClassPath {
			// Empty classes are skipped, not kept as empty levels. For example, Class1 A, no
			// Class2, Class3 C and file d.xml give [DiscList]\@A\@C\d.xml on Windows.
			get {
				var names = new List<string> { "[DiscList]" };
				foreach( var c in new[] { Class1, Class2, Class3 } ) if( !string.IsNullOrEmpty( c ) ) names.Add( "@" + c );
				// A null FilePath becomes an empty last segment rather than an exception.
				names.Add( Path.GetFileName( FilePath ?? string.Empty ) );
				return string.Join( Path.DirectorySeparatorChar.ToString(), names );
			}
		}

		/// <summary>レポート用の画像のURI（GetImageURI で設定）</summary>
		[XmlIgnore]
		public string ImageURI { get; set; } = string.Empty;
		#endregion

		/// <summary>コントロールとのバインディング</summary>
		private readonly List<Binding> bindings = new List<Binding>();

		/// <summary>コンストラクタ（XML用）</summary>
		public DiscData() { }

		/// <summary>空のディスク情報</summary>
		/// <param name="embedded">画像をXMLに埋め込むか</param>
		public DiscData( bool embedded ) {
			Embedded = embedded;
		}

		/// <summary>ディスク情報を複写する（バインディングはそのまま）</summary>
		/// <param name="src">複写元</param>
		public void Clone( DiscData src ) {
			Title = src.Title;
			Start = src.Start;
			End = src.End;
			Date = src.Date;
			Class1 = src.Class1;
			Class2 = src.Class2;
			Class3 = src.Class3;
			Remarks = src.Remarks;
			File1 = src.File1;
			File2 = src.File2;
			File3 = src.File3;
			// Records are copied, not shared. Clone(r.No - 1) gives each copy the same No again,
			// and clears its Flag and its link to a grid row.
			Records = src.Records.Select( r => r.Clone( r.No - 1 ) ).ToList();
			Count = src.Count;
			Embedded = src.Embedded;
			ImagePath = src.ImagePath;
			// The Image object itself is shared with the source, not copied.
			Image = src.Image;
			FilePath = src.FilePath;
			ImageURI = src.ImageURI;
		}

		/// <summary>コントロールとのバインディングを作成する（書き戻しは WriteValue で行う）</summary>
		/// <param name="controlProperty">コントロールのプロパティ名</param>
		/// <param name="dataMember">ディスク情報のプロパティ名</param>
		public Binding GetBinding( string controlProperty, string dataMember ) {
			// With DataSourceUpdateMode.Never, edits stay in the control until the caller runs
			// WriteValue on the binding. The binding is kept so that SetBinding can refresh it
			// later.
			var binding = new Binding( controlProperty, this, dataMember, false, DataSourceUpdateMode.Never );
			bindings.Add( binding );
			return binding;
		}

		/// <summary>現在の値をバインドしたコントロールに反映する</summary>
		public void SetBinding() {
			// ReadValue pulls each bound property's current value into its control, for example
			// after Clone has replaced the values of this instance.
			foreach( var binding in bindings ) binding.ReadValue();
		}

		/// <summary>ディスク情報の比較（内容が同じ時だけ 0）</summary>
		/// <param name="other">比較対象</param>
		public int CompareTo( DiscData other ) {
			// A null other sorts before this disc.
			if( other == null ) return 1;
			if( ReferenceEquals( this, other ) ) return 0;
			int result = Compare( Title, other.Title );
			if( result == 0 ) result = Compare( Class1, other.Class1 );
			if( result == 0 ) result = Compare( Class2, other.Class2 );
			if( result == 0 ) result = Compare( Class3, other.Class3 );
			if( result == 0 ) result = Start.CompareTo( other.Start );
			if( result == 0 ) result = End.CompareTo( other.End );
			if( result == 0 ) result = Date.CompareTo( other.Date );
			if( result == 0 ) result = Compare( Remarks, other.Remarks );
			if( result == 0 ) result = Compare( File1, other.File1 );
			if( result == 0 ) result = Compare( File2, other.File2 );
			if( result == 0 ) result = Compare( File3, other.File3 );
			if( result == 0 ) result = Compare( ImagePath, other.ImagePath );
			// Record lists of different lengths already differ here, so the loop below only reads
			// positions that exist in both lists.
			if( result == 0 ) result = Records.Count.CompareTo( other.Records.Count );
			// Records are compared in pairs, in list order, by date, station, title and length,
			// stopping at the first difference. The same recordings in a different order therefore
			// count as different.
			for( int i = 0; result == 0 && i < Records.Count; i++ ) {
				RecordData a = Records[i], b = other.Records[i];
				result = a.Date.CompareTo( b.Date );
				if( result == 0 ) result = Compare( a.Station, b.Station );
				if( result == 0 ) result = Compare( a.Title, b.Title );
				if( result == 0 ) result = Compare( a.Length, b.Length );
			}
			return result;
		}

		/// <summary>文字列の比較（カルチャで同じでも文字が違えば序数で区別する）</summary>
		private static int Compare( string a, string b ) {
			// Null and empty strings compare as equal.
			a = a ?? string.Empty;
			b = b ?? string.Empty;
			int result = string.Compare( a, b, StringComparison.CurrentCulture );
			// When the culture comparison ties, the ordinal comparison still separates strings
			// whose characters differ. So CompareTo returns 0 only for identical text.
			return result != 0 ? result : string.CompareOrdinal( a, b );
		}

		/// <summary>レコードの最も早い録画日時</summary>
		public DateTime GetStartDate() { return Records.Count > 0 ? Records.Min( r => r.Date ) : DateTime.Today; }

		/// <summary>レコードの最も遅い録画日時</summary>
		public DateTime GetEndDate() { return Records.Count > 0 ? Records.Max( r => r.Date ) : DateTime.Today; }

		#region ファイル入出力
		/// <summary>
		/// Shared by Deserialize and Serialize. It is built once, on first use, by the Serializer
		/// property and then reused.
		/// </summary>
		private static XmlSerializer serializer;

		/// <summary>ディスク情報のシリアライザ（初回に作成）</summary>
		private static XmlSerializer Serializer { get { return serializer ?? ( serializer = new XmlSerializer( typeof( DiscData ) ) ); } }

		/// <summary>フォルダ以下のディスク情報をすべて読み込む（ディスク情報でないXMLは除く）</summary>
		/// <param name="folder">フォルダ</param>
		public static List<DiscData> GetDiscList( string folder ) {
			var list = new List<DiscData>();
			// A null, empty or missing folder yields an empty list rather than an exception.
			if( string.IsNullOrEmpty( folder ) || !Directory.Exists( folder ) ) return list;
			// Subfolders are searched as well.
			foreach( string file in Directory.GetFiles( folder, "*.xml", SearchOption.AllDirectories ) ) {
				// Any XML file that is not disc data, or cannot be read, throws here and is
				// skipped without notice.
				try {
					var disc = Deserialize( file );
					// Count is not taken from the file. It is set to the number of records
					// actually loaded, for report sorting and display.
					disc.Count = disc.Records.Count;
					list.Add( disc );
				}
				catch { }
			}
			return list;
		}

		/// <summary>ディスク情報をXMLファイルから読み込む</summary>
		public static DiscData Deserialize( string file ) {
			using( var sr = new StreamReader( file, new UTF8Encoding( false ) ) ) {
				var disc = (DiscData)Serializer.Deserialize( sr );
				// FilePath is ignored by the serializer, so it is filled in from the file that was
				// read.
				disc.FilePath = file;
				return disc;
			}
		}

		/// <summary>ディスク情報をXMLファイルに保存する</summary>
		public static void Serialize( string file, DiscData data ) {
			//書き込むファイルを開く（UTF-8 BOM無し）
			using( var sw = new StreamWriter( file, false, new UTF8Encoding( false ) ) ) Serializer.Serialize( sw, data );
		}

		/// <summary>ディスク一覧を区切り文字のテキストファイルに保存する</summary>
		/// <param name="file">ファイル名</param>
		/// <param name="list">ディスク情報のリスト</param>
		/// <param name="delimiter">区切り文字</param>
		/// <param name="header">列ヘッダを付加するか</param>
		public static void WriteFile( string file, List<DiscData> list, string delimiter, bool header ) {
			using( var sw = new StreamWriter( file, false, new UTF8Encoding( false ) ) ) {
				if( header ) sw.WriteLine( string.Join( delimiter, "Title", "Start", "End", "Date", "Class1", "Class2", "Class3", "Count", "Remarks", "FilePath" ) );
				foreach( var d in list ) {
					// Remarks are flattened to one line by turning CRLF, LF and CR each into a
					// space, because a line break would split the row. The count column comes from
					// Records, not from Count.
					var values = new string[] {
						d.Title, d.Start.ToString( "yyyy/MM/dd HH:mm" ), d.End.ToString( "yyyy/MM/dd HH:mm" ), d.Date.ToString( "yyyy/MM/dd HH:mm" ),
						d.Class1, d.Class2, d.Class3, d.Records.Count.ToString(),
						( d.Remarks ?? string.Empty ).Replace( "\r\n", " " ).Replace( '\n', ' ' ).Replace( '\r', ' ' ), d.FilePath,
					};
					// A value is quoted only if it contains the delimiter or a double quote. For
					// example, a title a,b with a comma delimiter is written as "a,b".
					sw.WriteLine( string.Join( delimiter, values.Select( v => RecordData.Quote( v, delimiter ) ) ) );
				}
			}
		}

		/// <summary>レポート用に画像ファイルのURIを設定する</summary>
		public static void GetImageURI( List<DiscData> list ) {
			foreach( var d in list ) {
				// Only an existing image file gets a URI. A relative ImagePath is resolved against
				// the current directory before it becomes a file URI, and every other disc gets an
				// empty string.
				d.ImageURI = ( !string.IsNullOrEmpty( d.ImagePath ) && File.Exists( d.ImagePath ) )
					? new Uri( Path.GetFullPath( d.ImagePath ) ).AbsoluteUri : string.Empty;
			}
		}
		#endregion

		/// <summary>レポートの並べ替え</summary>
		public class ReportComparer : IComparer<DiscData> {
			/// <summary>昇順か</summary>
			public bool Ascending { get; set; } = true;

			/// <summary>並べ替えの項目（Title, Class, Start, Date, Count）</summary>
			public string Name { get; set; } = "Title";

			/// <summary>
			/// Sorts by the chosen key, then by title, then by file path to break ties. Any other
			/// Name, including Title, sorts by title and then path.
			/// </summary>
			public int Compare( DiscData x, DiscData y ) {
				int result;
				switch( Name ) {
				case "Class":
					result = DiscData.Compare( x.Class1, y.Class1 );
					if( result == 0 ) result = DiscData.Compare( x.Class2, y.Class2 );
					if( result == 0 ) result = DiscData.Compare( x.Class3, y.Class3 );
					break;
				case "Start": result = x.Start.CompareTo( y.Start ); break;
				case "Date": result = x.Date.CompareTo( y.Date ); break;
				case "Count": result = x.Count.CompareTo( y.Count ); break;
				default: result = 0; break;
				}
				if( result == 0 ) result = DiscData.Compare( x.Title, y.Title );
				if( result == 0 ) result = DiscData.Compare( x.FilePath, y.FilePath );
				// Descending order negates the whole result, so the tie-breakers are reversed too.
				return Ascending ? result : -result;
			}
		}
	}
}
