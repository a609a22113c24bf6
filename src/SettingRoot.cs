/*
 * Keeps the registered recorders and app-wide options and saves or loads them as XML in UTF-8
 * without a BOM. Deserialize returns a root whose List holds at least one entry, adding a
 * placeholder when the file is absent or lists no device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace DIGA録画予約アプリ {
	/// <summary>アプリの設定（Setting.xml）</summary>
	public class SettingRoot {
		/// <summary>登録されたDIGAの設定</summary>
		public List<SettingData> List = new List<SettingData>();

		/// <summary>常駐するか</summary>
		public bool Resident;

		/// <summary>機器選択時に番組表を読み込むか</summary>
		public bool LoadEPG;

		/// <summary>ディスク管理の設定</summary>
		public DiscSetting Disc = new DiscSetting();

		/// <summary>ディスク一覧（レポート）の設定</summary>
		public ReportSetting Report = new ReportSetting();

		/// <summary>放送局にチャンネルの参照をセットする</summary>
		public void SetChannel() { foreach( var s in List ) s.SetChannel(); }

		/// <summary>設定をXMLファイルに保存する</summary>
		/// <param name="file">ファイル名</param>
		/// <param name="root">設定</param>
		public static void Serialize( string file, SettingRoot root ) {
			var serializer = new XmlSerializer( typeof( SettingRoot ) );
			//書き込むファイルを開く（UTF-8 BOM無し）
			using( var sw = new StreamWriter( file, false, new UTF8Encoding( false ) ) ) {
				serializer.Serialize( sw, root );
			}
		}

		/// <summary>設定をXMLファイルから読み込む（ファイルが無ければ既定の設定）</summary>
		/// <param name="file">ファイル名</param>
		/// <returns>設定</returns>
		public static SettingRoot Deserialize( string file ) {
			SettingRoot root = new SettingRoot();
			if( File.Exists( file ) ) {
				var serializer = new XmlSerializer( typeof( SettingRoot ) );
				// This StreamReader constructor still detects a byte order mark, so a file saved
				// with a BOM also loads; malformed XML makes Deserialize throw
				// InvalidOperationException.
				using( var sr = new StreamReader( file, new UTF8Encoding( false ) ) ) root = serializer.Deserialize( sr ) as SettingRoot;
			}
			//機器が未登録の時は、仮の機器（" --- "）を置く
			if( root.List.Count == 0 ) root.List.Add( new SettingData() { Status = false } );
			return root;
		}
	}
}
