// Microsoft.VisualBasic の代替 (stubs): FileIO.FileSystem のファイル・フォルダ削除のみ
// ごみ箱は無いため、SendToRecycleBin も直接削除する
using System.IO;

namespace Microsoft.VisualBasic.FileIO
{
    /// <summary>ダイアログの表示方法</summary>
    public enum UIOption
    {
        OnlyErrorDialogs = 2,
        AllDialogs = 3,
    }

    /// <summary>ごみ箱への移動方法</summary>
    public enum RecycleOption
    {
        DeletePermanently = 2,
        SendToRecycleBin = 3,
    }

    /// <summary>ファイルシステム操作</summary>
    public static class FileSystem
    {
        /// <summary>ファイルを削除する</summary>
        public static void DeleteFile(string file, UIOption showUI, RecycleOption recycle)
        {
            // showUI and recycle are ignored; unlike Visual Basic, nothing goes to the recycle
            // bin.
            File.Delete(file);
        }

        /// <summary>フォルダを中身ごと削除する</summary>
        public static void DeleteDirectory(string directory, UIOption showUI, RecycleOption recycle)
        {
            Directory.Delete(directory, true);
        }
    }
}
