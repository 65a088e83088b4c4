/*
 * A user control that shows the runtime options and copies them between its controls and
 * Config.Current. LoadContent fills the controls from the current configuration and UnloadContent
 * writes them back. The FPS track bar holds an index into a fixed list of rates rather than the
 * rate itself, so both directions translate through that list. The constructor disables the
 * Direct3D9Ex choice on systems older than major version 6.
 */
using System;
using System.Windows.Forms;

using Dalverex.Forms;

namespace Dalverex.Options
{
    /// <summary>
    /// 実行オプションのページを表すユーザーコントロールです。
    /// </summary>
    public partial class RunningPage : UserControl
    {
        #region プライベートフィールド

        /// <summary>
        /// Track bar positions map to these rates by index, and the designer sets Maximum to 4, so
        /// the list must keep five entries. For example, position 3 means 45 FPS.
        /// </summary>
        private int[] fpsList = new int[] { 20, 30, 40, 45, 60 };

        #endregion

        #region コンストラクタ

        /// <summary>
        /// <see cref="RunningPage"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public RunningPage()
        {
            InitializeComponent();
            
			// OSがXP以前ならDirect3D9Exが使えないのでオフに
            // Major version 6 is Vista, and earlier systems cannot use Direct3D9Ex.
            if (Environment.OSVersion.Version.Major < 6)
            {
                // Only Enabled is cleared. Checked still follows the loaded configuration, so
                // UnloadContent writes back an unchanged value.
                cbxUseDirect3D9Ex.Enabled = false;
                lblDirect3D9Ex.Enabled = false;
            }
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// ユーザーコントロールの表示内容を現在の構成で更新します。
        /// </summary>
        public void LoadContent()
        {
            // FPS
            for (int i = 0; i < fpsList.Length; i++)
            {
                // A configured rate that is not in the list, such as 50, matches nothing, so the
                // bar keeps its prior position, which is 4 (60 FPS) by designer default.
                if (fpsList[i] == Config.Current.BaseFPS)
                {
                    trbBaseFPS.Value = i;
                    // The handler is called directly because setting Value to the position it
                    // already holds raises no ValueChanged, which would leave the label
                    // unrefreshed.
                    this.trbBaseFPS_ValueChanged(this, EventArgs.Empty);
                }
            }

            // 描画オプション
            cbxAnimateEffect.Checked = Config.Current.AnimateEffect;
            cbxUseCompressedTexture.Checked = Config.Current.UseCompressedTexture;
            cbxUsePseudFullscreen.Checked = Config.Current.UsePseudFullscreen;
            cbxNoMinimizeOnLostFocus.Checked = Config.Current.NoMinimizeOnLostFocus;

            // Direct3D9Exオフ
            cbxUseDirect3D9Ex.Checked = !Config.Current.ForceNoUseDirect3D9Ex;

            // ミュート
            cbxMuteSoundOnSuspend.Checked = Config.Current.MuteSoundOnSuspend;

            // スクリーンセーバ禁止
            cbxRejectScreensaver.Checked = Config.Current.RejectScreensaver;

            // スリープ禁止
            cbxRejectSuspend.Checked = Config.Current.RejectSuspend;

            // ゲーム実行中の場合
            if (Game.Core != null)
            {
                // フルスクリーン中ならフルスクリーン用が不能
                if (Game.Core.Window.FullScreenWindowState == FullScreenWindowState.Fullscreen)
                {
                    // Disabling keeps the value just loaded, so UnloadContent saves it unchanged
                    // while the game is in real fullscreen.
                    cbxUsePseudFullscreen.Enabled = false;
                }
            }

            // 高品質画像ならは使用不可
            if (Config.Current.UseHighQualityImage)
            {
                // As with the fullscreen box, the loaded value stays checked or unchecked and is
                // saved back unchanged.
                cbxUseCompressedTexture.Enabled = false;
            }
        }

        /// <summary>
        /// 現在の構成にユーザーコントロールの設定を保存します。
        /// </summary>
        public void UnloadContent()
        {
            // FPS
            Config.Current.BaseFPS = fpsList[trbBaseFPS.Value];


            // 描画オプション
            Config.Current.AnimateEffect = cbxAnimateEffect.Checked;
            Config.Current.UseCompressedTexture = cbxUseCompressedTexture.Checked;
            Config.Current.UsePseudFullscreen = cbxUsePseudFullscreen.Checked;
            Config.Current.NoMinimizeOnLostFocus = cbxNoMinimizeOnLostFocus.Checked;

            // Direct3D9Exオフ
            Config.Current.ForceNoUseDirect3D9Ex = !cbxUseDirect3D9Ex.Checked;

            // ミュート
            Config.Current.MuteSoundOnSuspend = cbxMuteSoundOnSuspend.Checked;

            // スクリーンセーバ禁止
            Config.Current.RejectScreensaver = cbxRejectScreensaver.Checked;

            // スリープ禁止
            Config.Current.RejectSuspend = cbxRejectSuspend.Checked;

        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// トラックバーの値が変更されたときに発生します。
        /// </summary>
        /// <param name="sender">イベントの送信元。</param>
        /// <param name="e">イベント データを格納している <see cref="EventArgs"/>。</param>
        private void trbBaseFPS_ValueChanged(object sender, EventArgs e)
        {
            // 基準FPSのテキストを更新
            lblBaseFPS.Text = string.Format("{0}FPS", fpsList[trbBaseFPS.Value]);
        }

        #endregion
    }
}
