namespace Dalverex.Plugin
{
    /// <summary>
    /// 総合ランチャー上で実行できるプラグインが実装すべきインタフェース。
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// これを実装したクラスの初期化処理を行います。
        /// </summary>
        void InitializeComponent();
        /// <summary>
        /// これを実装したクラスの終了処理を行います。
        /// </summary>
        void ShutdownComponent();

        /// <summary>
        /// メッセージを受信した際に呼ばれます。
        /// </summary>
        void GetMessage();

        /// <summary>
        /// メインフレーム
        /// </summary>
        Dalverex.Forms.MainFrame Window { get; set; }
    }
}
