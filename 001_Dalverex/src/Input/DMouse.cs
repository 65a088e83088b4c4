/*
 * Reads a DirectInput mouse once per frame and exposes its buttons, wheel, relative motion and a
 * cursor position scaled to the game's logical screen size, all through static members. Initialize
 * or OnTopWindowChanged must create the device before Refresh runs. Refresh first copies the
 * previous frame's buttons into Before, then polls the device and fills Current and Pressed. The
 * menu and mouse-enter handlers set a bit mask and a frame countdown, which Refresh reads to
 * discard input. Refresh also hides the cursor after an idle period and shows it again when the
 * pointer moves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DShowNET;
using SlimDX;
using SlimDX.DirectInput;
using SlimDX.Multimedia;
using SlimDX.Direct3D9;
using SlimDX.Windows;

namespace Dalverex.Input
{
    class DMouse : Mouse
    {
        //静的メンバ
        static SlimDX.DirectInput.Mouse mouse;
        /// <summary>
        /// Initialized here so dx and dy can be read before the first successful poll. After that
        /// it keeps the last polled state, because failed frames never reassign it.
        /// </summary>
        static SlimDX.DirectInput.MouseState CurrentMouseState = new SlimDX.DirectInput.MouseState();
        static Vector2 mousePos;
        static Point SavedPos;


        //静的メソッド
        /// <summary>
        /// マウス情報の初期化
        /// </summary>
        public static void Initialize()
        {
            Trace.Verbose("DMouseオブジェクトの作成...");
            mouse = new SlimDX.DirectInput.Mouse(DKeyboard.dinput);
            // With Foreground, Acquire fails while the window lacks focus. Refresh relies on that
            // failure to set Unfocused.
            mouse.SetCooperativeLevel(Game.Core.Window, CooperativeLevel.Nonexclusive | CooperativeLevel.Foreground);
            mouse.Properties.BufferSize = 8;
        }
        /// <summary>
        /// マウスポインタを表示
        /// </summary>
        public static void ShowCursor()
        {
            // WinForms counts Cursor.Show and Cursor.Hide calls, so the Showing flag makes sure
            // each change of state makes only one call.
            if (!Showing)
            {
                System.Windows.Forms.Cursor.Show();
            }
            Showing = true;
        }

        /// <summary>
        /// マウス情報更新（毎フレーム一度だけ呼ぶこと）
        /// </summary>
        public static void Refresh()
        {
            //直前フレームのマウス入力情報を保存
            mouseStateCurrent.CopyTo(mouseStateBefore, 0);

            //当該フレームのマウス入力情報を取得
            {
                // Goes false when acquiring or polling fails or while input is being discarded. A
                // false value forces every button to read as up for this frame.
                bool poll = true;

                //デバイス取得
                Result result = mouse.Acquire();
                if (result.IsFailure)
                {
                    poll = false;
                    // Marks that focus was lost, so the next release seen after focus returns is
                    // dropped rather than reported as a click.
                    Unfocused = true;
                }

                //マウス更新
                if (poll)
                {
                    result = mouse.Poll();
                    if (result.IsFailure) poll = false;
                }

                //当フレームのマウス入力カレント値
                if (poll)
                {
                    CurrentMouseState = mouse.GetCurrentState();
                    z = CurrentMouseState.Z;
                    // While any mask bit is set, or the countdown is still positive, the state is
                    // read but the buttons are discarded. For example, with BaseFPS 60 a cleared
                    // mask leaves deactiveCnt at 30, so 30 successful polls are thrown away.
                    if (deactiveMask > 0 || deactiveCnt > 0)
                    {
                        deactiveCnt--;
                        poll = false;
                    }
                }
                else
                {
                    // The wheel reads 0 on frames where the device could not be read. A discarded
                    // frame still reports the polled wheel value.
                    z = 0;
                }

                //現在のマウスポインタ座標を取得（スクリーン座標系における座標）
                var view = Game.Core.GameView;
                var pos = Control.MousePosition;
                var clientPos = view.PointToClient(pos);

                //カーソル表示の制御
                if (Config.Current.AutoHideMouseCursor)
                {
                    // The idle timer starts lazily from the first frame in which auto-hide is
                    // active.
                    if (SavedTime == 0)
                    {
                        SavedTime = Game.Core.TimeManager.GameTime.TotalGameTime;
                    }

                    //クリックされていなくても、マウスポインタが移動しているなら、表示
                    int vmove = Math.Abs(SavedPos.X - clientPos.X) + Math.Abs(SavedPos.Y - clientPos.Y);
                    // Movement is measured as |dx|+|dy| in client pixels since the last saved
                    // point. Moves of 10 or less, such as 6+4, neither show the cursor nor restart
                    // the timer.
                    if (vmove > 10)
                    {
                        SavedPos = clientPos;
                        SavedTime = Game.Core.TimeManager.GameTime.TotalGameTime;
                        ShowCursor();
                    }
                    //規定時間が経過したらマウスポインタを隠す
                    else if ((Game.Core.TimeManager.GameTime.TotalGameTime - SavedTime) > (Config.Current.AutoHideWaitForMouseCursor * 0.001))
                    {
                        // The configured wait is multiplied by 0.001 before it is compared with
                        // the elapsed game time.
                        if (Showing)
                        {
                            System.Windows.Forms.Cursor.Hide();
                        }
                        Showing = false;
                    }
                }
                else
                {
                    ShowCursor();
                }

                //ビューポート座標系への変換
                var vsize = Game.Core.Window.BaseSize; //倍率一定で変化しないウィンドウ論理サイズ
                var asize = Game.Core.Window.GameSize; //倍率に従って変化する物理ウィンドウサイズ
                // The scaled game image is centred in the view, so the margins are removed before
                // scaling. Example: view 1000x800, GameSize 800x600, BaseSize 640x480 gives
                // sx=sy=100, and client (500,400) maps to (400*640/800, 300*480/600) = (320,240).
                int sx = (view.Width - asize.Width) / 2;
                int sy = (view.Height - asize.Height) / 2;
                mousePos = new Vector2(
                    ((float)(clientPos.X - sx) * vsize.Width / asize.Width),
                    ((float)(clientPos.Y - sy) * vsize.Height / asize.Height)
                    );

                //マウスポインターがビューポート内に存在しているか
                var r = view.ClientRectangle;
                // The test uses the whole client rectangle, not the centred game area, so a
                // pointer in the margins still counts as inside.
                bool inscreen = ((clientPos.X >= 0) && (clientPos.Y >= 0) && (clientPos.X < r.Right) && (clientPos.Y < r.Bottom));

                //当フレームのマウス入力情報を保存
                for (int i = 0; i < MouseCodes; i++)
                {
                    // Before is filled from Current at the top of Refresh, so Current must be
                    // written here on every frame, even one that is discarded.
                    mouseStateCurrent[i] = (poll && inscreen) ? CurrentMouseState.IsPressed(i) : false;
                    //直前フレームのみ押されている（すなわち、押されたフレーム）
                    mouseStatePressed[i] = false;
                    // Pressed becomes true on the frame a button goes from down to up. When poll
                    // or inscreen is false, Current reads as up, so losing input while a button is
                    // held also produces this transition.
                    if (mouseStateBefore[i] && !mouseStateCurrent[i])
                    {
                        //デバイス取得直後（カーソル移動などでウィンドウがフォーカスを取り戻した直後）のフレームは入力をキャンセルする
                        if (Unfocused)
                        {
                            // Only one button's transition is dropped per loss of focus, because
                            // the flag is cleared at the first transition found.
                            Unfocused = false;
                            continue;
                        }

                        //ウィンドウがフォーカスを獲得している時にマウスがクリックされた
                        mouseStatePressed[i] = true;
                    }
                }
            }
        }

        /// <summary>
        /// マウス情報再生成
        /// トップレベルウィンドウが変更された場合必ず呼び出すこと
        /// </summary>
        /// <param name="topwindow">再生成の前もしくは後で更新されるトップレベル画面</param>
        public static void OnTopWindowChanged(Control topwindow)
        {
            Trace.Verbose("トップレベルウィンドウ変更によるオブジェクトの再作成...(keyboard)");
            if (mouse != null) mouse.Dispose();
            mouse = new SlimDX.DirectInput.Mouse(DKeyboard.dinput);
            mouse.SetCooperativeLevel(topwindow, CooperativeLevel.Nonexclusive | CooperativeLevel.Foreground);
            mouse.Properties.BufferSize = 8;
        }


        /// <summary>
        /// Bit 0 tracks the pointer inside the attached control and bit 1 tracks an active menu, so
        /// either one alone keeps input discarded.
        /// </summary>
        public static void OnMouseEnter(object sender, EventArgs e)
        {
            mouseMaskIncrement(1 << 0);
            System.Console.WriteLine("OnMenuDeactive! {0}", deactiveMask);
        }
        public static void OnMouseLeave(object sender, EventArgs e)
        {
            mouseMaskDecrement(1 << 0);
            System.Console.WriteLine("OnMouseActive! {0}", deactiveMask);
        }
        public static void OnMenuActivate(object sender, EventArgs e)
        {
            mouseMaskIncrement(1 << 1);
            System.Console.WriteLine("OnMenuActivate! {0}", deactiveMask);
        }
        public static void OnMenuDeactivate(object sender, EventArgs e)
        {
            mouseMaskDecrement(1 << 1);
            System.Console.WriteLine("MenuDeactivate! {0}", deactiveMask);
        }
        static void mouseMaskIncrement(int mask)
        {
            deactiveMask |= mask;
        }
        /// <summary>
        /// The countdown is restarted only when some bit was set. Clearing a bit that is already
        /// clear, while the other bit is still set, also restarts it.
        /// </summary>
        static void mouseMaskDecrement(int mask)
        {
            if (deactiveMask > 0)
            {
                deactiveMask &= ~mask;
                // Half of BaseFPS frames are discarded after a bit clears. While bits stay set,
                // Refresh keeps decrementing deactiveCnt below zero, and this line resets it.
                deactiveCnt = Config.Current.BaseFPS/2;
            }
        }


        /// <summary>
        /// Buttons 0 to 2 are tracked. The three arrays below share this length and are indexed by
        /// the same button number that is passed to IsPressed.
        /// </summary>
        static int MouseCodes = 3;
        static bool[] mouseStateBefore = new bool[MouseCodes];
        static bool[] mouseStateCurrent = new bool[MouseCodes];
        static bool[] mouseStatePressed = new bool[MouseCodes];
        static int z = 0;
        static bool Showing = true;
        static double SavedTime = 0;
        static int deactiveMask = 0;
        static int deactiveCnt = 0;
        /// <summary>
        /// Set when Acquire fails and cleared when the next button release is consumed.
        /// </summary>
        static bool Unfocused = false; //フォーカスを獲得したとき

        //プロパティ
        /// <summary>
        /// 入力値
        /// </summary>
        public static bool[] Current
        {
            get
            {
                // The live array is returned, so callers see it overwritten by the next Refresh
                // and could alter the state used to compute Before.
                return mouseStateCurrent;
            }
        }
        /// <summary>
        /// 直前フレームの入力値
        /// </summary>
        public static bool[] Before
        {
            get
            {
                return mouseStateBefore;
            }
        }
        /// <summary>
        /// フレームにおいて押された瞬間のみtrue
        /// </summary>
        public static bool[] Pressed
        {
            get
            {
                return mouseStatePressed;
            }
        }
        /// <summary>
        /// カーソル位置
        /// </summary>
        public static Vector2 Location
        {
            get
            {
                return mousePos;
            }
        }
        /// <summary>
        /// カーソルX座標
        /// </summary>
        public static double X
        {
            get
            {
                return mousePos.X;
            }
        }
        /// <summary>
        /// カーソルY座標
        /// </summary>
        public static double Y
        {
            get
            {
                return mousePos.Y;
            }
        }
        /// <summary>
        /// ホイール
        /// </summary>
        public static int Z
        {
            get
            {
                return z;
            }
        }
        /// <summary>
        /// 一フレーム前からの移動量(X)
        /// </summary>
        public static int dx {
            get
            {
                // These are DirectInput axis values from the last successful poll, not differences
                // of Location, so they are not scaled to the logical screen size.
                return CurrentMouseState.X;
            }
        }
        /// <summary>
        /// 一フレーム前からの移動量(Y)
        /// </summary>
        public static int dy
        {
            get
            {
                return CurrentMouseState.Y;
            }
        }
    }
}
