/*
 * Implements the save and load slot screens, a choice menu fed by scenario links, and a scrolling
 * staff roll. SaveFrame reads its layout from config.Others and maps button names to handlers. It
 * keeps a slot offset in page and adds it to each displayed slot index to get the real save file
 * number. LoadFrame reuses all of this and replaces only the config, the Volatile flag it toggles
 * and what a slot click does. Selective must be driven in order: Begin, then SetLink and SetText
 * pairs, then End, then OnSelect. StaffRollFrame steps a coroutine under DrawSync until a left
 * click ends it.
 */
using System;
using System.IO;
using Boo.Lang;
using Dalverex;
using Dalverex.Drawing;
using Dalverex.Input;
using Dalverex.Scripting;
using Runtime = Boo.Lang.Runtime;

namespace caltevia.frame
{

	// ------------------------------------------
	// SaveFrame
	// ------------------------------------------
	[System.Serializable]
	public class SaveFrame: BaseFrame
	{
		protected TextSheet text;
		protected List ThumbLocation;
		protected int[] ThumbSize;
		protected RenderSet2D ThumbRenderSet;
		protected bool ThumbVisible;
		protected TextureEx Thumbnail;
		protected int[] SummaryLocation;
		protected int SummaryWidth;

		/// <summary>
		/// InitAdditional overwrites save_max and saves_per_page from config. page holds the real
		/// index of the first slot on the shown page, a multiple of saves_per_page, not a page
		/// number.
		/// </summary>
		protected int save_max = 100;
		protected int saves_per_page = 10;
		protected int page;

		protected int history_back_count;
		protected bool entering_begin;

		/// <summary>
		/// The displayed slot index under the mouse, or -1 when no save button is hovered;
		/// ResetThumbnail adds page to it.
		/// </summary>
		protected int save_index = -1;

		public SaveFrame( CalteviaSystem system ): base(system)
		{
			text = new TextSheet(system);
			text.RecordSet.Center = dalverex.MathModule.single2Vector2(app.config.CenterPosition);
			text.RecordSet.Scaling = 1.0;
			InitAdditional();
			// The sender is the new state. A Lock request is turned back to Able before leaving
			// for the title.
			Dalverex.Config.Volatile.BackToTitleChanged += delegate(object s, EventArgs e)
			{
				ConfigState cs = (ConfigState) s;
				if( cs == ConfigState.Lock )
				{
					Dalverex.Config.Volatile.BackToTitle = ConfigState.Able;
					OnBackToTitle();
				}
			};
		}

		// ------------------------------------------------
		//
		// IP:MainLoop
		//
		// ------------------------------------------------
		public override void update()
		{
			// A press of mouse button 1 closes the frame before any other update work, so nothing
			// else runs this tick.
			if( Mouse.Pressed[1] )
			{
				ExitMode();
				return;
			}

			base.update();
			text.update();

			// The SaveIndex group maps save button names to displayed slot indices; op_Member
			// tests whether hover_button is one of its keys.
			Hash sb_config = ((Hash) config.ButtonGroups)["SaveIndex"] as Hash;

			if( !String.IsNullOrEmpty(hover_button) && Runtime.RuntimeServices.op_Member(hover_button, sb_config) )
			{
				save_index = Runtime.RuntimeServices.UnboxInt32(((Hash) sb_config)[hover_button]);

				if( prev_button != hover_button && save_index >= 0 )
				// ボタンが今までのと違ったらすぐにサムネを読み込みなおす
				{
					ResetThumbnail();
					prev_button = hover_button;
				}
			}
			else
			{
				// Leaving all save buttons hides the thumbnail; prev_button is cleared, so returning
				// to the same button loads it again.
				ThumbVisible = false;
				save_index = -1;
				prev_button = null;
			}

		}

		public override void draw()
		{
			base.draw();
			text.draw();
			if( ThumbVisible ) ThumbRenderSet.Draw();
		}

		public override void updateconfig( ){ text.OnChangeFont(); }

		// ------------------------------------------------
		//
		// EventHandlers
		//
		// ------------------------------------------------
		public override void InitEventHandlers()
		{
			// The page delegates read saves_per_page and page when clicked, not when built. With
			// 10 per page and save_max 100, Page03 goes to offset 20, and NextPage from 90 asks
			// for 100, which SetPage wraps to 0. Save buttons pass display indices 0 to 9, and
			// OnSave adds page.
			saves_per_page = Runtime.RuntimeServices.UnboxInt32(((Hash) config.Others)["SavesPerPage"]);
			EventHandlers = new Boo.Lang.Hash{
				{ "Page01", new Action(delegate()	{ OnPage(0); }) },
				{ "Page02", new Action(delegate()  { OnPage(saves_per_page*1); }) },
				{ "Page03", new Action(delegate()  { OnPage(saves_per_page*2); }) },
				{ "Page04", new Action(delegate()  { OnPage(saves_per_page*3); }) },
				{ "Page05", new Action(delegate()  { OnPage(saves_per_page*4); }) },
				{ "Page06", new Action(delegate()  { OnPage(saves_per_page*5); }) },
				{ "Page07", new Action(delegate()  { OnPage(saves_per_page*6); }) },
				{ "Page08", new Action(delegate()  { OnPage(saves_per_page*7); }) },
				{ "Page09", new Action(delegate()  { OnPage(saves_per_page*8); }) },
				{ "Page10", new Action(delegate()  { OnPage(saves_per_page*9); }) },
				{ "PrevPage", new Action(delegate(){ OnPage(page - saves_per_page); }) },
				{ "NextPage", new Action(delegate(){ OnPage(page + saves_per_page); }) },
				{ "Save01", new Action(() => OnSave(0)) },
				{ "Save02", new Action(() => OnSave(1)) },
				{ "Save03", new Action(() => OnSave(2)) },
				{ "Save04", new Action(() => OnSave(3)) },
				{ "Save05", new Action(() => OnSave(4)) },
				{ "Save06", new Action(() => OnSave(5)) },
				{ "Save07", new Action(() => OnSave(6)) },
				{ "Save08", new Action(() => OnSave(7)) },
				{ "Save09", new Action(() => OnSave(8)) },
				{ "Save10", new Action(() => OnSave(9)) },
				{ "EndGame", new Action(this.OnEndGame) },
				{ "ToTitle", new Action(this.OnBackToTitle) },
				{ "Exit", new Action(this.OnExit) }
			};
		}

		public void InitAdditional()
		{
			// ThumbLocations is indexed by displayed slot index. SummaryLocation is an offset
			// added to each slot's halved position.
			ThumbLocation = (List) ((Hash) config.Others)["ThumbLocations"];
			ThumbSize = (int[]) ((Hash) config.Others)["ThumbSize"];
			ThumbRenderSet = new RenderSet2D();
			ThumbRenderSet.Center = dalverex.MathModule.single2Vector2(app.config.CenterPosition);
			SummaryLocation = (int[]) ((Hash) config.Others)["SummaryLocation"];
			SummaryWidth = Runtime.RuntimeServices.UnboxInt32(((Hash) config.Others)["SummaryWidth"]);
			save_max = Runtime.RuntimeServices.UnboxInt32(((Hash) config.Others)["SaveMax"]);
			saves_per_page = Runtime.RuntimeServices.UnboxInt32(((Hash) config.Others)["SavesPerPage"]);
			// saves_per_page must already be loaded here, because SetPage divides by it.
			SetPage(0);
			entering_begin = false;
		}

		public override dalverex.SheetParams GetMyConfig() { return app.config.SaveFrame; }

		public override dalverex.Storage GetFrameTexturePath()
		{
			return system.baggage.GetPathFromStorage( app.config.SaveFramePath, "sys" );
		}

		/// <summary>
		/// Hides the thumbnail first, so a slot without a save file shows none. The old vertex
		/// buffer is disposed before it is replaced.
		/// </summary>
		public void ResetThumbnail()
		{
			int index = save_index + page;

			ThumbVisible = false;
			string thumb_path = GetSavePath( index );
			if( !File.Exists(thumb_path) ) return;

			if( ThumbRenderSet.VertexBufferEx != null )
			{
				ThumbRenderSet.VertexBufferEx.Dispose();
				ThumbRenderSet.VertexBufferEx = null;
			}
			ThumbRenderSet.ClearTexture();
			Thumbnail = null;

			PlayData play_data = SavefileModule.GetSaveHeader(thumb_path) as PlayData;

			int[] thumb_location = ThumbLocation[save_index] as int[];

			RectanglePrimitive prim;

			// A thumbnail name stored in the save header is loaded through storage. Otherwise the
			// NNN.jpg beside the save is read uncached.
			if( !string.IsNullOrEmpty(play_data.thumb) )
			{
				dalverex.Storage thumb_storage = system.baggage.GetPathFromStorage( play_data.thumb, "thumb" );
				Thumbnail = system.baggage.TextureFromFile(thumb_storage.path);
				// Config positions are halved when drawn, so a location of (400, 300) is placed at
				// (200, 150).
				prim = new RectanglePrimitive( Thumbnail.ToTexturePart(),
					new System.Drawing.Point(thumb_location[0] / 2, thumb_location[1] / 2), new System.Drawing.Size(ThumbSize[0], ThumbSize[1]) );
			}
			else
			{
				thumb_path = GetThumbnail( index );
				if( !File.Exists(thumb_path) ) return;

				Thumbnail = system.baggage.TextureFromFileNoCache(thumb_path);
				TexturePart thumb_part = Thumbnail.ToTexturePart();
				// Crops to the middle two thirds horizontally, so a 1200-pixel-wide image shows
				// columns 200 to 1000.
				thumb_part.UV = new SlimDX.Vector2(0.166666667f, 0.0f);
				thumb_part.UVSize = new SlimDX.Vector2(0.66666667f, 1.0f);
				prim = new RectanglePrimitive( thumb_part,
					new System.Drawing.Point(thumb_location[0] / 2, thumb_location[1] / 2), new System.Drawing.Size(ThumbSize[0], ThumbSize[1]) );
			}

			VertexBufferEx vb = new VertexBufferEx( prim );
			ThumbRenderSet.VertexBufferEx = vb;
			ThumbRenderSet.AddTexture( Thumbnail );
			ThumbVisible = true;
		}

		/// <summary>
		/// D3 pads the index to three digits, so slot 7 becomes 007.jpg, and 007.sav in
		/// GetSavePath.
		/// </summary>
		public string GetThumbnail(Object idx)
		{
			return string.Format("{0}{1:D3}.jpg", Dalverex.Config.Base.SaveFolderPath, idx);
		}
		public string GetSavePath(Object idx)
		{
			return string.Format("{0}{1:D3}.sav", Dalverex.Config.Base.SaveFolderPath, idx);
		}

		/// <summary>
		/// Rebuilds all slot texts for the current page. Each slot gets its number, its file time
		/// or a dashed placeholder, and, when a save exists, the summary from its header.
		/// </summary>
		public void ResetMessages()
		{
			text.Clear();
			List save_location = ((Hash) config.Others)["SaveLocations"] as List;
			TextFormat tf = new TextFormat();
			tf.LineWidth = 600;
			tf.FontHeight = 20;
			TextFormat text_format = tf.Init();
			TextFormat summary_format = tf.Clone();
			summary_format.LineWidth = SummaryWidth;
			foreach( object[] vars in Builtins.enumerate(save_location) )
			{
				int idx = Runtime.RuntimeServices.UnboxInt32(vars[0]);
				int[] spos = (int[]) vars[1];
				// With page 20 and idx 3, the real slot is 23: it shows as "No.24" and reads
				// 023.sav.
				int real_idx = idx + page; // 表示上の idx なので、実際のsaveindexは page（ページ数）だけ違う
				text_format.Location = new SlimDX.Vector2(spos[0] / 2 + 7 - 5, spos[1] / 2 + 7 - 5);
				text_format.Offset = new SlimDX.Vector2(0, 0);
				string slot_number = string.Format("No.{0:D2}", real_idx + 1);
				text.Add( slot_number, text_format );

				text_format.Location = new SlimDX.Vector2(spos[0] / 2 + 12 - 5, spos[1] / 2 + 32 + 5 - 5);
				text_format.Offset = new SlimDX.Vector2(0.0f, 5.0f);
				string savepath = GetSavePath(real_idx);
				string save_time;
				if( !File.Exists(savepath) ) save_time = "----/--/--  --:--:--";
				else save_time = dalverex.FileModule.GetFileOfMtime(savepath);
				text.Add( save_time, text_format );

				// A save also shows the summary of its page, at SummaryLocation in the slot.
				if( File.Exists(savepath) )
				{
					summary_format.Location = new SlimDX.Vector2(spos[0] / 2 + SummaryLocation[0], spos[1] / 2 + SummaryLocation[1]);
					text.Add( ((PlayData) SavefileModule.GetSaveHeader(savepath)).summary, summary_format );
				}
			}
			// Marks the sheet for rebuilding after all texts are added.
			text.ShouldBeUpdated();
		}

		// ------------------------------------------------
		//
		// invoke_XXX ( CallBack )
		//
		// ------------------------------------------------
		public override void EnterMode()
		{
			// Disables quick save, quick load, save and load while the screen is open. ExitMode
			// afterwards restores only the flag chosen by SetVolatile.
			ResetTexture();
			system.PushFrame(this);
			SetVolatile(ConfigState.Able);
			history_back_count = 0;
			entering_begin = true;
			ResetMessages();
			Dalverex.Config.Volatile.QuickSave = ConfigState.Cant;
			Dalverex.Config.Volatile.QuickLoad = ConfigState.Cant;
			Dalverex.Config.Volatile.Save = ConfigState.Cant;
			Dalverex.Config.Volatile.Load = ConfigState.Cant;
			Dalverex.Config.Volatile.BackToTitle = ConfigState.Able;
		}

		public override void ExitMode()
		{
			ClearTexture();
			system.PopFrame();
			SetVolatile(ConfigState.Able);
		}
		/// <summary>
		/// SaveFrame toggles the Save flag; LoadFrame overrides this to toggle Load.
		/// </summary>
		public virtual void SetVolatile(ConfigState _state)
		{
			Dalverex.Config.Volatile.Save = _state;
		}


		/// <summary>
		/// Makes the old page's button inactive again and disables the new page's button, so the
		/// current page cannot be clicked again.
		/// </summary>
		public void SetPage(int new_page)
		{
			string old_page_button = string.Format("Page{0:D2}", page / saves_per_page + 1 );
			foreach( dalverex.Button button in Buttons )
			{
				if( button.name == old_page_button )
				{
					CalteviaTrace.Verbose( "active: " + old_page_button );
					button.State = button.InactiveState;
					break;
				}
			}

			// Wraps around both ways. With 100 slots and 10 per page, a request for -10 becomes
			// 90, whose button is "Page10" (90/10+1).
			if( new_page < 0 ) new_page = save_max - saves_per_page;
			if( new_page >= save_max ) new_page = 0;
			page = new_page;

			string new_page_button = string.Format("Page{0:D2}", page / saves_per_page + 1 );
			foreach( dalverex.Button button in Buttons )
			{
				if( button.name == new_page_button )
				{
					CalteviaTrace.Verbose( "disable: " + new_page_button );
					button.State = button.DisableState;
					break;
				}
			}
		}

		public void OnPrevPage()
		{
			SetPage( page - saves_per_page );
			CalteviaTrace.Info( "OnPrevPage! : " + page );
			ResetMessages();
		}

		public void OnNextPage()
		{
			SetPage( page + saves_per_page );
			CalteviaTrace.Info( "OnPrevPage! : " + page );
			ResetMessages();
		}

		public void OnExit()
		{
			CalteviaTrace.Info( "OnExit!" );
			ExitMode();
		}

		public void OnEndGame()
		{
			CalteviaTrace.Info( "OnEndGame!" );
			system.Exit();
		}

		/// <summary>
		/// Clears the frame stack and images and shuts down voice and sound effects before the
		/// title frame takes over.
		/// </summary>
		public void OnBackToTitle()
		{
			CalteviaTrace.Info( "OnBackToTitle!" );

			system.ClearFrame();
			system.ImageFrame.Clear();
			((CalteviaSound) system.Voice).shutdown();
			system.Se.shutdown();

			// SaveFrame, LoadFrame に突入していた場合は
			// 強制的にそれらのモードから出しておく.
			system.ClearFrame();

			system.TitleFrame.OnTitle = true;
			system.TitleFrame.EnterMode();
		}

		/// <summary>
		/// Writes the play data to the real slot file, then the scenario state. It refreshes texts
		/// and the thumbnail so the new time and summary show; the thumbnail uses the hovered
		/// save_index, which is the clicked slot while the mouse stays there.
		/// </summary>
		public virtual void OnSave(int idx)
		{
			idx += page;  // 表示idx ほんとうの idx へ変換
			CalteviaTrace.Info( "OnSave! : " + idx );
			string path = string.Format("{0}{1:D3}.sav", Dalverex.Config.Base.SaveFolderPath, idx);
			system.PlayData.save(path, true);
			system.ScenarioManager.save_to_file();
			CalteviaTrace.Verbose( "Save 完了!" );
			ResetMessages();
			ResetThumbnail();
		}


		// PageN 1~10 
		public void OnPage( int idx )
		{
			CalteviaTrace.Info( "OnPage! : " + idx );
			SetPage(idx);
			ResetMessages();
		}

	};


	// ------------------------------------------
	// LoadFrame
	// ------------------------------------------
	[System.Serializable]
	public class LoadFrame: SaveFrame
	{
		public LoadFrame( CalteviaSystem system ): base(system)
		{
		}

		public override dalverex.SheetParams GetMyConfig() { return app.config.LoadFrame; }

		public override void SetVolatile(ConfigState _state)
		{
			Dalverex.Config.Volatile.Load = _state;
		}

		/// <summary>
		/// Clicking an empty slot does nothing. load_and_reset returns serialized SystemData, which
		/// is applied with setmeta before the image frame advances.
		/// </summary>
		public override void OnSave( int idx )
		{
			idx += page;  // 表示idx ほんとうの idx へ変換
			CalteviaTrace.Info( "OnLoad! : " + idx );

			string path = string.Format("{0}{1:D3}.sav", Dalverex.Config.Base.SaveFolderPath, idx );

			if( File.Exists(path) )
			{
				byte[] serialized_systemdata = system.PlayData.load_and_reset( path );
				SystemData systemdata = 
					dalverex.SerializeSupport.DeSerialize<SystemData>( serialized_systemdata );
				system.setmeta( systemdata );

				system.ImageFrame.next_status();

				// base.ExitMode pops this frame and sets Load back to Able. ClearFrame then
				// removes any frames left, so the message frame starts on a clean stack.
				base.ExitMode();
				system.ClearFrame();

				system.MessageFrame.EnterMode();
				system.SkipManager.ResumeSkipping();
				CalteviaTrace.Verbose( "Load 完了!" );
			}
		}
	};

	// -----------------------------------------------------
	// class Link
	// -----------------------------------------------------
	[System.Serializable]
	public class Link
	{
		public string Target;
		public string Text;
		public Link( string target )
		{
			Target = target;
		}
	}


	// -----------------------------------------------------
	// class Selective
	// -----------------------------------------------------
	[System.Serializable]
	public class Selective: BaseFrame
	{
		protected TextSheet text;

		/// <summary>
		/// The link last added by SetLink. SetText fills in its text, so each SetText must follow a
		/// SetLink.
		/// </summary>
		protected Link current;
		protected List<Link> selects;
		protected int selected;

		protected int count;
		protected bool onSelection;	// 選択画面に入っているか

		protected List locations;

		/// <summary>
		/// Setting the state also sets it on the message frame, so the two stay in step while a
		/// choice is open.
		/// </summary>
		public override dalverex.DrawableState State
		{
			get
			{
				return drawableState;
			}
			set
			{
				system.MessageFrame.State = value;
				drawableState = value;
			}
		}

		public Selective(CalteviaSystem system): base(system)
		{
			selects= new List<Link>();
			selected = -1;
			Locations = (List) ((Hash) config.Others)["Locations"];
			text = new TextSheet(system);
			text.RecordSet.Center = dalverex.MathModule.single2Vector2(app.config.CenterPosition);
		}

		/// <summary>
		/// Only three choice buttons are wired, mapping to selects[0] to selects[2].
		/// </summary>
		public override void InitEventHandlers()
		{
			EventHandlers = new Hash{
				{ "Select1", new Action(delegate()	{ OnSelect(0); }) },
				{ "Select2", new Action(delegate()	{ OnSelect(1); }) },
				{ "Select3", new Action(delegate()	{ OnSelect(2); }) },
			};
		}

		public override dalverex.SheetParams GetMyConfig() { return app.config.Selective; }

		public override dalverex.Storage GetFrameTexturePath()
		{
			return system.baggage.GetPathFromStorage( app.config.SelectiveFramePath, "sys" );
		}

		public override void update()
		{
			// Mouse button 1 toggles the menu's visibility. While it is hidden, update skips all
			// button and text work.
			if( Mouse.Pressed[1] ) Visible = !Visible;
			if( !Visible ) return;
			base.update();
			text.update();
		}

		public override void draw()
		{
			if( !Visible ) return;
			base.draw();
			text.draw();
		}

		public override void updateconfig( ){ text.OnChangeFont(); }

		public override void shutdown()
		{
		}

		/// <summary>
		/// Hides every button and drops all collected choices. Clear also pops this frame when it
		/// is on top.
		/// </summary>
		public void Reset()
		{
			Count = 0;
			foreach( dalverex.Button button in Buttons ) button.Visible = false;
			OnSelection = false;
			SetVisible(false);
			selected = -1;
			selects = new List<Link>();
		}

		public void Clear()
		{
			Reset();
			if( system.CurrentFrame == this ) system.PopFrame();
		}

		public void Begin()
		{
			ResetTexture();
			Reset();

			// ここの直前までロードしてきたデータには、選択肢の
			// クリック判定などが含まれるので、セーブデータは保存しておく。
			// そうしないと、その際の選択肢の状態などが表示されなく、システムクラッシュの原因にもなる。
			system.PlayData.save();
		}

		public void SetLink( string target )
		{
			current = new Link(target);
			selects.Add( current );
		}
		public void SetText( string text )
		{
			current.Text = text;
			Buttons[Count].Visible = true;
			CalteviaTrace.Info( "SetText: " + text );
			Count++;
		}

		/// <summary>
		/// Choice text positions are used as given, not halved as in SaveFrame.
		/// </summary>
		public void BuildSelective()
		{
			system.SkipManager.SuspendSkipping();

			text.Clear();
			TextFormat tf = new TextFormat();
			tf.LineWidth = 600;
			tf.FontHeight = 22;
			TextFormat text_format = tf.Init();
			foreach( object[] vars in Builtins.enumerate(selects) )
			{
				int idx = Runtime.RuntimeServices.UnboxInt32(vars[0]);
				Link link = (Link) vars[1];
				int[] spos = Locations[idx] as int[];
				text_format.Location = new SlimDX.Vector2(spos[0], spos[1]);
				text.Add(link.Text, text_format);
			}
			text.ShouldBeUpdated();
		}

		/// <summary>
		/// OnSelection is set before SetVisible(true), because SetVisible only shows the menu while
		/// OnSelection is true.
		/// </summary>
		public void End()
		{
			system.PushFrame(this, false);
			system.SkipManager.DisableSkipping();
			OnSelection = true;
			BuildSelective();
			State = dalverex.DrawableState.Editable;
			SetVisible(true);
		}

		/// <summary>
		/// Jumps to the chosen link's target scene, resets the menu and pops this frame. It then
		/// resumes the skipping that End disabled.
		/// </summary>
		public void OnSelect(int idx)
		{
			CalteviaTrace.Info( "OnSelect" + (idx + 1) + "!" );
			system.ScenarioManager.NextScene( selects[idx].Target, false );
			system.stage_pulse();
			Reset();
			system.PopFrame();
			system.SkipManager.ResumeSkipping();
		}

		/// <summary>
		/// A choice is not saved open: a save made before it runs its page again on load.
		/// </summary>
		public Hash getmeta()
		{
			return new Hash { { "OnSelection", OnSelection } };
		}

		public void setmeta(Hash data)
		{
			Clear();
		}

		/// <summary>
		/// Showing requires an open selection; any other call hides the menu.
		/// </summary>
		public void SetVisible(bool enable)
		{
			if ( enable && OnSelection ) Visible = true;
			else                         Visible = false;
		}

		public int Count
		{
			get { return count; }
			set { count = value; }
		}
		public bool OnSelection
		{
			get { return onSelection; }
			set { onSelection = value; }
		}
		public List Locations
		{
			get { return locations; }
			set { locations = value; }
		}
	};

	// ------------------------------------------
	// StaffRollFrame
	// ------------------------------------------
	[System.Serializable]
	public class StaffRollFrame: BaseFrame 
	{
		/// <summary>
		/// x and y set the render location each time EnterMode runs. Speed starts at 16.
		/// </summary>
		public double x;
		public double y;
		public double Speed;

		protected dalverex.Coroutine Updater;

		public override dalverex.DrawableState State
		{
			get
			{
				return drawableState;
			}
			set
			{
				system.MessageFrame.State = value;
				drawableState = value;
			}
		}
		public StaffRollFrame(CalteviaSystem system): base(system)
		{
			Speed = 16;
		}

		public override void InitEventHandlers()
		{
			EventHandlers = new Boo.Lang.Hash{};
		}

		public override dalverex.SheetParams GetMyConfig()
		{
			return app.config.StaffRollFrame;
		}

		public override dalverex.Storage GetFrameTexturePath()
		{
			return system.baggage.GetPathFromStorage( app.config.StaffRollFramePath, "sys" );
		}
		
		public override void update()
		{
			// A left click ends the roll with the full shutdown path, empties the frame stack and
			// returns to the message frame.
			if( Mouse.Pressed[0] )
			{ ExitMode(); system.ClearFrame(); system.MessageFrame.EnterMode();  return; }

			// The coroutine step runs under the same DrawSync lock as draw, so drawing never sees
			// a frame halfway through a step.
			lock( system.DrawSync )
			{
				base.update();
				Updater.next();
			}
		}

		public override void draw()
		{
			lock( system.DrawSync )
			{
				base.draw();
			}
		}

		/// <summary>
		/// The coroutine is created anew on each entry, so the roll restarts from its beginning.
		/// Every Volatile flag, including BackToTitle, is set to Cant while it runs.
		/// </summary>
		public override void EnterMode()
		{
			Visible = true;
			system.SkipManager.SuspendSkipping();

			Updater = new dalverex.Coroutine(new TypicalUpdater.roll_staffroll(system, this));

			RenderSet.Location = new SlimDX.Vector2((float) x, (float) y);
			system.PushFrame( this, false );

			ResetTexture();

			Dalverex.Config.Volatile.QuickSave = ConfigState.Cant;
			Dalverex.Config.Volatile.QuickLoad = ConfigState.Cant;
			Dalverex.Config.Volatile.Save = ConfigState.Cant;
			Dalverex.Config.Volatile.Load = ConfigState.Cant;
			Dalverex.Config.Volatile.BackToTitle = ConfigState.Cant;
		}

		/// <summary>
		/// With shutdown, the roll also clears history, music and images, moves the scenario to
		/// "local.next_scene" and clears actings. Skipping resumes in both cases.
		/// </summary>
		public override void ExitMode() { ExitMode(true); }
		public void ExitMode(bool shutdown)
		{
			Visible = false;
			ClearTexture();
			lock( system.PresentSync )
			{
				system.PopFrame();
				dalverex.ClickableSheet.MouseClicked.LButton = true;
			}

			if( shutdown )
			{
				system.HistoryFrame.Clear();
				system.Bgm.Stop();
				system.ImageFrame.Clear();

				system.ScenarioManager.NextScene( "local.next_scene", false );

				system.Actings.Clear();
				system.stage_pulse();
			}

			system.SkipManager.ResumeSkipping();
		}

	};
}
