/*
 * Starts the sample game: it prepares the save folder and settings, checks colour depth and window
 * size against the screen, and shows a boot configuration dialog. It then loads the game and a
 * plugin while a splash screen runs on a pool thread. Once loading ends, the splash is closed and
 * awaited, the saved view mode is restored and the game loop runs. Any exception is logged and
 * shown in a message box, and the raised timer resolution is released in finally.
 */
using System;
using System.Windows.Forms;
using Dalverex;
using Dalverex.Options;
using Dalverex.Plugin;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Reflection;
using System.Text;
using Dalverex.Win32;
using Dalverex.Rendering;
using System.Drawing;
using System.Security.Cryptography;

namespace dalverex_sample
{
    public class Program
    {
        /// <summary>
        /// Signalled by the splash thread once the splash form's message loop has ended, so Main
        /// can wait before disposing the form.
        /// </summary>
        static AutoResetEvent splashClosedEvent = new AutoResetEvent(false);

        /// <summary>
        /// Runs a message loop for the splash form on a pool thread, so the form stays responsive
        /// while Main loads the game on its own thread.
        /// </summary>
        static void SplashScreenThread(Object stateInfo)
        {
            SplashScreenForm form = stateInfo as SplashScreenForm;
            Application.Run(form);
            // Set only after Application.Run returns, which happens when the form closes.
            splashClosedEvent.Set();
        }

        [MTAThread]
        static void Main(string[] args)
        {
            Dalverex.Config.BaseInitialize();
            Dalverex.Config.Base.CheckSaveFolder();
            Console.WriteLine(typeof(Dalverex.AppDataTextWriterTraceListener).AssemblyQualifiedName);
            // Only the first argument is checked, so -noxaudio2 has no effect in any later
            // position.
            if (args.Length > 0 && args[0] == "-noxaudio2")
            {
                Dalverex.AppTrace.Info("-noxaudio2");
                Dalverex.Config.Base.NoUseXAudio2 = true;
            }
            if (!Directory.Exists(Dalverex.Config.Base.SaveFolderPathWin))
            {
                Directory.CreateDirectory(Dalverex.Config.Base.SaveFolderPathWin);
            }

            uint uRet = 100;
            // This check comes before the try block, so returning here skips the finally and
            // timeEndPeriod is never called for a period that was never begun.
            if (Screen.PrimaryScreen.BitsPerPixel < 32)
            {
                MessageBox.Show("本製品は32ビットTrue Colorのみで動作します。\nお手数ですがディスプレイの解像度を変更してください。", Application.ProductName);
                return;
            }
            try
            {
                // uRet keeps the status code that timeBeginPeriod returns; finally hands the same
                // period, 1, to timeEndPeriod.
                uRet = NativeMethods.timeBeginPeriod(1);
                // These stopwatches time separate startup stages for the verbose trace.
                Stopwatch stopwatch = new Stopwatch();
                Stopwatch begin_to_splash = new Stopwatch();
                Stopwatch begin_to_compile = new Stopwatch();
                Stopwatch begin_to_oninit = new Stopwatch();
                begin_to_splash.Start();
                begin_to_compile.Start();
                AppTrace.Info("App Begin.");

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Dalverex.Config.Initialize();

                Size current_size = Screen.PrimaryScreen.Bounds.Size;
                Size size = Dalverex.Config.Current.WindowedSize;
                Size base_size = Dalverex.Config.Base.BaseSize;
                // The fallback applies when the configured windowed size reaches the base size in
                // either dimension and the screen is no larger than the base size in either
                // dimension. For example, with a base of 1280x720, a windowed size of 1280x720 and
                // a 1280x1024 screen, the screen width equals the base width, so the window falls
                // back to MinimumSize.
                if (size.Width >= base_size.Width ||
                    size.Height >= base_size.Height)
                {
                    if (current_size.Width <= base_size.Width ||
                        current_size.Height <= base_size.Height)
                    {
                        // ウィンドウ最小値より大きなウィンドウサイズに設定されていて、
                        // 画面解像度より大きくなるケース。
                        MessageBox.Show(null, string.Format("本製品は{0}x{1}より大きな解像度のディスプレイでなければ\n本来の大きさで表示することができません。\n一時的にウィンドウを{2}x{3}の大きさで表示します。",
                                       Dalverex.Config.Base.BaseSize.Width,
                                       Dalverex.Config.Base.BaseSize.Height,
                                       Dalverex.Config.Base.MinimumSize.Width,
                                       Dalverex.Config.Base.MinimumSize.Height),
                                       Application.ProductName);
                        Dalverex.Config.Current.WindowedSize = Dalverex.Config.Base.MinimumSize;
                    }
                }


                GraphicsDeviceManager2.EnsureD3D9();
                BootConfigForm config_form = new BootConfigForm();
                config_form.LoadContent();
                // Cancelling the dialog exits Main, but because this is inside try, the finally
                // still ends the timer period.
                if (config_form.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                // Loading runs in windowed mode. The chosen mode is kept here and put back before
                // Run.
                WindowViewMode old_view_mode = Dalverex.Config.Current.ViewMode;
                Dalverex.Config.Current.ViewMode = WindowViewMode.Windowed;

                stopwatch.Start();
                SplashScreenForm form = new SplashScreenForm();
                ThreadPool.QueueUserWorkItem(SplashScreenThread, form);
                begin_to_splash.Stop();
                AppTrace.Verbose("Stopwatch: App Begin to SplashScreenForm: " + begin_to_splash.Elapsed.ToString());
                Sample sample = new Sample();
                Game.Initialize(sample);
                begin_to_compile.Stop();
                begin_to_oninit.Start();
                AppTrace.Verbose("Stopwatch: App Begin to Compile End: " + begin_to_compile.Elapsed.ToString());
                string path = Path.GetDirectoryName(Application.ExecutablePath);
                PluginInfo plugin_info = PluginInfo.LoadPlugin(Path.Combine(path, "Dalverex.Plugin.dll"));
                IPlugin plugin = plugin_info.CreateInstance();
                // The plugin receives the game's window before GetMessage, and it is attached to
                // the sample before InitGame and InitializeComponent run.
                plugin.Window = sample.Window;
                sample.Plugin = plugin;
                plugin.GetMessage();
                AppTrace.Verbose("Stopwatch: Compile End to on_init: " + begin_to_oninit.Elapsed.ToString());
                sample.InitGame();
                plugin.InitializeComponent();
                stopwatch.Stop();
                AppTrace.Verbose(stopwatch.Elapsed.ToString());

                //ゲームシーンに引っかかるから
                form.Invoke(new MethodInvoker(form.Close));
                // Waiting here ensures Application.Run has returned on the splash thread before
                // the form is disposed.
                splashClosedEvent.WaitOne();
                form.Dispose();

                // The restored mode is also recorded as the beginning view mode.
                Dalverex.Config.Current.ViewMode = Dalverex.Config.Volatile.BeginningViewMode = old_view_mode;
                sample.Run();
                AppTrace.Info("App End.");
            }
            catch (ReflectionTypeLoadException e)
            {
                // Each loader exception is logged separately because the outer exception's text
                // alone does not list the individual type load failures.
                foreach (Exception loader_exception in e.LoaderExceptions)
                {
                    AppTrace.Error(loader_exception.ToString());
                }
                AppTrace.Error(e.ToString());
                Console.WriteLine(e.ToString());
                MessageBox.Show(e.ToString());
            }
            catch (SlimDX.Direct3D9.Direct3D9Exception e)
            {
                AppTrace.Error(e.ToString());
                string add_mes = "";
                // The VRAM hint is added only when that flag has been set by the time the
                // exception is caught.
                if (Dalverex.Config.Volatile.NotEnoughVRAM)
                {
                    add_mes = "\n\n VRAMが不足しています。\n[オプション]-[ゲームの動作]-[高解像度テクスチャを使用する]のチェックを外してください。";
                }
                MessageBox.Show("DirectXで致命的なエラーが返されたため、ゲームを終了させました" + add_mes);
            }
            catch (Exception e)
            {
                AppTrace.Error(e.ToString());
                Console.WriteLine(e.ToString());
                MessageBox.Show(e.ToString());
            }
            finally
            {
                NativeMethods.timeEndPeriod(1);
            }
        }

        /// <summary>
        /// Returns true and a hex code only when customer.dat holds a 16-byte block followed by
        /// that block's MD5 hash. Otherwise it returns false and code stays empty.
        /// </summary>
        static bool GetCustomerCode(out string code)
        {
            code = "";
            byte[] data_1 = new byte[16];
            byte[] data_2 = new byte[16];

            string customer_path = "customer.dat";
            if (!File.Exists(customer_path))
            {
                return false;
            }
            using (FileStream fs = new FileStream(customer_path, FileMode.Open))
            {
                fs.Read(data_1, 0, data_1.Length);
                fs.Read(data_2, 0, data_2.Length);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] hash = md5.ComputeHash(data_1);
                if (data_2.Length != hash.Length)
                {
                    return false;
                }
                // Every byte of the stored hash must match the computed one, and the first
                // difference rejects the file.
                for (int i = 0; i < data_2.Length; i++)
                {
                    if (data_2[i] != hash[i])
                    {
                        return false;
                    }
                }
                StringBuilder code_builder = new StringBuilder();
                // Bytes 4 to 7 of the first block each become two hex digits after adding 0x29
                // modulo 256. For example, 0xF0 + 0x29 = 0x119, which masks to 0x19 and gives
                // "19". Four bytes make an eight-character code.
                for (int i = 4; i < 8; i++)
                {
                    code_builder.AppendFormat("{0:X2}", (data_1[i] + 0x29) & 0xFF);
                }
                code = code_builder.ToString();
            }
            return true;
        }
    }
}
