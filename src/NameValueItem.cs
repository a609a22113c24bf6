/*
 * Pairs a display name with any value. A combo box shows Name through ToString, while the selected
 * item carries Value.
 */
namespace DIGA録画予約アプリ
{
    /// <summary>
    /// 名前と値の組（コンボボックスの項目）
    /// </summary>
    public class NameValueItem
    {
        /// <summary>表示名</summary>
        public string Name { get; set; }

        /// <summary>値</summary>
        public object Value { get; set; }

        public NameValueItem(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>コンボボックスには名前を表示する</summary>
        public override string ToString() { return Name; }
    }
}
