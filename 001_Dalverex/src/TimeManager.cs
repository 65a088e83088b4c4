//=============================================================================
//
// GameTimerクロックと、FramePerSecondを提供する
//
//=============================================================================
using System;
using System.Diagnostics;
using System.Threading; //sleep

namespace Dalverex
{
    public class TimeManager
    {
        /// <summary>
        /// Supplies CurrentTime, ElapsedTime and ElapsedAdjustedTime. Step is called once per Tick,
        /// and Suspend and Resume are passed through to it.
        /// </summary>
        private GameClock clock = new GameClock();  // 計時用に使用

        /// <summary>
        /// Caps the game time of one tick; at 60 Hz this allows roughly 30 catch-up updates after a
        /// stall.
        /// </summary>
        private TimeSpan maximumElapsedTime = TimeSpan.FromMilliseconds(500.0);  // デフォルト値
        // 固定タイムステップ時に使用するデータ
        private TimeSpan targetElapsedTime = TimeSpan.FromTicks(166667L);  // Game.IsFixedTimeStep==true のとき有効。60fps相当。100ns間隔x166667
        private TimeSpan inactiveSleepTime = TimeSpan.FromMilliseconds(20.0);
        /// <summary>
        /// Count ticks since the last and the previous multi-update tick. int.MaxValue means there
        /// has been none yet, and increments stop there instead of overflowing.
        /// </summary>
        private int updatesSinceRunningSlowly1 = int.MaxValue;
        private int updatesSinceRunningSlowly2 = int.MaxValue;

        public GameTime GameTime { get; set; }

        private int frequency = 60;
        public int BasicFrequency { get; set; }  // 垂直同期がTVと等しいときの周波数

        /// <summary>
        /// Also sets the step: 60 gives 10,000,000/60 = 166666 ticks by integer division. Zero
        /// throws DivideByZeroException, and TargetElapsedTime rejects a negative value.
        /// </summary>
        public int Frequency
        {
            get { return frequency; }
            set
            {
                frequency = value;
                this.TargetElapsedTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / frequency); // 60fps時
            }
        }

        public TimeSpan InactiveSleepTime
        {
            get
            {
                return inactiveSleepTime;
            }
            set
            {
                if (value < TimeSpan.Zero)
                {
                    throw new ArgumentOutOfRangeException("value", "Inactive sleep time cannot be less than zero.");
                }
                inactiveSleepTime = value;
            }
        }

        public TimeSpan TargetElapsedTime
        {
            get { return targetElapsedTime; }
            set
            {
                if (value <= TimeSpan.Zero)
                {
                    throw new ArgumentOutOfRangeException("value", "Target elapsed time must be greater than zero.");
                }
                targetElapsedTime = value;
            }
        }

        /// <summary>
        /// When true, each tick runs a whole number of fixed steps; when false, it runs one Update
        /// with the real span.
        /// </summary>
        public bool IsFixedTimeStep { get; set; }

        private Game game;

        // Elapsed -> 経過
        private TimeSpan totalGameTime;                     // システムの総実行時間
        private TimeSpan accumulatedElapsedGameTime;        // 画面の更新にかかる時間
        private TimeSpan lastFrameElapsedGameTime;          // 実行時間差分
        private TimeSpan lastFrameElapsedRealTime;          // 実行時間差分

        private bool forceElapsedTimeToZero = false;        // 次のフレーム処理の時刻を0にするかどうか
        private bool drawRunningSlowly = false;             // ゲーム更新速度が遅いかどうか

        // FPS計算用カウンタ値
        private long lastUpdateFrame;
        /// <summary>
        /// Clock seconds at the last FPS sample.
        /// </summary>
        private float lastUpdateTime = 0;                   // 最後に更新した時刻

        /// <summary>
        /// Frequency is set after the field initializer runs, so the step starts at 166666 ticks,
        /// not 166667.
        /// </summary>
        public TimeManager(Game _game)
        {
            IsFixedTimeStep = true;
            game = _game;
            GameTime = new GameTime();
            this.BasicFrequency = 60;  // とりあえず60で初期化
            this.Frequency = 60;
        }

        /// <summary>
        /// Publishes the current totals with zero elapsed times, for use before the first Tick.
        /// </summary>
        public void Init()
        {
            this.GameTime.ElapsedGameTime = 0;
            this.GameTime.ElapsedRealTime = 0;
            this.GameTime.TotalGameTime = (float)totalGameTime.TotalSeconds;
            this.GameTime.TotalRealTime = (float)clock.CurrentTime.TotalSeconds;
            this.GameTime.IsRunningSlowly = false;
        }

        // 1フレーム分の処理を描画(DrawFrame)含めまとめておこない
        // Update()が決められた回数と経過時間で動く
        public void Tick()
        {
            // One tick measures elapsed time, runs the Update calls that are due, draws once, and
            // counts the frame for FPS. Nothing happens once the game is exiting.
            if (game.IsExiting) return;

            // 非アクティブ時の動作
            if (game.IsSuspended)
            {
                // Slows a suspended game down; the rest of the tick still runs afterwards.
                Thread.Sleep((int)InactiveSleepTime.TotalMilliseconds);
            }

            // 前回の時刻を基準に差分を取って実際に過ぎた時間（実行にかかった時間）を計測

            clock.Step();  // 経過時間取得clockのupdate

            this.GameTime.TotalRealTime = (float)clock.CurrentTime.TotalSeconds; // ゲーム開始からの時間取得
            this.GameTime.ElapsedRealTime = (float)clock.ElapsedTime.TotalSeconds;  // 描画/更新にかかった実時間

            // Sums real time across ticks until ResetFrameElapsedTime clears it; UpdateGameTime
            // reports the sum.
            lastFrameElapsedRealTime += clock.ElapsedTime;

            // 経過時間を調整
            TimeSpan gameSpanTime = clock.ElapsedAdjustedTime;
            // Clamped so that a backward step cannot reduce the accumulated time.
            if (gameSpanTime < TimeSpan.Zero) gameSpanTime = TimeSpan.Zero;

            // Set by ResetElapsedTime. This tick's span is discarded, so no catch-up burst follows
            // a reset.
            if (forceElapsedTimeToZero)
            {
                this.GameTime.ElapsedRealTime = 0;
                lastFrameElapsedRealTime = gameSpanTime = TimeSpan.Zero;
                forceElapsedTimeToZero = false;
            }

            // PCが重いときなどスタートして遅いときの対策。経過時間がmaximumElapsedTimeを超えていたらそれに丸め込む
            if (gameSpanTime > maximumElapsedTime)
            {
                gameSpanTime = maximumElapsedTime;
            }

            // 固定タイムステップ処理
            if (IsFixedTimeStep)
            {
                // ゲーム時の経過を記録
                this.accumulatedElapsedGameTime += gameSpanTime;

                TimeSpan startTime = accumulatedElapsedGameTime;  // 記録中の経過時間
                // With a step of 166666 ticks and 400000 accumulated, there are 2 updates and
                // 66668 ticks carry over to the next tick.
                long updates = accumulatedElapsedGameTime.Ticks / this.TargetElapsedTime.Ticks;  // 経過時間から、更新回数を計算

                accumulatedElapsedGameTime = TimeSpan.FromTicks(accumulatedElapsedGameTime.Ticks % this.TargetElapsedTime.Ticks);
                lastFrameElapsedGameTime = TimeSpan.Zero;

                if (updates == 0)  // 更新が不要なら
                {
                    // When nothing is due, the tick sleeps for the rest of the step and returns
                    // without drawing. startTime is below one step here, so the sleep span is
                    // positive.
                    Thread.Sleep(this.TargetElapsedTime - startTime);  // 動かなかった分sleep
                    return;
                }
                else
                {
                    // もし経過時間が適当よりよっぽと遅かったら時間を置いてから更新
                    TimeSpan dTime = this.TargetElapsedTime;
                    // A tick that needs several updates counts as slow. drawRunningSlowly turns
                    // true when two slow ticks fall within 20 single-update ticks of each other.
                    // It stays true until 20 such ticks have passed since the earlier slow tick.
                    if (updates > 1L)
                    {
                        this.updatesSinceRunningSlowly2 = this.updatesSinceRunningSlowly1;
                        // 更新回数によって + 処理の軽減（時間経過をおこなう。処理は飛び飛び）を記録
                        this.updatesSinceRunningSlowly1 = 0;
                    }
                    else
                    {
                        if (this.updatesSinceRunningSlowly1 < int.MaxValue)
                        {
                            this.updatesSinceRunningSlowly1++;
                        }
                        if (this.updatesSinceRunningSlowly2 < int.MaxValue)
                        {
                            this.updatesSinceRunningSlowly2++;
                        }
                    }
                    // 最近10回連続して更新回数>1だったら
                    this.drawRunningSlowly = (this.updatesSinceRunningSlowly2 < 20);

                    // 出来なかった分時間を置いて更新を繰り返す
                    while (updates > 0 && !game.IsExiting) // draw起きるまで
                    {
                        // Every update gets the same fixed dTime, however late the tick ran.
                        updates--; // 回数を減らす
                        try
                        {
                            // 時刻情報更新
                            GameTime.ElapsedGameTime = (float)dTime.TotalSeconds;
                            this.GameTime.TotalGameTime = (float)totalGameTime.TotalSeconds;
                            // 時刻指定して更新
                            this.GameTime.IsRunningSlowly = drawRunningSlowly;
                            game.Update(this.GameTime); // UpdateGameTime and call
                        }
                        catch (Exception exc)
                        {
                            // A failing Update is logged and the loop goes on; the finally block
                            // still advances game time for that step.
                            Trace.Error(exc.ToString());
                        }
                        finally
                        {
                            // 記録中の時刻を進める
                            lastFrameElapsedGameTime += dTime;
                            totalGameTime += dTime;
                        }
                    }
                }
            }
            else // (非)固定タイムステップ処理
            {
                // Using variable steps clears the slow-run state.
                drawRunningSlowly = false;
                updatesSinceRunningSlowly1 = int.MaxValue;
                updatesSinceRunningSlowly2 = int.MaxValue;

                if (!game.IsExiting)
                {
                    try
                    {
                        // ElapsedGameTime is reported as 0 here. The real span goes into
                        // lastFrameElapsedGameTime, which UpdateGameTime publishes.
                        GameTime.ElapsedGameTime = 0; // 非固定ステップ時は0に
                        lastFrameElapsedGameTime = gameSpanTime;
                        this.GameTime.TotalGameTime = (float)totalGameTime.TotalSeconds;
                        this.GameTime.IsRunningSlowly = false;
                        game.Update(this.GameTime);  // update with non-fixedStep game.Update()
                    }
                    finally
                    {
                        // Game time advances even when Update throws. That exception is not caught
                        // here, so Tick ends without drawing.
                        totalGameTime += gameSpanTime;
                    }
                }
            }

            // Drawing happens once per tick, after all of that tick's updates.
            if (!game.GraphicsDeviceManager.CancelRendering) // シーンアップデートが終わってから描画,Cancelは保険みたいなもん
            {
                game.DrawFrame();
            }

            lastUpdateFrame++; // for FPS計測

            // FPS計測:1s毎にfps計算
            TimeSpan t = clock.CurrentTime;
            // For example, 61 frames over 1.02 s gives about 59.8 FPS. Only ticks that reach this
            // point are counted, so ticks that return early are left out.
            if ((float)t.TotalSeconds - lastUpdateTime > 1f)
            {
                this.GameTime.FramesPerSecond = (float)lastUpdateFrame / (float)(clock.CurrentTime.TotalSeconds - lastUpdateTime);
                lastUpdateTime = (float)clock.CurrentTime.TotalSeconds;
                lastUpdateFrame = 0;
            }
        }

        // 最初の一回目はタイマーがCommitCurrentTime()で動いていないので、対策。
        public void ResetElapsedTime()
        {
            // Also clears the slow-run counters, so the next multi-update tick cannot report
            // slowness right away.
            forceElapsedTimeToZero = true;
            updatesSinceRunningSlowly1 = int.MaxValue;
            updatesSinceRunningSlowly2 = int.MaxValue;
        }

        /// <summary>
        /// Copies the per-frame accumulators into GameTime in place of the values from the last
        /// step.
        /// </summary>
        public void UpdateGameTime()
        {
            this.GameTime.TotalRealTime = (float)clock.CurrentTime.TotalSeconds; // ゲーム開始からの時間取得
            this.GameTime.ElapsedRealTime = (float)lastFrameElapsedRealTime.TotalSeconds;  // 描画/更新にかかった実時間
            this.GameTime.TotalGameTime = (float)totalGameTime.TotalSeconds;
            this.GameTime.ElapsedGameTime = (float)lastFrameElapsedGameTime.TotalSeconds;
            this.GameTime.IsRunningSlowly = drawRunningSlowly;
        }

        /// <summary>
        /// Starts a new accumulation window for UpdateGameTime.
        /// </summary>
        public void ResetFrameElapsedTime()
        {
            lastFrameElapsedGameTime = TimeSpan.Zero;
            lastFrameElapsedRealTime = TimeSpan.Zero;
        }

        public void Resume()
        {
            this.clock.Resume();
        }

        public void Suspend()
        {
            this.clock.Suspend();
        }
    }
}
