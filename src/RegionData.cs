/*
 * Builds the region, channel and station tables that the app uses to map broadcast areas onto
 * recorder stations, and saves or loads them as XML. Terrestrial regions come from scraping the
 * EPG site's area selector and each area's chart page. The BS region comes from scraping one chart
 * page per given code. Special regions are picked out of an embedded XML resource by substring.
 * Lists that are built or loaded this way go through Initialize, which lets each channel set
 * itself up and then stamps every station with its region's name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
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

namespace DIGA録画予約アプリ {
	/// <summary>リージョンデータ</summary>
	public class RegionData : IComparable {
		/// <summary>リージョン名</summary>
		public string Name { get; set; }
		/// <summary>
		/// A Code of -1 marks a region that has no EPG area; the parameterless constructor sets it,
		/// and EpgUrl then yields an empty string.
		/// </summary>
		public int Code { get; set; }
		/// <summary>
		/// A public field rather than a property, and it is created here, so a new region always
		/// starts with an empty list that callers can append to.
		/// </summary>
		public List<Channel> ChannelList = new List<Channel>();

		/// <summary>番組情報のURL</summary>
		public string EpgUrl {
			// Builds the chart page address from the EPG domain and the code; for example, code 23
			// gives "{domain}/chart/23.action".
			get { return ( Code != -1 ) ? string.Format( "{0}/chart/{1}.action", MainForm.EpgDomain, Code ) : string.Empty; }
		}

		/// <summary>コンストラクタ</summary>
		public RegionData() {
			Name = string.Empty;
			Code = -1;
		}

		/// <summary>リージョン名指定のコンストラクタ</summary>
		public RegionData( string name, int code ) {
			Name = name;
			Code = code;
		}

		/// <summary>リージョンデータの比較</summary>
		/// <param name="obj">比較対象のオブジェクト</param>
		/// <returns>比較結果</returns>
		public int CompareTo( Object obj ) {
			// Any argument that is not a RegionData, including null, sorts this region first by
			// returning -1; otherwise regions order by numeric Code only, and names are ignored.
			var region = obj as RegionData;
			if( region == null ) return -1;
			return Code.CompareTo( region.Code );
		}

		/// <summary>
		/// Names that begin with "全国" get a star prefix so nationwide entries stand out in lists;
		/// all other names are shown unchanged.
		/// </summary>
		public override string ToString() { return ( Name.StartsWith( "全国" ) ) ? string.Format( "★{0}", Name ) : Name; }

		public void SetChannel() { foreach( var c in ChannelList ) c.SetChannel(); }

		/// <summary>
		/// Copies this region's Name onto every station of every channel, so a station can report
		/// its area after it has been pulled out of the tree.
		/// </summary>
		public void SetRegion() { foreach( var c in ChannelList ) foreach( var s in c.StationList ) s.Region = this.Name; }

		/// <summary>
		/// For each region, SetChannel runs before SetRegion; this is the per-list setup to run
		/// after building or deserializing regions.
		/// </summary>
		public static void Initialize( List<RegionData> regions ) {
			foreach( var r in regions ) {
				r.SetChannel();
				r.SetRegion();
			}
		}

		/// <summary>
		/// Channel and Station are passed as extra known types so the serializer can handle the
		/// nested lists; the file is overwritten and written as UTF-8 without a BOM.
		/// </summary>
		public static void Serialize( string file, List<RegionData> list ) {
			var types = new Type[] { typeof(DigaClass.Channel), typeof(DigaClass.Station), };
			var serializer = new XmlSerializer( typeof( List<RegionData> ), types );
			//書き込むファイルを開く（UTF-8 BOM無し）
			using( var sw = new StreamWriter( file, false, new UTF8Encoding( false ) ) ) {
				//シリアル化し、XMLファイルに保存する
				serializer.Serialize( sw, list );
			}
		}

		/// <summary>リージョン定義情報のXMLファイルを取得する</summary>
		/// <param name="name">リソース名</param>
		/// <returns>リージョン定義情報</returns>
		public static List<RegionData> DeserializeFromResource( string name ) {
			// Reads an XML region list embedded in the executing assembly under the given manifest
			// resource name and hands it to the shared reader overload.
			using( var st = Assembly.GetExecutingAssembly().GetManifestResourceStream( name ) )
			using( var sr = new StreamReader( st ) ) return Deserialize( sr );
		}

		/// <summary>
		/// Reads the file with a UTF-8 decoder that emits no BOM; the actual parsing is shared with
		/// the stream overload below.
		/// </summary>
		public static List<RegionData> Deserialize( string file ) {
			//UTF-8 BOM無しで開く
			using( var sr = new StreamReader( file, new UTF8Encoding(false) ) ) return Deserialize( sr );
		}

		/// <summary>
		/// Uses the same extra known types as Serialize so the two stay round-trip compatible; the
		/// `as` cast returns null if the root is not a List&lt;RegionData&gt;.
		/// </summary>
		public static List<RegionData> Deserialize( StreamReader sr ) {
			//読み込んで逆シリアル化する
			var types = new Type[] {typeof(DigaClass.Channel), typeof(DigaClass.Station),};
			var serializer = new XmlSerializer( typeof( List<RegionData> ), types );
			return serializer.Deserialize( sr ) as List<RegionData>;
		}

		/// <summary>リージョン情報の取得</summary>
		/// <param name="worker">バックグラウンド処理制御</param>
		/// <returns>リージョン情報</returns>
		public static List<RegionData> GetRegions( BackgroundWorker worker ) {
			// Regions are added in the order their options appear on the EPG page, and only
			// options with a positive numeric value become regions.
			var regions = new List<RegionData>();

			// A single client downloads both the area list and each area's chart, decoding every
			// page as UTF-8.
			WebClient wc = new WebClient() {
				Encoding = Encoding.UTF8,
			};

			 // EPG からリージョン一覧を取得する
			string html = wc.DownloadString( MainForm.EpgDomain + "/chart/10.action" );
			// First cuts out the body of the stationAreaId select element, then matches each
			// option inside it for its value and display name; if the select is missing, the group
			// is empty and no regions result.
			MatchCollection matches = Regex.Matches( Regex.Match( html, "<select name=\"stationAreaId\".*?>(?<select>(?:.|\n)+?)</select>" ).Groups["select"].Value, "<option.*?value=\"(?<value>.+?)\".*>(?<name>.*?)</option>" );
			int index = 0;

			// Cancellation is checked before each area, so a cancelled run returns the areas
			// finished so far.
			foreach( Match match in matches ) {
				if( worker.CancellationPending ) break;

				// Progress is reported before each download; with 47 options, the first reports 0
				// and the last reports 46*100/47 = 97.
				worker.ReportProgress( index++ * 100 / matches.Count );

				int value = 0;
				// A value that does not parse leaves 0, which the check below skips.
				Int32.TryParse( match.Groups["value"].Value, out value );

				string name = match.Groups["name"].Value;
				if( value > 0 ) {
					var region = new RegionData( name, value );

					// EPG から現在のリージョンのチャンネル一覧を取得する
					MatchCollection mc = Regex.Matches( wc.DownloadString( region.EpgUrl ), "<a href=.+? target=\"blank\">\r\n\\s*(?<value>\\d+?)\\.(?<name>.+?)\r\n\\s*</a>" );

					//地デジ放送局データを事前に登録する
					var channel = new Channel( 10, "地上D", "e" );

					// Every terrestrial region gets exactly one channel, and all stations scraped
					// for the area are attached to it.
					region.ChannelList.Add( channel );
					// Only the last third of the anchor matches is used; with 30 matches, j runs
					// 0..9 and reads matches 20..29, and the stations are numbered 1..10.
					for( int j = 0 ; j < ( mc.Count / 3 ) ; j++ ) {
						Match m = mc[mc.Count * 2 / 3 + j];
						int code = 0;
						// The number before the dot becomes code; a failed parse leaves 0.
						int.TryParse( m.Groups["value"].Value, out code );

						// Tags inside the link text are stripped, so the station name is plain
						// text.
						string text = Regex.Replace( m.Groups["name"].Value, "<.+?>", "" );

						//チャンネル番号を半角に変換
						string numText = Microsoft.VisualBasic.Strings.StrConv( text.Substring( text.Length - 1, 1 ), Microsoft.VisualBasic.VbStrConv.Narrow, 0 );

						int num;
						int.TryParse( numText, out num );
						if( num < 1 ) num = 1;	//epgから正しくチャンネル番号が取得できなかった時はとりあえず1にしておく
						// The combined value is code*10+num; for example, code 27 and last digit 1
						// give 271.
						var station = new Station( j + 1, text, channel, code * 10 + num, num, 0 );
						// Station.Code is set to the area's value, not to the per-station number
						// parsed above.
						station.Code = value;
						channel.StationList.Add( station );
					}
					regions.Add( region );
				}
			}
			return regions;
		}

		/// <summary>BS放送のリージョン情報の取得</summary>
		/// <param name="worker">バックグラウンド処理制御</param>
		/// <param name="bsList">番組表のコード一覧</param>
		/// <returns>リージョン情報</returns>
		public static List<RegionData> GetRegionsBS( BackgroundWorker worker, List<string> bsList ) {
			// Always returns a list with exactly one region, even if cancellation stops the loop
			// early or no stations are found.
			var regions = new List<RegionData>();

			WebClient wc = new WebClient() {
				Encoding = Encoding.UTF8,
			};

			// All BS stations share region code 0 and a single BS channel.
			int code = 0;
			var region = new RegionData( "全国（BS）", code );
			var channel = new Channel( 20, "BS", "4" );
			region.ChannelList.Add( channel );

			// The station sequence starts at 10 and steps by 10 across all pages, so the first
			// three stations found get 10, 20 and 30.
			int i = 10;
			int index = 0;
			foreach( var c in bsList ) {
				if( worker.CancellationPending ) break;

				// Progress is reported per chart code in bsList, before that code's page is
				// downloaded.
				worker.ReportProgress( index++ * 100 / bsList.Count );

				string url = string.Format( "{0}/chart/{1}.action", MainForm.EpgDomain, c );
				// Each match pairs a cell-station-top id suffix with the title attribute that
				// follows it, possibly across line breaks.
				MatchCollection mc = Regex.Matches( wc.DownloadString( url ), "id=\"cell-station-top-(?<value>.+?)\"(?:.|\n)+?title=\"(?<name>.+?)\"" );

				//チャンネルデータに変換し、 EPGコードをセット
				foreach( Match m in mc ) {
					string value = m.Groups["value"].Value;
					string name = m.Groups["name"].Value;
					// The last three characters of the id are read as the station number and the
					// last one as the button; for example, an id ending "101" gives number 101 and
					// button 1.
					string numberText = value.Substring( value.Length - 3, 3 );    //3桁取り出し
					string buttonText = value.Substring( value.Length - 1, 1 );
					int number = 0;
					int.TryParse( numberText, out number );
					int button = 0;
					int.TryParse( buttonText, out button );

					var station = new Station( i, name, channel, number, button, 0 );
					station.Code = code;
					channel.StationList.Add( station );
					i += 10;
				}
			}
			regions.Add( region );
			return regions;
		}

		/// <summary>BS等以外の特殊局のリージョンデータを取得する</summary>
		/// <param name="exList">BS等以外の特殊局表記</param>
		/// <returns>リージョンデータ</returns>
		public static List<RegionData> GetRegionsEx( List<string> exList ) {
			// Reuses the embedded Region.xml list instead of scraping, and keeps only the regions
			// whose name contains one of the given markers.
			var regions = new List<RegionData>();

			//リソースからリージョンを取得する
			var tempregions = RegionData.DeserializeFromResource( "DIGA録画予約アプリ.Region.xml" );
			// If the resource deserializes to nothing, the result is an empty list rather than
			// null.
			if( tempregions == null ) return regions;

			//地域名に特殊局表記があれば登録する
			foreach( var r in tempregions ) {
				foreach( var ex in exList ) {
					// A region is added once for each marker it contains, so a name that contains
					// two markers appears twice.
					if( r.Name.Contains( ex ) ) regions.Add( r );
				}
			}

			return regions;
		}
	}
}
