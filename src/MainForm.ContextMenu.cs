/*
 * Provides the context-menu handlers for the two tree views and the record grid, plus the code
 * that moves report-option controls to and from the settings and the local report. Tree handlers
 * find the clicked tree through the owning ContextMenuStrip's SourceControl. treeView1 lists
 * record files and lets the user mark a comparison source (treeNodeA/recordsA) and target
 * (treeNodeB/recordsB), which are passed to UpdateRecord together with recordsC. treeView2 lists
 * disc files in either folder or classification layout, switched by two checked menu items. Grid
 * handlers edit bindingData.Records and the rows of dataGridView3, rebuilding the list with
 * GetRecordList after row changes and calling SetButtonState; every handler routes exceptions to
 * ShowError.
 */
using Microsoft.VisualBasic.FileIO;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;
using Utilities;

namespace DIGA録画予約アプリ
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Sends the current state of the option controls to the local report as string parameters.
		/// It does this only when Program.IsReport is set and the report file at ReportPath exists;
		/// otherwise it silently does nothing. Booleans arrive as bool.ToString text, "True" or
		/// "False".
		/// </summary>
		private void LocalReport_SetParameters()
		{
			//パラメータを設定
			try
			{
				//既に起動中のInstance For Reportが存在しているかを確認
				if (Program.IsReport && File.Exists(reportViewer1.LocalReport.ReportPath))
				{
					//Report側に渡すパラメータを作成
					List<ReportParameter> parameters = new List<ReportParameter>();
					//プレビュー用のレイアウトを設定
					parameters.Add(new ReportParameter("VisibleTitle", checkBoxF1.Checked.ToString()));
					parameters.Add(new ReportParameter("VisibleDate", checkBoxF2.Checked.ToString()));
					parameters.Add(new ReportParameter("VisibleName", checkBoxF3.Checked.ToString()));
					parameters.Add(new ReportParameter("VisiblePage", checkBoxF4.Checked.ToString()));
					parameters.Add(new ReportParameter("VisibleTotal", checkBoxF5.Checked.ToString()));
					//レポートに表示はしないがテーブルを非表示にする為に必要
					parameters.Add(new ReportParameter("VisibleDetail", "false"));
					//カスタム設定を反映
					parameters.Add(new ReportParameter("CustomText", textBoxF.Text));
					parameters.Add(new ReportParameter("CustomBool", checkBoxF.Checked.ToString()));
					parameters.Add(new ReportParameter("CustomDate", dateTimePickerF.Value.ToString()));
					// The decimal-to-int cast truncates toward zero, so a value of 3.7 is sent as
					// "3".
					parameters.Add(new ReportParameter("CustomInt", ((int)numericUpDownF1.Value).ToString()));
					// Both float.ToString and the CustomDate text above are formatted with the
					// current culture, so the decimal separator and date layout follow the user's
					// locale.
					parameters.Add(new ReportParameter("CustomFloat", ((float)numericUpDownF2.Value).ToString()));
					//Viewer側の設定を反映
					reportViewer1.LocalReport.SetParameters(parameters);
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Binds each option control to the SettingRoot.Report property named in
		/// GetBinding(controlProperty, settingName). A control cannot hold two bindings for the
		/// same property, so this should run once for this set of controls.
		/// </summary>
		private void ReportSetting_LoadBinding()
		{
			//DataBinding

			//LocalReport設定
			checkBoxF1.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "VisibleTitle"));
			checkBoxF2.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "VisibleDate"));
			checkBoxF3.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "VisibleName"));
			checkBoxF4.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "VisiblePage"));
			checkBoxF5.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "VisibleTotal"));
			textBoxF.DataBindings.Add(SettingRoot.Report.GetBinding("Text", "CustomText"));
			checkBoxF.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "CustomBool"));
			dateTimePickerF.DataBindings.Add(SettingRoot.Report.GetBinding("Value", "CustomDate"));
			numericUpDownF1.DataBindings.Add(SettingRoot.Report.GetBinding("Value", "CustomInt"));
			numericUpDownF2.DataBindings.Add(SettingRoot.Report.GetBinding("Value", "CustomFloat"));

			//印刷設定
			radioButtonF1.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "SortTitle"));
			radioButtonF2.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "SortClass"));
			radioButtonF3.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "SortStart"));
			radioButtonF4.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "SortDate"));
			radioButtonF5.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "SortCount"));
			radioButtonFA.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "SortAsc"));
			radioButtonFB.DataBindings.Add(SettingRoot.Report.GetBinding("Checked", "SortDesc"));
		}

		/// <summary>
		/// Pushes a control's current value into its data source. Each control bound in
		/// ReportSetting_LoadBinding has exactly one binding, which is why index 0 is used. A null
		/// control, or one with no bindings, is ignored.
		/// </summary>
		private void ReportSetting_WriteBinding(Control control)
		{
			if (control != null && control.DataBindings.Count > 0)
			{
				control.DataBindings[0].WriteValue();
			}
		}

		#region TreeView1

		/// <summary>
		/// Shared Opening handler for the tree menus; it decides which items are shown and enabled
		/// from the selected node and the tree that raised the menu. Nodes whose path starts with
		/// "[DiscList]" are not file paths, so their DiscData tag supplies the real file path.
		/// </summary>
		private void contextMenuStrip3_Opening(object sender, CancelEventArgs e)
		{
			try
			{
				TreeView tree = (sender as ContextMenuStrip).SourceControl as TreeView;
				TreeNode node = tree.SelectedNode;
				DiscData disc = node == null ? null : node.Tag as DiscData;

				// Any filesystem node can be opened, but a DiscList node can be opened only when
				// it carries DiscData.
				開くToolStripMenuItem.Enabled = node != null && (!node.FullPath.StartsWith("[DiscList]") || disc != null);
				// Comparison needs the node's FullPath to be an existing file, so folders cannot
				// be marked.
				比較元に設定ToolStripMenuItem.Enabled = 比較先に設定ToolStripMenuItem.Enabled = node != null && File.Exists(node.FullPath);
				比較元に設定ToolStripMenuItem.Checked = node != null && object.Equals(treeNodeA, node);
				比較先に設定ToolStripMenuItem.Checked = node != null && object.Equals(treeNodeB, node);
				設定のクリアToolStripMenuItem.Enabled = treeNodeA != null || treeNodeB != null;
				// Comparison items belong to treeView1 only, and the layout toggles to treeView2
				// only.
				比較元に設定ToolStripMenuItem.Visible = 比較先に設定ToolStripMenuItem.Visible = 設定のクリアToolStripMenuItem.Visible = treeView1.Equals(tree);
				フォルダ構造ToolStripMenuItem.Visible = 分類構造ToolStripMenuItem.Visible = treeView2.Equals(tree);

				// Rename and delete need an existing file or folder behind the node: its FullPath
				// for filesystem nodes, or DiscData.FilePath for DiscList nodes.
				名前の変更ToolStripMenuItem.Enabled = ファイルの削除ToolStripMenuItem.Enabled = node != null &&
					((!node.FullPath.StartsWith("[DiscList]") && (File.Exists(node.FullPath) || Directory.Exists(node.FullPath))) ||
					(disc != null && File.Exists(disc.FilePath)));
				// Expand and collapse are hidden for nodes whose ImageIndex is above 1, which
				// covers the 2–5 indexes this code gives to record file nodes.
				すべて展開ToolStripMenuItem.Visible = すべて折りたたむToolStripMenuItem.Visible = toolStripSeparator12.Visible = node != null && !(node.ImageIndex > 1);
				ファイルの削除ToolStripMenuItem.Text = (node != null && Directory.Exists(node.FullPath)) ? "フォルダの削除" : "ファイルの削除";

			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Reloads whichever tree opened the menu. For treeView1, CheckRecord(false) may veto the
		/// reload; for treeView2, CheckBinding(true) may.
		/// </summary>
		private void 最新の情報に更新ToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				TreeView tree = (item.Owner as ContextMenuStrip).SourceControl as TreeView;
				if (treeView1.Equals(tree))
				{
					//記録データ
					if (!CheckRecord(false))
					{
						return;
					}

					// The old nodes are about to be rebuilt, so the comparison lists and the node
					// references are reset rather than left pointing at removed nodes.
					ClearRecord();
					recordsA = new List<RecordData>();
					recordsB = new List<RecordData>();
					recordsC = new List<RecordData>();
					treeNodeA = treeNodeB = null;

					// When the configured folder no longer exists, the application's startup
					// folder is used instead.
					string path = SettingRoot.Disc.RecordPath;
					if (!Directory.Exists(path))
					{
						path = Application.StartupPath;
					}
					UpdateTreeView1(tree, path);
				}
				if (treeView2.Equals(tree))
				{
					//ディスク情報
					if (!CheckBinding(true))
					{
						return;
					}

					ClearRecord();
					ClearBinding();

					string path = SettingRoot.Disc.DiscPath;
					if (!Directory.Exists(path))
					{
						path = Application.StartupPath;
					}
					// Folder layout reuses the treeView1 builder; classification layout uses
					// UpdateTreeView2.
					if (フォルダ構造ToolStripMenuItem.Checked)
					{
						UpdateTreeView1(tree, path);
					}
					else
					{
						UpdateTreeView2(tree, path);
					}
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Lets the user choose the folder for the clicked tree, saves it in the matching setting,
		/// then reloads through the refresh handler.
		/// </summary>
		private void フォルダを指定ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				TreeView tree = (item.Owner as ContextMenuStrip).SourceControl as TreeView;
				FolderBrowserDialog dialog = folderBrowserDialog1;

				// Any tree other than treeView1 falls to DiscPath.
				string path = treeView1.Equals(tree) ? SettingRoot.Disc.RecordPath : SettingRoot.Disc.DiscPath;
				if (!Directory.Exists(path))
				{
					path = Application.StartupPath;
				}

				dialog.Description = string.Format("\n・{0}が保存されているフォルダを選択\n",
					treeView1.Equals(tree) ? "レコード情報(CSV/TXT/XML)" : "ディスク情報(XML)");
				// The dialog keeps its last selection while that folder still exists, and only
				// otherwise starts at the setting's folder.
				if (!Directory.Exists(dialog.SelectedPath))
				{
					dialog.SelectedPath = path;
				}
				dialog.ShowNewFolderButton = false;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					path = dialog.SelectedPath;
					if (treeView1.Equals(tree))
					{
						SettingRoot.Disc.RecordPath = path;
					}
					if (treeView2.Equals(tree))
					{
						SettingRoot.Disc.DiscPath = path;
					}
					// The same sender is passed on so the refresh handler resolves the same tree
					// from the menu's SourceControl.
					最新の情報に更新ToolStripMenuItem2_Click(sender, e);
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Expands the whole subtree of the selected node. It first counts the node's depth below
		/// the root and checks whether the root folder contains "Windows". For example, a node two
		/// levels under a root "C:\" that has C:\Windows gives indent 2, which is 3 or less, so the
		/// user is asked before a possibly slow expansion.
		/// </summary>
		private void すべて展開ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				TreeView tree = (item.Owner as ContextMenuStrip).SourceControl as TreeView;
				TreeNode node = tree.SelectedNode;
				// The menu hides this item when no node is selected, so SelectedNode is expected
				// to be non-null here.
				node.Expand();

				//Windowsドライブまでの階層数を取得(ドライブ直下からの展開かを判定)
				TreeNode parent = node;
				int indent = 0;
				while (parent.Parent != null)
				{
					parent = parent.Parent;
					indent++;
				}

				//Windows フォルダが存在するかを判定
				bool hasWindows = Directory.Exists(Path.Combine(parent.FullPath, "Windows"));

				// The prompt applies only to treeView1 or to treeView2 in folder layout;
				// classification layout expands without asking.
				if (indent <= 3 & hasWindows)
				{
					//階層が浅く、なおかつWindowsフォルダがあるなら確認を促す
					if (treeView1.Equals(tree) || フォルダ構造ToolStripMenuItem.Checked)
					{
						//記録データかフォルダ構造の場合のみ
						if (ExMessageBox.Show(this,
							"展開に時間が掛かる場合があります。すべて展開しますか？",
							this.Text,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) != DialogResult.Yes)
						{
							return;
						}
					}
				}
				ChangeNodeState(node, true);
				node.EnsureVisible();

			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Collapses the selected node, then lets ChangeNodeState apply the collapsed state below
		/// it.
		/// </summary>
		private void すべて折りたたむToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				TreeView tree = (item.Owner as ContextMenuStrip).SourceControl as TreeView;
				TreeNode node = tree.SelectedNode;
				node.Collapse();
				ChangeNodeState(node, false);
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Opens the selected node with the shell: a file is started directly, and a folder opens
		/// in Explorer with the /e switch.
		/// </summary>
		private void 開くToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				TreeView tree = (item.Owner as ContextMenuStrip).SourceControl as TreeView;
				string path = tree.SelectedNode.FullPath;
				// FullPath joins node texts with a backslash, so a root text that already ends in
				// one gives a doubled "\\", which this collapses.
				path = path.Replace("\\\\", "\\");

				//ディスク一覧の場合
				if (path.StartsWith("[DiscList]"))
				{
					//ディスクファイルのパスを取得
					DiscData disc = tree.SelectedNode.Tag as DiscData;
					if (disc != null)
					{
						path = disc.FilePath;
					}
				}

				if (!string.IsNullOrEmpty(path))
				{
					Process process = new Process();
					process.StartInfo.FileName = File.Exists(path) ? path : "explorer.exe";
					// A path that is neither a file nor a folder, such as a DiscList node without
					// DiscData, starts explorer.exe with no arguments.
					process.StartInfo.Arguments = Directory.Exists(path) ? string.Format("/e, \"{0}\"", path) : string.Empty;
					process.Start();
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Toggles the selected treeView1 node as the comparison source. A node that is already the
		/// target is ignored. The previous source gets icons 2/3 again. A new node takes the
		/// recordsC list as recordsA and is shown with icon 4; clicking the current source again
		/// empties recordsA and unmarks it.
		/// </summary>
		private void 比較元に設定ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				TreeNode node = treeView1.SelectedNode;
				if (object.Equals(treeNodeB, node))
				{
					//先に比較先が選択されていれば抜ける
					return;
				}
				
				//前の比較元
				if (treeNodeA != null)
				{
					treeNodeA.ImageIndex = 2;
					treeNodeA.SelectedImageIndex = 3;
				}
				if (!object.Equals(treeNodeA, node))
				{
					//今までの記録データをコピー
					recordsA = recordsC;

					// Arguments are always passed as (source, target), so recordsB stays in the
					// second position.
					UpdateRecord(recordsA, recordsB);
					treeNodeA = node;
					node.SelectedImageIndex = node.ImageIndex = 4;
					比較元に設定ToolStripMenuItem.Checked = true;
				}
				else
				{
					//前のままならデータをクリア
					recordsA = new List<RecordData>();
					// recordsA is empty at this point, so the view shows recordsC against no
					// source.
					UpdateRecord(recordsC, recordsA);
					treeNodeA = null;
					比較元に設定ToolStripMenuItem.Checked = false;
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Mirrors the source handler for the comparison target, using icon 5 and recordsB.
		/// </summary>
		private void 比較先に設定ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				TreeNode node = treeView1.SelectedNode;
				if (object.Equals(treeNodeA, node))
				{
					//先に比較元が選択されていれば抜ける
					return;
				}
				
				//前の比較先
				if (treeNodeB != null)
				{
					treeNodeB.ImageIndex = 2;
					treeNodeB.SelectedImageIndex = 3;
				}
				if (!object.Equals(treeNodeB, node))
				{
					//今までの記録データをコピー
					recordsB = recordsC;
					
					// Same argument order as the source handler, so the new list appears as the
					// target.
					UpdateRecord(recordsA, recordsB);
					treeNodeB = node;
					node.SelectedImageIndex = node.ImageIndex = 5;
					比較先に設定ToolStripMenuItem.Checked = true;
				}
				else
				{
					//前のままならデータをクリア
					recordsB = new List<RecordData>();
					// recordsB has just been emptied, so recordsC is shown with an empty second
					// list.
					UpdateRecord(recordsC, recordsB);
					treeNodeB = null;
					比較先に設定ToolStripMenuItem.Checked = false;
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Drops both comparison marks: the lists are emptied, the icons are set back to 2/3, the
		/// nodes are forgotten, and recordsC is shown alone.
		/// </summary>
		private void 設定のクリアToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				recordsA = new List<RecordData>();
				recordsB = new List<RecordData>();
				if (treeNodeA != null)
				{
					treeNodeA.ImageIndex = 2;
					treeNodeA.SelectedImageIndex = 3;
				}
				if (treeNodeB != null)
				{
					treeNodeB.ImageIndex = 2;
					treeNodeB.SelectedImageIndex = 3;
				}
				treeNodeA = treeNodeB = null;
				UpdateRecord(recordsC, recordsA);
			}
			catch (Exception ex) { ShowError(ex); }
		}

		#endregion

		#region TreeView2

		/// <summary>
		/// Switches treeView2 to folder layout. Only a real switch from classification is checked
		/// with CheckBinding and clears the nodes, so the tree stays empty until the next refresh.
		/// </summary>
		private void フォルダToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (!フォルダ構造ToolStripMenuItem.Checked)
				{
					//現時点で分類構造なら
					if (!CheckBinding(true))
					{
						return;
					}
					treeView2.Nodes.Clear();
				}
				フォルダ構造ToolStripMenuItem.Checked = true;
				分類構造ToolStripMenuItem.Checked = false;
				toolTip3.SetToolTip(treeView2, treeViewTooltip1);
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Switches treeView2 to classification layout, with the same veto and clearing rule as the
		/// folder switch.
		/// </summary>
		private void 分類ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (!分類構造ToolStripMenuItem.Checked)
				{
					//現時点でフォルダ構造なら
					if (!CheckBinding(true))
					{
						return;
					}
					treeView2.Nodes.Clear();
				}
				フォルダ構造ToolStripMenuItem.Checked = false;
				分類構造ToolStripMenuItem.Checked = true;
				toolTip3.SetToolTip(treeView2, treeViewTooltip1);
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Renames the selected file or folder through InputForm. When the node stands for the
		/// loaded disc, either any DiscList node or the node whose path equals discData.FilePath,
		/// the path used is discData.FilePath, the title is passed to the form, and both discData
		/// and bindingData receive the new path.
		/// </summary>
		private void 名前の変更ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				TreeView tree = (item.Owner as ContextMenuStrip).SourceControl as TreeView;
				using (InputForm form = new InputForm())
				{
					//読み込み中のディスク情報のノード（分類構造のディスク、フォルダ構造ではそのファイル）か
					bool isDisc = treeView2.Equals(tree) && discData != null && (tree.SelectedNode.FullPath.StartsWith("[DiscList]") || tree.SelectedNode.FullPath == discData.FilePath);
					string path = isDisc ? discData.FilePath : tree.SelectedNode.FullPath;
					string path1 = form.FilePath = path;
					if (isDisc)
					{
						//タイトルを渡す
						form.Title = discData.Title;
					}
					if (form.ShowDialog(this) == DialogResult.OK)
					{
						string path2 = form.FilePath;
						// A folder with the new name always blocks the rename; a file with that
						// name may be overwritten after confirmation.
						if (Directory.Exists(path2))
						{
							//フォルダが存在する場合
							ExMessageBox.Show(this, "既に同名のフォルダが存在します。",
								this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return;
						}
						if (!File.Exists(path2) || ExMessageBox.Show(this, "既に同名のファイルが存在します。上書きしますか？",
							this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{
							//上書きする時は、別の名前のファイルを先に削除する
							if (File.Exists(path2) && !string.Equals(Path.GetFileName(path1), Path.GetFileName(path2), StringComparison.OrdinalIgnoreCase)) File.Delete(path2);
							if (File.Exists(path1))
							{
								File.Move(path1, path2);
							}
							if (Directory.Exists(path1))
							{
								Directory.Move(path1, path2);
							}
							if (isDisc)
							{
								discData.FilePath = bindingData.FilePath = path2;
							}
							// The node's text takes the form's FileName, not the full new path.
							tree.SelectedNode.Text = form.FileName;
						}
					}
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Deletes the file or folder behind the selected node after a three-way prompt: Yes sends
		/// it to the Recycle Bin, No deletes it permanently, and Cancel does nothing. The node is
		/// removed whenever the user does not cancel, even if nothing existed on disk.
		/// </summary>
		private void ファイルの削除ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				TreeView tree = (item.Owner as ContextMenuStrip).SourceControl as TreeView;
				TreeNode node = tree.SelectedNode;
				DiscData disc = node == null ? null : node.Tag as DiscData;
				// A DiscList node resolves to its disc file, and any other node to its FullPath.
				string path = disc != null ? disc.FilePath : node.FullPath;

				DialogResult result = ExMessageBox.Show(this,
					string.Format("選択された{0}を削除しますか？\n 「{1}」\n\n",
					Directory.Exists(path) ? "フォルダ" : "ファイル",
					Path.GetFileName(path)) +
					"　・Yes　　\t: ゴミ箱へ移動\n　・No　　 \t: 直接削除\n　・Cancel \t: 何もしない\n",
					this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

				if (result != DialogResult.Cancel)
				{
					if (File.Exists(path))
					{
						FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs,
							result == DialogResult.Yes ? RecycleOption.SendToRecycleBin : RecycleOption.DeletePermanently);
					}
					if (Directory.Exists(path))
					{
						FileSystem.DeleteDirectory(path, UIOption.OnlyErrorDialogs,
							result == DialogResult.Yes ? RecycleOption.SendToRecycleBin : RecycleOption.DeletePermanently);
					}
					if (tree.SelectedNode != null)
					{
						tree.SelectedNode.Remove();
					}
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Sets the tooltip title from the control it is shown for: "RecordList", "DiscList", or
		/// the fallback text. The title is assigned only when it changes.
		/// </summary>
		private void toolTip3_Popup(object sender, PopupEventArgs e)
		{
			try
			{
				ToolTip tooltip = sender as ToolTip;
				Control control = e.AssociatedControl;
				string title = string.Format("【 {0} 】", treeView1.Equals(control) ? "RecordList" : treeView2.Equals(control) ? "DiscList" : "ディスク一覧");
				if (!string.Equals(tooltip.ToolTipTitle, title))
				{
					tooltip.ToolTipTitle = title;
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}

		#endregion

		#region DataGridView3

		/// <summary>
		/// Prepares the grid menu from the sorted selected row indexes. For example, with 5 rows
		/// and rows {2,4} selected, moving up is enabled because 2 &gt; 0, and moving down is
		/// disabled because 4 equals 5 - 1. Tab 0 shows the create and add items; tab 1 shows the
		/// edit, add, delete and move items.
		/// </summary>
		private void contextMenuStrip4_Opening(object sender, CancelEventArgs e)
		{
			try
			{
				DataGridView grid = (sender as ContextMenuStrip).SourceControl as DataGridView;
				List<int> indexes = new List<int>();
				foreach (DataGridViewRow row in grid.SelectedRows)
				{
					indexes.Add(row.Index);
				}
				indexes.Sort();

				ディスク情報を新規作成ToolStripMenuItem.Enabled = grid.SelectedRows.Count > 0;
				選択のディスク情報に追加ToolStripMenuItem.Enabled = ディスク情報から削除ToolStripMenuItem.Enabled = grid.SelectedRows.Count > 0 && (this.discData != null || bindingData.Records.Count > 0);
				上に移動ToolStripMenuItem.Enabled = indexes.Count > 0 && indexes[0] > 0;
				下に移動ToolStripMenuItem.Enabled = indexes.Count > 0 && indexes[indexes.Count - 1] < grid.Rows.Count - 1;

				ディスク情報を新規作成ToolStripMenuItem.Visible = 選択のディスク情報に追加ToolStripMenuItem.Visible = tabControl2.SelectedIndex == 0;
				bool isDisc = tabControl2.SelectedIndex == 1;
				ディスク情報から削除ToolStripMenuItem.Visible = toolStripSeparator9.Visible = isDisc;
				レコードを編集ToolStripMenuItem.Visible = isDisc;
				レコードを新規追加ToolStripMenuItem.Visible = isDisc;
				上に移動ToolStripMenuItem.Visible = 下に移動ToolStripMenuItem.Visible = isDisc;

				レコードを編集ToolStripMenuItem.Enabled = ディスク情報から削除ToolStripMenuItem.Enabled = grid.SelectedRows.Count > 0;

				// The hit test at the mouse position is stored in the copy item's Tag. Copy is
				// enabled only over a real cell, since header areas give an index of -1.
				Point point = grid.PointToClient(Control.MousePosition);
				DataGridView.HitTestInfo info = grid.HitTest(point.X, point.Y);
				クリップボードにコピーToolStripMenuItem.Enabled = info != null && info.RowIndex >= 0 && info.ColumnIndex >= 0;
				クリップボードにコピーToolStripMenuItem.Tag = info;
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Starts new disc information from the selected rows, if CheckBinding(true) allows it. The
		/// current binding is cleared, tab 1 is selected and treeView2's selection is removed, so
		/// the result counts as unsaved new data.
		/// </summary>
		private void ディスク情報を新規作成ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				DataGridView grid = (item.Owner as ContextMenuStrip).SourceControl as DataGridView;

				if (!CheckBinding(true))
				{
					return;
				}

				List<int> indexes = new List<int>();
				foreach (DataGridViewRow row in grid.SelectedRows)
				{
					indexes.Add(row.Index);
				}
				indexes.Sort();


				List<RecordData> records = new List<RecordData>();
				for (int i = 0; i < indexes.Count; i++)
				{
					DataGridViewRow row = grid.Rows[indexes[i]];
					// The RecordData object lives in the second-to-last cell of each row; rows
					// without one are skipped.
					RecordData record = row.Cells[row.Cells.Count - 2].Value as RecordData;
					if (record != null)
					{
						records.Add(record);
					}
				}
				ClearBinding();
				if (tabControl2.SelectedIndex != 1)
				{
					tabControl2.SelectedIndex = 1;
				}
				//新規扱いなのでdiscDataは変更しない
				treeView2.SelectedNode = null;
				int index = 0;

				foreach (RecordData record1 in records)
				{
					// Clones receive 0, 1, 2 and so on in ascending row order; three selected rows
					// give 0, 1 and 2.
					RecordData record2 = record1.Clone(index++);
					bindingData.Records.Add(record2);
					dataGridView3.Rows.Add(record2.GetObjects());
				}
				//画像の変更なし
				imageChanged = false;
				SetButtonState();
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Appends clones of the selected rows to bindingData.Records, each given the list count at
		/// that moment. With 3 existing records, the new ones get 3, 4 and so on. This handler adds
		/// no rows to dataGridView3.
		/// </summary>
		private void 選択のディスク情報に追加ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripMenuItem item = (sender as ToolStripMenuItem);
				DataGridView grid = (item.Owner as ContextMenuStrip).SourceControl as DataGridView;

				List<int> indexes = new List<int>();
				foreach (DataGridViewRow row in grid.SelectedRows)
				{
					indexes.Add(row.Index);
				}
				indexes.Sort();

				for (int i = 0; i < indexes.Count; i++)
				{
					DataGridViewRow row = grid.Rows[indexes[i]];
					RecordData record = row.Cells[row.Cells.Count - 2].Value as RecordData;
					int index = bindingData.Records.Count;

					if (record != null)
					{
						bindingData.Records.Add(record.Clone(index));
					}
				}
				SetButtonState();
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Adds a record made in RecordForm. Its No is the row count plus one, so with 4 rows the
		/// new record gets 5, and it is added to both bindingData and the grid.
		/// </summary>
		private void レコードを新規追加ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				DataGridView grid = (item.Owner as ContextMenuStrip).SourceControl as DataGridView;

				using (RecordForm form = new RecordForm(this))
				{
					if (form.ShowDialog(this) == DialogResult.OK)
					{
						form.Record.No = dataGridView3.Rows.Count + 1;
						bindingData.Records.Add(form.Record);
						dataGridView3.Rows.Add(form.Record.GetObjects());

						SetButtonState();
					}
				}
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Opens RecordForm once for each selected row. More than one row needs confirmation first,
		/// and that prompt defaults to No. After OK, the row is refreshed from the record's
		/// GetObjects.
		/// </summary>
		private void レコードを編集ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				DataGridView grid = (item.Owner as ContextMenuStrip).SourceControl as DataGridView;

				int count = grid.SelectedRows.Count;
				if (count > 1)
				{
					DialogResult result = ExMessageBox.Show(this, string.Format("{0:#,0} 件のレコードの編集を行いますか？", count),
					this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (result != DialogResult.Yes)
					{
						return;
					}
				}

				foreach (DataGridViewRow row in grid.SelectedRows)
				{
					RecordData record = row.Cells[row.Cells.Count - 2].Value as RecordData;

					using (RecordForm form = new RecordForm(this, record))
					{
						if (form.ShowDialog(this) == DialogResult.OK)
						{
							row.SetValues(record.GetObjects());
						}
					}
				}
				SetButtonState();
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Rows are removed from the highest index down, so earlier removals don't shift the rest:
		/// {1,3} removes 3, then 1. bindingData.Records is then rebuilt from the grid.
		/// </summary>
		private void ディスク情報から削除ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				DataGridView grid = (item.Owner as ContextMenuStrip).SourceControl as DataGridView;

				List<int> indexes = new List<int>();
				foreach (DataGridViewRow row in grid.SelectedRows)
				{
					indexes.Add(row.Index);
				}
				indexes.Sort();

				for (int i = 0; i < indexes.Count; i++)
				{
					int index = indexes[indexes.Count - (i + 1)];
					grid.Rows.RemoveAt(index);
				}
				bindingData.Records = GetRecordList();
				SetButtonState();
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Moves each selected row up by one in ascending order, so each row fills the slot just
		/// vacated: {1,2} puts row 1 at 0, then row 2 at 1. The menu enables this only when the
		/// lowest index is above 0.
		/// </summary>
		private void 上に移動ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				DataGridView grid = (item.Owner as ContextMenuStrip).SourceControl as DataGridView;

				List<int> indexes = new List<int>();
				foreach (DataGridViewRow row in grid.SelectedRows)
				{
					indexes.Add(row.Index);
				}
				indexes.Sort();

				for (int i = 0; i < indexes.Count; i++)
				{
					int index = indexes[i];
					DataGridViewRow row = grid.Rows[index];
					grid.Rows.RemoveAt(index);
					grid.Rows.Insert(index - 1, row);
				}
				// The same rows are reselected at their new positions, one above the old ones.
				grid.ClearSelection();
				foreach (int index in indexes)
				{
					grid.Rows[index - 1].Selected = true;
				}
				bindingData.Records = GetRecordList();
				SetButtonState();
			}
			catch (Exception ex) { ShowError(ex); }
		}

		/// <summary>
		/// Moves rows down by one from the highest index first. With 6 rows and {3,4} selected, row
		/// 4 goes to 5, then row 3 goes to 4, and both are reselected there.
		/// </summary>
		private void 下に移動ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripItem item = (sender as ToolStripMenuItem);
				DataGridView grid = (item.Owner as ContextMenuStrip).SourceControl as DataGridView;

				List<int> indexes = new List<int>();
				foreach (DataGridViewRow row in grid.SelectedRows)
				{
					indexes.Add(row.Index);
				}
				indexes.Sort();

				for (int i = 0; i < indexes.Count; i++)
				{
					int index = indexes[indexes.Count - (i + 1)];
					DataGridViewRow row = grid.Rows[index];
					grid.Rows.RemoveAt(index);
					grid.Rows.Insert(index + 1, row);
				}
				grid.ClearSelection();
				foreach (int index in indexes)
				{
					grid.Rows[index + 1].Selected = true;
				}
				bindingData.Records = GetRecordList();
				SetButtonState();
			}
			catch (Exception ex) { ShowError(ex); }
		}
		#endregion

	}
}
