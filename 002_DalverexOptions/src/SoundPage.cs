/*
 * Mirrors four volume rows of Config.Current into track bars, percent labels and play check boxes.
 * Each drag or click is written straight back and followed by Config.Volatile.OnVoiceInfoChanged,
 * so the change is heard at once. The three control arrays and GetVolume share one row order, and
 * the handlers find their row from the sender. LoadContent must run before UnloadContent: it keeps
 * the original values once, UnloadContent(false) writes them back, and UnloadContent(true) writes
 * the controls' values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Options
{
	/// <summary>
	/// The サウンド tab: master, BGM, SE and voice volumes with their on/off switches, applied live
	/// so the player hears them, and StopVoiceOnNextMessage, written on OK. The master switch is
	/// NoUseSound (the engine reads it as the master mute; MasterVolume.Muted is not read).
	/// </summary>
	public class SoundPage : UserControl
	{
		private IContainer components;
		private ToolTip toolTip1;
		private GroupBox groupBox1;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private TrackBar trbMasterVolume;
		private TrackBar trbBGMVolume;
		private TrackBar trbSEVolume;
		private TrackBar trbVoiceVolume;
		private Label lblMasterVolume;
		private Label lblBGMVolume;
		private Label lblSEVolume;
		private Label lblVoiceVolume;
		private CheckBox cbxUseSound;
		private CheckBox cbxBGMNoMute;
		private CheckBox cbxSENoMute;
		private CheckBox cbxVoiceNoMute;
		private GroupBox groupBox2;
		private CheckBox cbxStopVoiceOnNextMessage;

		/// <summary>
		/// Row i of the volume group: 0 master, 1 BGM, 2 SE, 3 voice.
		/// </summary>
		private TrackBar[] trbVolumes;
		private Label[] lblVolumes;
		private CheckBox[] cbxPlays;

		/// <summary>
		/// The values before the first LoadContent, restored by UnloadContent(false); null until
		/// then.
		/// </summary>
		private int[] savedVolumes;
		private bool[] savedMuted;

		/// <summary>
		/// True while LoadContent fills the controls, so the handlers do not write back.
		/// </summary>
		private bool bOnLoad;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.toolTip1 = new ToolTip(this.components);
			this.groupBox1 = new GroupBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.trbMasterVolume = new TrackBar();
			this.trbBGMVolume = new TrackBar();
			this.trbSEVolume = new TrackBar();
			this.trbVoiceVolume = new TrackBar();
			this.lblMasterVolume = new Label();
			this.lblBGMVolume = new Label();
			this.lblSEVolume = new Label();
			this.lblVoiceVolume = new Label();
			this.cbxUseSound = new CheckBox();
			this.cbxBGMNoMute = new CheckBox();
			this.cbxSENoMute = new CheckBox();
			this.cbxVoiceNoMute = new CheckBox();
			this.groupBox2 = new GroupBox();
			this.cbxStopVoiceOnNextMessage = new CheckBox();
			this.groupBox1.SuspendLayout();
			((ISupportInitialize)(this.trbMasterVolume)).BeginInit();
			((ISupportInitialize)(this.trbBGMVolume)).BeginInit();
			((ISupportInitialize)(this.trbSEVolume)).BeginInit();
			((ISupportInitialize)(this.trbVoiceVolume)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.trbMasterVolume);
			this.groupBox1.Controls.Add(this.lblMasterVolume);
			this.groupBox1.Controls.Add(this.cbxUseSound);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.trbBGMVolume);
			this.groupBox1.Controls.Add(this.lblBGMVolume);
			this.groupBox1.Controls.Add(this.cbxBGMNoMute);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.trbSEVolume);
			this.groupBox1.Controls.Add(this.lblSEVolume);
			this.groupBox1.Controls.Add(this.cbxSENoMute);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.trbVoiceVolume);
			this.groupBox1.Controls.Add(this.lblVoiceVolume);
			this.groupBox1.Controls.Add(this.cbxVoiceNoMute);
			this.groupBox1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.groupBox1.Location = new Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(500, 226);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "ボリューム";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 26);
			this.label1.Name = "label1";
			this.label1.Size = new Size(65, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "全体(&M)";
			// 
			// trbMasterVolume
			// 
			this.trbMasterVolume.Location = new Point(90, 18);
			this.trbMasterVolume.Maximum = 20;
			this.trbMasterVolume.Name = "trbMasterVolume";
			this.trbMasterVolume.Size = new Size(250, 45);
			this.trbMasterVolume.TabIndex = 1;
			this.trbMasterVolume.Value = 20;
			this.toolTip1.SetToolTip(this.trbMasterVolume, "ゲーム全体の音量を変更します");
			this.trbMasterVolume.ValueChanged += new EventHandler(this.trbVolume_ValueChanged);
			// 
			// lblMasterVolume
			// 
			this.lblMasterVolume.AutoSize = true;
			this.lblMasterVolume.Location = new Point(345, 26);
			this.lblMasterVolume.Name = "lblMasterVolume";
			this.lblMasterVolume.Size = new Size(29, 12);
			this.lblMasterVolume.TabIndex = 2;
			this.lblMasterVolume.Text = "100%";
			// 
			// cbxUseSound
			// 
			this.cbxUseSound.AutoSize = true;
			this.cbxUseSound.Location = new Point(395, 25);
			this.cbxUseSound.Name = "cbxUseSound";
			this.cbxUseSound.Size = new Size(72, 16);
			this.cbxUseSound.TabIndex = 3;
			this.cbxUseSound.Text = "再生する";
			this.toolTip1.SetToolTip(this.cbxUseSound, "チェックを外すとすべてのサウンドを再生しなくなります");
			this.cbxUseSound.UseVisualStyleBackColor = true;
			this.cbxUseSound.CheckedChanged += new EventHandler(this.cbxPlay_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 77);
			this.label2.Name = "label2";
			this.label2.Size = new Size(44, 12);
			this.label2.TabIndex = 4;
			this.label2.Text = "BGM(&B)";
			// 
			// trbBGMVolume
			// 
			this.trbBGMVolume.Location = new Point(90, 69);
			this.trbBGMVolume.Maximum = 20;
			this.trbBGMVolume.Name = "trbBGMVolume";
			this.trbBGMVolume.Size = new Size(250, 45);
			this.trbBGMVolume.TabIndex = 5;
			this.trbBGMVolume.Value = 20;
			this.toolTip1.SetToolTip(this.trbBGMVolume, "BGMの音量を変更します");
			this.trbBGMVolume.ValueChanged += new EventHandler(this.trbVolume_ValueChanged);
			// 
			// lblBGMVolume
			// 
			this.lblBGMVolume.AutoSize = true;
			this.lblBGMVolume.Location = new Point(345, 77);
			this.lblBGMVolume.Name = "lblBGMVolume";
			this.lblBGMVolume.Size = new Size(29, 12);
			this.lblBGMVolume.TabIndex = 6;
			this.lblBGMVolume.Text = "100%";
			// 
			// cbxBGMNoMute
			// 
			this.cbxBGMNoMute.AutoSize = true;
			this.cbxBGMNoMute.Location = new Point(395, 76);
			this.cbxBGMNoMute.Name = "cbxBGMNoMute";
			this.cbxBGMNoMute.Size = new Size(72, 16);
			this.cbxBGMNoMute.TabIndex = 7;
			this.cbxBGMNoMute.Text = "再生する";
			this.toolTip1.SetToolTip(this.cbxBGMNoMute, "チェックを外すとBGMを再生しなくなります");
			this.cbxBGMNoMute.UseVisualStyleBackColor = true;
			this.cbxBGMNoMute.CheckedChanged += new EventHandler(this.cbxPlay_CheckedChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 128);
			this.label3.Name = "label3";
			this.label3.Size = new Size(60, 12);
			this.label3.TabIndex = 8;
			this.label3.Text = "効果音(&E)";
			// 
			// trbSEVolume
			// 
			this.trbSEVolume.Location = new Point(90, 120);
			this.trbSEVolume.Maximum = 20;
			this.trbSEVolume.Name = "trbSEVolume";
			this.trbSEVolume.Size = new Size(250, 45);
			this.trbSEVolume.TabIndex = 9;
			this.trbSEVolume.Value = 20;
			this.toolTip1.SetToolTip(this.trbSEVolume, "効果音の音量を変更します");
			this.trbSEVolume.ValueChanged += new EventHandler(this.trbVolume_ValueChanged);
			// 
			// lblSEVolume
			// 
			this.lblSEVolume.AutoSize = true;
			this.lblSEVolume.Location = new Point(345, 128);
			this.lblSEVolume.Name = "lblSEVolume";
			this.lblSEVolume.Size = new Size(29, 12);
			this.lblSEVolume.TabIndex = 10;
			this.lblSEVolume.Text = "100%";
			// 
			// cbxSENoMute
			// 
			this.cbxSENoMute.AutoSize = true;
			this.cbxSENoMute.Location = new Point(395, 127);
			this.cbxSENoMute.Name = "cbxSENoMute";
			this.cbxSENoMute.Size = new Size(72, 16);
			this.cbxSENoMute.TabIndex = 11;
			this.cbxSENoMute.Text = "再生する";
			this.toolTip1.SetToolTip(this.cbxSENoMute, "チェックを外すと効果音を再生しなくなります");
			this.cbxSENoMute.UseVisualStyleBackColor = true;
			this.cbxSENoMute.CheckedChanged += new EventHandler(this.cbxPlay_CheckedChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(12, 179);
			this.label4.Name = "label4";
			this.label4.Size = new Size(49, 12);
			this.label4.TabIndex = 12;
			this.label4.Text = "音声(&V)";
			// 
			// trbVoiceVolume
			// 
			this.trbVoiceVolume.Location = new Point(90, 171);
			this.trbVoiceVolume.Maximum = 20;
			this.trbVoiceVolume.Name = "trbVoiceVolume";
			this.trbVoiceVolume.Size = new Size(250, 45);
			this.trbVoiceVolume.TabIndex = 13;
			this.trbVoiceVolume.Value = 20;
			this.toolTip1.SetToolTip(this.trbVoiceVolume, "音声全体の音量を変更します。キャラクターごとの音量は[キャラクター]で変更できます");
			this.trbVoiceVolume.ValueChanged += new EventHandler(this.trbVolume_ValueChanged);
			// 
			// lblVoiceVolume
			// 
			this.lblVoiceVolume.AutoSize = true;
			this.lblVoiceVolume.Location = new Point(345, 179);
			this.lblVoiceVolume.Name = "lblVoiceVolume";
			this.lblVoiceVolume.Size = new Size(29, 12);
			this.lblVoiceVolume.TabIndex = 14;
			this.lblVoiceVolume.Text = "100%";
			// 
			// cbxVoiceNoMute
			// 
			this.cbxVoiceNoMute.AutoSize = true;
			this.cbxVoiceNoMute.Location = new Point(395, 178);
			this.cbxVoiceNoMute.Name = "cbxVoiceNoMute";
			this.cbxVoiceNoMute.Size = new Size(72, 16);
			this.cbxVoiceNoMute.TabIndex = 15;
			this.cbxVoiceNoMute.Text = "再生する";
			this.toolTip1.SetToolTip(this.cbxVoiceNoMute, "チェックを外すと音声を再生しなくなります");
			this.cbxVoiceNoMute.UseVisualStyleBackColor = true;
			this.cbxVoiceNoMute.CheckedChanged += new EventHandler(this.cbxPlay_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbxStopVoiceOnNextMessage);
			this.groupBox2.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.groupBox2.Location = new Point(3, 235);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(500, 44);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "音声の再生";
			// 
			// cbxStopVoiceOnNextMessage
			// 
			this.cbxStopVoiceOnNextMessage.AutoSize = true;
			this.cbxStopVoiceOnNextMessage.Location = new Point(12, 18);
			this.cbxStopVoiceOnNextMessage.Name = "cbxStopVoiceOnNextMessage";
			this.cbxStopVoiceOnNextMessage.Size = new Size(260, 16);
			this.cbxStopVoiceOnNextMessage.TabIndex = 0;
			this.cbxStopVoiceOnNextMessage.Text = "次のメッセージに進んだら音声を停止する(&S)";
			this.toolTip1.SetToolTip(this.cbxStopVoiceOnNextMessage, "チェックを外すと、メッセージを進めても音声を最後まで再生します");
			this.cbxStopVoiceOnNextMessage.UseVisualStyleBackColor = true;
			// 
			// SoundPage
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.ImeMode = ImeMode.Disable;
			this.Name = "SoundPage";
			this.Size = new Size(506, 282);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((ISupportInitialize)(this.trbMasterVolume)).EndInit();
			((ISupportInitialize)(this.trbBGMVolume)).EndInit();
			((ISupportInitialize)(this.trbSEVolume)).EndInit();
			((ISupportInitialize)(this.trbVoiceVolume)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
		}

		public SoundPage()
		{
			InitializeComponent();
			// The arrays must keep GetVolume's row order, because the handlers find a row with
			// Array.IndexOf on the sender and then use that index for GetVolume.
			this.trbVolumes = new TrackBar[] { trbMasterVolume, trbBGMVolume, trbSEVolume, trbVoiceVolume };
			this.lblVolumes = new Label[] { lblMasterVolume, lblBGMVolume, lblSEVolume, lblVoiceVolume };
			this.cbxPlays = new CheckBox[] { cbxUseSound, cbxBGMNoMute, cbxSENoMute, cbxVoiceNoMute };
		}

		/// <summary>
		/// Read through Config.Current each time: RebackCurrent and SetDefault2Current replace it.
		/// </summary>
		private static VolumeInfomation GetVolume(int row)
		{
			// Every row other than 0, 1 and 2 falls to the voice volume, so row 3 gives
			// VoiceVolume.
			switch (row)
			{
				case 0: return Config.Current.MasterVolume;
				case 1: return Config.Current.BGMVolume;
				case 2: return Config.Current.SEVolume;
				default: return Config.Current.VoiceVolume;
			}
		}

		private static bool GetMuted(int row)
		{
			// Row 0 both reads and writes NoUseSound in SetMuted, so loading and saving stay
			// symmetrical for the master row.
			return row == 0 ? Config.Current.NoUseSound : GetVolume(row).Muted;
		}

		private static void SetMuted(int row, bool muted)
		{
			if (row == 0)
				Config.Current.NoUseSound = muted;
			else
				GetVolume(row).Muted = muted;
		}

		public void LoadContent()
		{
			// Setting Value and Checked below raises ValueChanged and CheckedChanged, so the flag
			// must be set first or each load would write back into Config.Current.
			bOnLoad = true;
			// Only the first load keeps the values for Cancel; a later load (the default button)
			// must not take the live edits as the originals.
			if (savedVolumes == null)
			{
				savedVolumes = new int[trbVolumes.Length];
				savedMuted = new bool[trbVolumes.Length];
				for (int i = 0; i < trbVolumes.Length; i++)
				{
					savedVolumes[i] = GetVolume(i).Volume;
					savedMuted[i] = GetMuted(i);
				}
			}
			for (int i = 0; i < trbVolumes.Length; i++)
			{
				// Percent in steps of 5 on a 0..20 track bar, as CharaPanel does.
				trbVolumes[i].Value = Math.Max(0, Math.Min(20, GetVolume(i).Volume / 5));
				lblVolumes[i].Text = string.Format("{0}%", trbVolumes[i].Value * 5);
				// The box shows playing, which is the inverse of the stored mute flag.
				cbxPlays[i].Checked = !GetMuted(i);
			}
			cbxStopVoiceOnNextMessage.Checked = Config.Current.StopVoiceOnNextMessage;
			bOnLoad = false;
		}

		/// <summary>
		/// commit: writes the page into Config.Current (OK). Otherwise puts back the volumes and
		/// switches as they were at the first LoadContent, undoing the live edits (Cancel).
		/// </summary>
		public void UnloadContent(bool commit)
		{
			if (commit)
			{
				for (int i = 0; i < trbVolumes.Length; i++)
				{
					// A commit writes every row, including rows the player did not touch, in steps
					// of 5.
					GetVolume(i).Volume = trbVolumes[i].Value * 5;
					SetMuted(i, !cbxPlays[i].Checked);
				}
				// This setting changes only on commit and is never applied live, so Cancel has
				// nothing to restore for it.
				Config.Current.StopVoiceOnNextMessage = cbxStopVoiceOnNextMessage.Checked;
			}
			else if (savedVolumes != null)
			{
				for (int i = 0; i < trbVolumes.Length; i++)
				{
					GetVolume(i).Volume = savedVolumes[i];
					SetMuted(i, savedMuted[i]);
				}
			}
			// Raised after both commit and restore, so the engine picks up the final values either
			// way.
			Config.Volatile.OnVoiceInfoChanged();
		}

		private void trbVolume_ValueChanged(object sender, EventArgs e)
		{
			int row = Array.IndexOf(trbVolumes, sender);
			// The label follows the bar even during loading; only the write to Config.Current is
			// skipped.
			lblVolumes[row].Text = string.Format("{0}%", trbVolumes[row].Value * 5);
			if (bOnLoad) return;
			GetVolume(row).Volume = trbVolumes[row].Value * 5;
			Config.Volatile.OnVoiceInfoChanged();
		}

		private void cbxPlay_CheckedChanged(object sender, EventArgs e)
		{
			if (bOnLoad) return;
			// During loading the handler returns before looking up the row.
			int row = Array.IndexOf(cbxPlays, sender);
			SetMuted(row, !cbxPlays[row].Checked);
			Config.Volatile.OnVoiceInfoChanged();
		}
	}
}
