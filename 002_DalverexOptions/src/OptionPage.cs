namespace Dalverex.Options
{
    /// <summary>
    /// オプション設定ページの種類を表す列挙体です。
    /// </summary>
    public enum OptionPage
    {
        /// <summary>
        /// 目次のページを表します。
        /// </summary>
        IndexPage,

        /// <summary>
        /// フルスクリーンのページを表します。
        /// </summary>
        FullscreenPage,

        /// <summary>
        /// テキストのページを表します。
        /// </summary>
        TextPage,

        /// <summary>
        /// サウンドのページを表します。
        /// </summary>
        SoundPage,

        /// <summary>
        /// 音声のページを表します。
        /// </summary>
        VoicePage,

        /// <summary>
        /// マウスのページを表します。
        /// </summary>
        MousePage,

        /// <summary>
        /// 確認のページを表します。
        /// </summary>
        ConfirmPage,

        /// <summary>
        /// 実行のページを表します。
        /// </summary>
        RunningPage,

        /// <summary>
        /// その他のページを表します。
        /// </summary>
        OthersPage
    }
}
