/*
 * Shows one clickable button per entry in the scenario's "Items" list and acts on the item picked.
 * EnterMode pushes the frame, pauses skipping and builds the buttons under PresentSync, while
 * update and draw forward to those buttons under DrawSync, and update may also open the history
 * frame. A click leaves the frame, replaces the used item with its NextItem if it has one, resumes
 * skipping and starts the item's scene with NextScene queued after it. Button positions and item
 * records are both chosen by the "Chapter" variable.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using Boo.Lang.PatternMatching;
using Dalverex;
using Dalverex.Scripting;
using Dalverex.Input;
using static Dalverex.Config;
using dalverex;
using Key = SlimDX.DirectInput.Key;

namespace caltevia.frame
{
	/// <summary>
	/// Per-item config record: the texture chip name, the replacement item, the scene to play and
	/// the scene to follow it.
	/// </summary>
	[System.SerializableAttribute]
	public class ItemInfo
	{
		public string Chip;
		
		public string NextItem;
		
		public string Scene;
		
		public string NextScene;
	}
	
	[System.SerializableAttribute]
	public class ItemFrame : LazyDrawable
	{
		protected DrawableState drawableState;
		
		protected bool visible;
		
		/// <summary>
		/// Null until EnterMode first assigns it, and update and draw iterate it.
		/// </summary>
		protected List<ButtonFrame> buttons;
		
		public ItemFrame(CalteviaSystem system) : base(system)
		{
			drawableState = DrawableState.None;
		}

		#region Override Drawable
		
		public override void update()
		{
			lock (system.DrawSync)
			{
				base.update();
				foreach (ButtonFrame button in buttons)
					button.update();
			}
			// History opens only while the history frame is in a state below 1. It opens if any of
			// these hold: the ViewLog setting is on, the wheel moves up with that option enabled,
			// or PageUp or Backspace is pressed. It also opens if UpArrow is pressed while the
			// selection frame is hidden.
			if ((int)system.HistoryFrame.State < 1)
			{
				if (Volatile.ViewLog != ConfigState.On)
				{
					if (!Current.HistoryShowWithWheelUp || Mouse.Z <= 0)
					{
						if (!Keyboard.Pressed[(int)Key.PageUp])
						{
							if (!Keyboard.Pressed[(int)Key.Backspace])
							{
								if (system.Selective.Visible)
									return;
								else if (!Keyboard.Pressed[(int)Key.UpArrow])
									return;
							}
						}
					}
				}
				CalteviaTrace.Info("History!");
				system.HistoryFrame.EnterMode();
			}
		}

		#endregion
		
		#region Override Frame
		
		public override void draw()
		{
			lock (system.DrawSync)
			{
				base.draw();
				foreach (ButtonFrame button in buttons)
					button.draw();
			}
		}

		#endregion
		
		public void EnterMode()
		{
			this.Visible = true;
			system.SuspendSkipping();
			lock (system.PresentSync)
			{
				system.PushFrame(this);
				this.buttons = new List<ButtonFrame>();
			}
			
			// Locations are indexed by item position, so the location list needs at least as many
			// entries as there are items.
			List items = this.GetCurrentItems();
			List locations = this.GetLocations();
			
			lock (system.PresentSync)
			{
				foreach (object[] pair in Builtins.enumerate(items))
				{
					int i = RuntimeServices.UnboxInt32(pair[0]);
					string item = (string)pair[1];
					ItemInfo item_info = this.GetItemInfo(item);
					ButtonFrame button = new ButtonFrame(system);
					button.SetFrameTexturePath(system.baggage.GetPathFromStorage(item_info.Chip, "sys_item"));
					button.RenderSet.Location = MathModule.single2Vector2(locations[i] as int[]);
					// Because i is declared inside the loop, each lambda captures its own index,
					// so the third button calls OnItemButton(2).
					button.Clicked = new ClickedCallable(() => this.OnItemButton(i));
					buttons.Add(button);
					button.ResetTexture();
				}
			}
		}
		
		public void ExitMode()
		{
			this.Visible = false;
			lock (system.PresentSync)
			{
				system.PopFrame();
				ClickableSheet.MouseClicked.LButton = true;
				foreach (ButtonFrame button in buttons)
					button.ClearTexture();
				this.buttons = new List<ButtonFrame>();
			}
		}
		
		public List GetCurrentItems()
		{
			return system.ScenarioManager.Local.variables["Items"] as List;
		}
		
		public void OnItemButton(int idx)
		{
			// Leaving first pops the frame and drops the buttons before the item list they were
			// built from is changed.
			this.ExitMode();
			
			ClickableSheet.MouseClicked.LButton = true;
			system.ScenarioManager.SetState("scenario");
			
			List items = this.GetCurrentItems();
			
			string item = items[idx] as string;
			ItemInfo item_info = this.GetItemInfo(item);
			
			// With items ["a", "b"], clicking index 0 where a's NextItem is "c" leaves ["b", "c"],
			// since Push appends.
			items.RemoveAt(idx);
			if (!string.IsNullOrEmpty(item_info.NextItem))
				items.Push(item_info.NextItem);
			
			system.ResumeSkipping();
			
			string scene_name = item_info.Scene;
			system.ScenarioManager.Local.next_scene = item_info.NextScene;
			system.ScenarioManager.SetScenario(scene_name, true);
		}
		
		public List GetLocations()
		{
			// Only a Chapter of 2 picks LocationsV2, and every other value, 1 and 3 included,
			// falls back to LocationsV1.
			if (RuntimeServices.EqualityOperator(system.ScenarioManager.Local.variables["Chapter"], 2))
				return app.config.ItemFrame["LocationsV2"] as List;
			else
				return app.config.ItemFrame["LocationsV1"] as List;
		}
		
		public ItemInfo GetItemInfo(string item)
		{
			int chapter = RuntimeServices.UnboxInt32(system.ScenarioManager.Local.variables["Chapter"]);
			// The chapter selects the item table, and any value outside 1 to 3 throws MatchError.
			switch (chapter)
			{
				case 1: return app.config.ItemTableV1[item] as ItemInfo;
				case 2: return app.config.ItemTableV2[item] as ItemInfo;
				case 3: return app.config.ItemTableV3[item] as ItemInfo;
				default:
					throw new MatchError(string.Format("`cast(int, system.ScenarioManager.Local.variables['Chapter'])` failed to match `{0}`", chapter));
			}
		}
		
		public override DrawableState State
		{
			get
			{
				return drawableState;
			}
			set
			{
				drawableState = value;
			}
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		/// <summary>
		/// Hands a handler to ButtonFrame.Clicked, which takes a Boo callable.
		/// </summary>
		class ClickedCallable : ICallable
		{
			System.Action action;

			public ClickedCallable(System.Action action)
			{
				this.action = action;
			}

			/// <summary>
			/// Any arguments are ignored and null is always returned.
			/// </summary>
			public object Call(object[] args)
			{
				action();
				return null;
			}
		}
		
	}
}
