// Microsoft.VisualBasic の代替 (stubs): Strings.StrConv の Narrow 変換のみ
using System.Text;

namespace Microsoft.VisualBasic
{
    /// <summary>文字列変換の種類</summary>
    public enum VbStrConv
    {
        None = 0,
        Narrow = 8,
    }

    /// <summary>文字列関数</summary>
    public static class Strings
    {
        /// <summary>全角文字を半角文字に変換する (Narrow のみ)</summary>
        public static string StrConv(string str, VbStrConv conversion, int localeID)
        {
            if (str == null || conversion != VbStrConv.Narrow) return str;
            var sb = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                // Only full-width ASCII and the ideographic space narrow; katakana stay wide,
                // unlike Visual Basic.
                if (c >= '！' && c <= '～') sb.Append((char)(c - 0xFEE0));
                else if (c == '　') sb.Append(' ');
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
