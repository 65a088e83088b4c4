/*
 * Copies the launch settings from Config.Current into the controls with LoadContent, and writes
 * them back with UnloadContent when the start button is pressed. Cancel closes the form without
 * writing anything back. The options dialog edits the same config, and this form reloads its
 * controls afterwards only when that dialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace Dalverex.Options
{
    public partial class BootConfigForm : Form
    {
        public BootConfigForm()
        {
            InitializeComponent();
        }

        public void LoadContent()
        {
            // The checkbox is the inverse of UseTransition: checked means transitions are turned
            // off.
            cbxNoUseTransition.Checked = !Config.Current.UseTransition;
            cbxUseHighQualityImage.Checked = Config.Current.UseHighQualityImage;
            cbxHidedFrame.Checked = Config.Current.HidedFrame;
            // Any BaseFPS other than 30 or 60, for example 45, selects the "other FPS" option.
            if (Config.Current.BaseFPS == 30)
            {
                rdbFrame30.Checked = true;
            }
            else if (Config.Current.BaseFPS == 60)
            {
                rdbFrame60.Checked = true;
            }
            else
            {
                rdbFrameOthers.Checked = true;
            }

            // A ViewMode outside these three cases leaves the current radio selection unchanged.
            switch (Config.Current.ViewMode)
            {
                case WindowViewMode.Windowed:
                    rdbWindowed.Checked = true;
                    break;
                case WindowViewMode.Fullscreen:
                    rdbFullscreen.Checked = true;
                    break;
                case WindowViewMode.Maximized:
                    rdbMaximized.Checked = true;
                    break;
                default:
                    break;
            }
        }

        public void UnloadContent()
        {
            Config.Current.UseTransition = !cbxNoUseTransition.Checked;
            Config.Current.UseHighQualityImage = cbxUseHighQualityImage.Checked;
            Config.Current.HidedFrame = cbxHidedFrame.Checked;

            // When "other FPS" is selected, BaseFPS is left as it is, so the value set in the
            // options dialog is kept.
            if (rdbFrame30.Checked) { Config.Current.BaseFPS = 30; }
            else if (rdbFrame60.Checked) { Config.Current.BaseFPS = 60; }

            if (rdbWindowed.Checked) { Config.Current.ViewMode = WindowViewMode.Windowed; }
            else if (rdbFullscreen.Checked) { Config.Current.ViewMode = WindowViewMode.Fullscreen; }
            else if (rdbMaximized.Checked) { Config.Current.ViewMode = WindowViewMode.Maximized; }
        }

        private void btnBeginGame_Click(object sender, EventArgs e)
        {
            this.UnloadContent();
            this.Close();
        }

        private void btnShowOption_Click(object sender, EventArgs e)
        {
            OptionForm form = new OptionForm();
            form.LoadContent();
            // The dialog is disposed before the result is checked, because only the result is
            // needed afterwards.
            DialogResult dr = form.ShowDialog(this);
            form.Dispose();
            if (dr == DialogResult.OK)
            {
                this.LoadContent();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string path = Config.Base.SaveFolderPath.Replace('/', '\\');
            // Drops the last character of the path, so "C:/Save/" becomes "C:\Save\" after the
            // replace and then "C:\Save".
            path = path.Substring(0, path.Length - 1);
            System.Diagnostics.Process.Start("EXPLORER.EXE", string.Format("{0}", path));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }

    /// <summary>
    /// ConfirmPage is -1 and IndexPage is 0. The remaining values count up from 1.
    /// </summary>
    public enum OptionPage
    {
        ConfirmPage = -1,
        IndexPage = 0,
        FullscreenPage,
        TextPage,
        SoundPage,
        VoicePage,
        MousePage,
        RunningPage,
        OthersPage,
    }
}
