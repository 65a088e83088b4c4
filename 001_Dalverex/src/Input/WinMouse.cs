/*
 * Tracks the mouse over the game view through a single WinMouse instance and keeps its state in
 * static fields read through the static properties. Event handlers registered in the constructor
 * record button and wheel changes as they arrive. Refresh, called after Initialize, turns them
 * into per-call state: the pointer position in base-size coordinates, the buttons released since
 * the last Refresh, and the wheel delta. It also hides the cursor after it has stayed still for a
 * configured time.
 */
using System;

using Vector2 = SlimDX.Vector2;

namespace Dalverex.Input
{
	/// <summary>
	/// </summary>
	public class WinMouse : Mouse
	{
    /// <summary>
    /// Left, right and middle, indexed 0, 1 and 2 by GetIntFromButton.
    /// </summary>
    const int MouseCodes = 3;
		// どのボタンが直前に押されたか
    static bool[] mouseStateBefore = new bool[MouseCodes];
		// どのボタンが現在押されているか
    static bool[] mouseStateCurrent = new bool[MouseCodes];
    /// <summary>
    /// True for a button only on the Refresh that sees it go from down to up, so a press counts on
    /// release. Down then Refresh gives false; release then Refresh gives true; the next Refresh
    /// gives false again.
    /// </summary>
    static bool[] mouseStatePressed = new bool[MouseCodes];
    /// <summary>
    /// Last wheel delta; cleared by DoRefresh on the first frame with no mouse event.
    /// </summary>
    static int z = 0;
    /// <summary>
    /// Mirrors whether Cursor.Hide has been called. Show and Hide are only called when this
    /// changes, so the system's counted calls stay paired.
    /// </summary>
    static bool Showing = true;

    static WinMouse mouse;

    static Vector2 mousePos;
		#region Public Static Initialize関数

		/// <summary>
		/// </summary>
		public static void Initialize()
		{
      Trace.Verbose("WinMouseオブジェクトの作成...");
			mouse = new WinMouse();
		}

    static System.Drawing.Point SavedPos;

    public static void ShowCursor()
    {
      // マウスの表示
      if (!Showing)
      {
        System.Windows.Forms.Cursor.Show();
      }
      Showing = true;
    }

    static double SavedTime = 0.0;

    /// <summary>
    /// Set by every button or wheel event, so a button event also keeps z for one more Refresh.
    /// </summary>
    bool updated = false;

    public static void Refresh()
    {
      mouse.DoRefresh();
    }

    public WinMouse()
    {
      // 登録
      Game.Core.GameView.MouseUp += Window_MouseUp;
      Game.Core.GameView.MouseDown += Window_MouseDown;
      Game.Core.GameView.MouseMove += Window_MouseMove;
      Game.Core.GameView.MouseWheel += Window_MouseWheel;

      // Focusing the view when the pointer enters lets it receive wheel events without a click.
      Game.Core.GameView.MouseEnter += new EventHandler(delegate(Object sender, EventArgs e)
      {
        ((System.Windows.Forms.Control)sender).Focus();
      });
    }


    static bool Unfocused = false;

    public void DoRefresh()
    {
      var GameView = Game.Core.GameView;
      var pos = System.Windows.Forms.Control.MousePosition;
      var clientPos = GameView.PointToClient(pos);

      if (Config.Current.AutoHideMouseCursor)
      {
        // カーソルの静止時間を求める
        if (SavedTime == 0.0) SavedTime = Game.Core.TimeManager.GameTime.TotalGameTime;

        // Movement is the sum of the X and Y distances from the last saved position. Moving from
        // (100,100) to (106,103) gives 9, which does not reset the timer.
        var diff = Math.Abs(SavedPos.X - clientPos.X) + Math.Abs(SavedPos.Y - clientPos.Y);

        if (diff > 10)
        {
          SavedPos = clientPos;
          SavedTime = Game.Core.TimeManager.GameTime.TotalGameTime;

          ShowCursor();
        }
        else
        {
          // The configured wait is scaled by 0.001 before it is compared with the time since the
          // last move.
          if (Game.Core.TimeManager.GameTime.TotalGameTime - SavedTime > Config.Current.AutoHideWaitForMouseCursor * 0.001)
          {
            if (Showing)
              System.Windows.Forms.Cursor.Hide();
            Showing = false;
          }
        }
      }
      else
      {
        ShowCursor();
      }

      var windowSize = Game.Core.Window.BaseSize;
      var gameAreaSize = Game.Core.Window.GameSize;
      // These offsets center the game area inside the view; the position is then scaled from
      // game-area to base-size coordinates. With a 1000x600 view, an 800x600 game area and a
      // 640x480 base size, client point (500,300) becomes (320,240).
      var modX = (GameView.Width - gameAreaSize.Width) / 2;
      var modY = (GameView.Height - gameAreaSize.Height) / 2;

      // マウスの位置を更新
      mousePos = new Vector2(((clientPos.X - modX)) * (float)windowSize.Width / gameAreaSize.Width, ((clientPos.Y - modY))  * (float)windowSize.Height / gameAreaSize.Height);

      // 各ボタンの状態を更新
      for (var i = 0; i < MouseCodes; i++)
      {
        mouseStatePressed[i] = false;

        // This is checked before Current is copied into Before, so Before holds the state seen by
        // the previous Refresh. While Unfocused is set, the first release clears it instead of
        // counting as a press.
        if (mouseStateBefore[i] && !mouseStateCurrent[i])
        {
          if (Unfocused)
          {
            Unfocused = false;
          }
          else
          {
            mouseStatePressed[i] = true;
          }
        }
      }
      mouseStateCurrent.CopyTo(mouseStateBefore, 0);

      if (updated)
      {
        updated = false;
      }
      else
      {
        z = 0;
      }
    }

    void Window_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
    }

    void Window_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      mouseStateCurrent[GetIntFromButton(e.Button)] = true;
      updated = true;
    }

    void Window_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      mouseStateCurrent[GetIntFromButton(e.Button)] = false;
      updated = true;
    }

    void Window_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // ホイールの回転量を取る
      z = e.Delta;
      Console.WriteLine(e.Delta);

      updated = true;
    }

    /// <summary>
    /// Buttons other than the three map to 0, the left button.
    /// </summary>
    static int GetIntFromButton(System.Windows.Forms.MouseButtons button)
    {	// ボタンを整数に変換
  		switch(button){
  		case System.Windows.Forms.MouseButtons.Left:	return 0;
  		case System.Windows.Forms.MouseButtons.Right:	return 1;
  		case System.Windows.Forms.MouseButtons.Middle:	return 2;
  		default:return 0;// エラー
  		}
    }
    #endregion

    #region Public Static Current プロパティ
    /// <summary>
    ///  どのボタンが現在押されているか
    /// </summary>
    public static bool[] Current
    {
      get { return mouseStateCurrent; }
    }
    #endregion

    #region Public Static Before プロパティ
    /// <summary>
    ///  どのボタンが直前に押されたか
    /// </summary>
    public static bool[] Before
		{
      get { return mouseStateBefore; }
		}
    #endregion

    #region Public Static Pressed プロパティ
    /// <summary>
    /// どのボタンが現在押されたか
    /// </summary>
    public static bool[] Pressed
    {
      get { return mouseStatePressed; }
    }
    #endregion

    #region Public Static Location プロパティ
    /// <summary>
    /// マウスの位置
    /// </summary>
    public static Vector2 Location
    {
      get { return mousePos; }
    }
    #endregion

    #region Public Static X プロパティ
    /// <summary>
    /// ウィンドウ左端からのマウスポインタのX座標
    /// </summary>
    public static double X
    {
      get { return mousePos.X; }
    }
    #endregion

    #region Public Static Y プロパティ
    /// <summary>
    /// ウィンドウ上端からのマウスポインタのY座標
    /// </summary>
    public static double Y
    {
      get { return mousePos.Y; }
    }
    #endregion

    #region Public Static Z プロパティ
    /// <summary>
    /// Z座標
    /// </summary>
    public static int Z
		{
      get { return z; }
		}
    #endregion

    #region Public Static dx プロパティ
    /// <summary>
    /// マウスのX方向の移動量
    /// </summary>
    public static int dx
		{
      // Movement amounts are not tracked; dx and dy read 0.
      get { return 0; }
    }
    #endregion

    #region Public Static dy プロパティ
    /// <summary>
    /// マウスのY方向の移動量
    /// </summary>
    public static int dy
		{
      get { return 0; }
		}
		#endregion
	}
}
