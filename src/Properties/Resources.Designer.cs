namespace DIGA録画予約アプリ.Properties
{
    /// <summary>
    /// リソース（待機中のアニメーション画像）
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("DIGA録画予約アプリ.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>待機中の画像 (アニメーション GIF)</summary>
        internal static global::System.Drawing.Bitmap wait
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("wait"); }
        }
    }
}
