/*
 * Holds the disc management settings as public fields with defaults: naming and display switches,
 * class name candidates, three date formats with a join string, image embedding, and the disc and
 * record list folders under the application's startup folder. GetRemarks returns the remarks
 * trimmed, reading null as empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DIGA録画予約アプリ {
	/// <summary>ディスク管理の設定</summary>
	public class DiscSetting {
		/// <summary>ディスク情報のファイル名にタイトルを使うか</summary>
		public bool UseTitle;
		/// <summary>ディスク一覧を分類構造で表示するか</summary>
		public bool UseClass = true;
		/// <summary>備考</summary>
		public string Remarks = string.Empty;
		/// <summary>分類名の候補（"a","b","c"）</summary>
		public string ClassNames1 = string.Empty;
		public string ClassNames2 = string.Empty;
		public string ClassNames3 = string.Empty;
		/// <summary>日付の書式</summary>
		public string CustomDate1 = "yyyy-MM-dd";
		public string CustomDate2 = "yyyy/MM/dd";
		public string CustomDate3 = "yyyyMMdd";
		/// <summary>日付の区切り</summary>
		public string CustomDateJoin = " / ";
		/// <summary>ディスク情報のフォルダ</summary>
		public string DiscPath = Path.Combine( Application.StartupPath, "DiscList" );
		/// <summary>録画リストのフォルダ</summary>
		public string RecordPath = Path.Combine( Application.StartupPath, "RecordList" );
		/// <summary>ディスクの画像をディスク情報に埋め込むか</summary>
		public bool Embedded = true;

		/// <summary>保存する備考（前後の空白を除く）</summary>
		public string GetRemarks() { return ( Remarks ?? string.Empty ).Trim(); }
	}
}
