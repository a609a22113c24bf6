// Microsoft.Reporting.WinForms の代替 (stubs)。
// レポートの描画エンジンは作らない: RefreshReport で RenderingBegin / RenderingComplete を発生させ、
// データソースの行 (とサブレポートの行) とパラメータを文字で表示するだけのコントロール。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>処理モード</summary>
    public enum ProcessingMode { Local, Remote }

    /// <summary>レポートのデータソース</summary>
    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public ReportDataSource(string name, object dataSourceValue) { Name = name; Value = dataSourceValue; }
    }

    /// <summary>レポートのパラメータ</summary>
    public class ReportParameter
    {
        public string Name { get; set; }
        public StringCollection Values { get; } = new StringCollection();
        public ReportParameter(string name, string value) { Name = name; Values.Add(value); }
    }

    /// <summary>パラメータの値一覧</summary>
    public class StringCollection : Collection<string> { }

    /// <summary>サブレポートに渡すパラメータ (名前で引く)</summary>
    public class ReportParameterInfoCollection : Collection<ReportParameter>
    {
        public ReportParameter this[string name] { get { return this.First(p => p.Name == name); } }
    }

    public class SubreportProcessingEventArgs : EventArgs
    {
        public string ReportPath { get; }
        public ReportParameterInfoCollection Parameters { get; } = new ReportParameterInfoCollection();
        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
        public SubreportProcessingEventArgs(string reportPath) { ReportPath = reportPath; }
    }
    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class RenderingCompleteEventArgs : EventArgs
    {
        public Exception Exception { get; }
        public RenderingCompleteEventArgs(Exception exception) { Exception = exception; }
    }
    public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);

    /// <summary>ローカルレポート</summary>
    public class LocalReport
    {
        public string ReportPath { get; set; }
        public bool EnableExternalImages { get; set; }
        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
        public List<ReportParameter> Parameters { get; } = new List<ReportParameter>();
        public event SubreportProcessingEventHandler SubreportProcessing;

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (var p in parameters)
            {
                Parameters.RemoveAll(x => x.Name == p.Name);
                Parameters.Add(p);
            }
        }

        /// <summary>レポートの内容を文字で組み立てる</summary>
        internal string Render()
        {
            var sb = new StringBuilder();
            sb.AppendLine(ReportPath);
            foreach (var p in Parameters) sb.AppendFormat("{0} = {1}\r\n", p.Name, string.Join(",", p.Values));
            // サブレポート: <Subreport> の <Parameter Name="X"><Value>=Fields!Y.Value</Value>
            var subreports = new List<Tuple<string, string, string>>();
            // The report definition is read only for Subreport parameters; its layout and
            // expressions are never evaluated, unlike the real LocalReport.
            if (System.IO.File.Exists(ReportPath))
            {
                foreach (var s in XDocument.Load(ReportPath).Descendants().Where(x => x.Name.LocalName == "Subreport"))
                {
                    string name = s.Elements().First(x => x.Name.LocalName == "ReportName").Value;
                    foreach (var p in s.Descendants().Where(x => x.Name.LocalName == "Parameter"))
                    {
                        string field = p.Elements().First(x => x.Name.LocalName == "Value").Value.Replace("=Fields!", "").Replace(".Value", "");
                        subreports.Add(Tuple.Create(name, (string)p.Attribute("Name"), field));
                    }
                }
            }
            foreach (var source in DataSources)
            {
                sb.AppendLine();
                sb.AppendFormat("[{0}]\r\n", source.Name);
                foreach (var row in (IEnumerable)source.Value)
                {
                    sb.AppendLine(Format(row));
                    foreach (var sub in subreports)
                    {
                        var args = new SubreportProcessingEventArgs(sub.Item1);
                        object value = row.GetType().GetProperty(sub.Item3)?.GetValue(row);
                        args.Parameters.Add(new ReportParameter(sub.Item2, Convert.ToString(value)));
                        SubreportProcessing?.Invoke(this, args);
                        foreach (var child in args.DataSources)
                            foreach (var item in (IEnumerable)child.Value) sb.AppendLine("    " + Format(item));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>行の公開プロパティ (文字列・日付・数値) を区切って並べる</summary>
        private static string Format(object row)
        {
            var values = row.GetType().GetProperties()
                .Where(p => p.GetIndexParameters().Length == 0 && (p.PropertyType.IsPrimitive || p.PropertyType == typeof(string) || p.PropertyType == typeof(DateTime)))
                .Select(p => string.Format("{0}={1}", p.Name, p.GetValue(row)));
            return string.Join(" | ", values);
        }
    }

    /// <summary>レポートビューアの代替コントロール</summary>
    public class ReportViewer : UserControl
    {
        private readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };

        public LocalReport LocalReport { get; private set; } = new LocalReport();
        /// <summary>
        /// These settings are only stored and change nothing, unlike the real control.
        /// </summary>
        public ProcessingMode ProcessingMode { get; set; }
        public bool DocumentMapCollapsed { get; set; }
        public bool IsDocumentMapWidthFixed { get; set; }
        public bool ShowProgress { get; set; }

        public event CancelEventHandler ReportRefresh;
        public event CancelEventHandler RenderingBegin;
        public event RenderingCompleteEventHandler RenderingComplete;

        public ReportViewer() { Controls.Add(text); }

        /// <summary>レポートをリセットする</summary>
        public void Reset() { LocalReport = new LocalReport(); text.Text = string.Empty; }

        /// <summary>レポートを表示し直す</summary>
        public void RefreshReport()
        {
            var e = new CancelEventArgs();
            // Setting Cancel in a handler does not stop the refresh in this stub, unlike the real
            // control, where cancelling ReportRefresh stops it.
            ReportRefresh?.Invoke(this, e);
            RenderingBegin?.Invoke(this, e);
            Exception error = null;
            // Rendering runs synchronously and only writes text, so RenderingComplete fires before
            // RefreshReport returns, whereas the real viewer processes in the background and draws
            // the laid-out report.
            try { text.Text = LocalReport.Render(); }
            catch (Exception ex) { error = ex; text.Text = ex.Message; }
            RenderingComplete?.Invoke(this, new RenderingCompleteEventArgs(error));
        }
    }
}
