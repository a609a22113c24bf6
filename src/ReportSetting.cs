/*
 * Holds the report options as properties: visibility switches, custom values of several types, and
 * one flag for each sort key and direction. GetBinding links a control property to one of them
 * without writing changes back, so the caller applies edits with WriteValue.
 */
using System;
using System.Windows.Forms;

namespace DIGA録画予約アプリ {
	/// <summary>ディスク一覧（レポート）の設定</summary>
	public class ReportSetting {
		public bool VisibleTitle { get; set; } = true;
		public bool VisibleDate { get; set; } = true;
		public bool VisibleName { get; set; } = true;
		public bool VisiblePage { get; set; } = true;
		public bool VisibleTotal { get; set; } = true;
		public string CustomText { get; set; } = string.Empty;
		public bool CustomBool { get; set; }
		public DateTime CustomDate { get; set; } = DateTime.Today;
		public decimal CustomInt { get; set; }
		public decimal CustomFloat { get; set; }
		public bool SortTitle { get; set; } = true;
		public bool SortClass { get; set; }
		public bool SortStart { get; set; }
		public bool SortDate { get; set; }
		public bool SortCount { get; set; }
		public bool SortAsc { get; set; } = true;
		public bool SortDesc { get; set; }

		/// <summary>コントロールとのバインディングを作成する（書き戻しは WriteValue で行う）</summary>
		public Binding GetBinding( string propertyName, string dataMember ) {
			// Unlike DiscData.GetBinding, the binding is not kept by this object.
			return new Binding( propertyName, this, dataMember, false, DataSourceUpdateMode.Never );
		}
	}
}
