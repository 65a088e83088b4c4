/*
 * Builds a clickable 2D sheet from a list of layout records and updates it each frame from mouse
 * and keyboard input. ClickableSheet.Init hands the layout to a ControlBuilder, which looks up
 * each record's Type and appends textured rectangle chips to one shared primitive list. As it
 * goes, the builder records each chip's index in that list inside the Button, Static or
 * OpacityStatic that owns it. The sheet then turns all the chips into a vertex buffer. On every
 * reset_button call, it collects the chip index for each visible control's current State and
 * passes those indices to VertexBufferEx.Reset. update runs hit tests and click handlers, and it
 * can also move the selection by key.
 */
using System;
namespace dalverex
{
	[global::System.Serializable]
	public class ControlBuilder : object
	{
		/// <summary>
		/// Every appended chip goes here in order, so a chip's position in this list is the index
		/// that controls store and that reset_button later hands to the vertex buffer.
		/// </summary>
		public global::Boo.Lang.List<global::Dalverex.Drawing.RectanglePrimitive> frame_primitives = new global::Boo.Lang.List<global::Dalverex.Drawing.RectanglePrimitive>();

		public global::Boo.Lang.List<global::dalverex.Button> Buttons = new global::Boo.Lang.List<global::dalverex.Button>();

		public global::Boo.Lang.List<global::dalverex.Static> Statics = new global::Boo.Lang.List<global::dalverex.Static>();

		public global::Boo.Lang.List<global::dalverex.OpacityStatic> OpacityStatics = new global::Boo.Lang.List<global::dalverex.OpacityStatic>();

		/// <summary>
		/// Maps each layout Name to its Static or OpacityStatic. A later record with the same name
		/// replaces the entry here, but both stay in Statics.
		/// </summary>
		public global::Boo.Lang.Hash StaticMap = new global::Boo.Lang.Hash();

		/// <summary>
		/// Holds the grip from the most recent ScrollBarGrip record, or null if the layout has
		/// none.
		/// </summary>
		public global::dalverex.ScrollBarBase ScrollBar = null;

		/// <summary>
		/// Every chip cleared this and key buttons set it again, so it ends true only when a key
		/// button is the last control to append chips.
		/// </summary>
		public bool key_selective = true;

		/// <summary>
		/// The index the next chip will get, which always equals frame_primitives.Count. Controls
		/// store it just before the call to AppendChip.
		/// </summary>
		protected int PrimitiveCount = 0;

		/// <summary>
		/// Holds the reciprocal of the texture's pixel size. Multiplying by it turns pixel UV
		/// values into the 0..1 texture range.
		/// </summary>
		protected double[] chipUV = new double[2];

		protected global::Boo.Lang.List AnimateChips = new global::Boo.Lang.List();

		/// <summary>
		/// Maps each layout Type string to its Append method. The "__other__" entry catches every
		/// type that is not listed.
		/// </summary>
		protected global::Boo.Lang.Hash typemap;

		protected global::dalverex.SheetParams config;

		protected global::Boo.Lang.Hash EventHandlers = new global::Boo.Lang.Hash();

		protected global::dalverex.ClickableSheet sheet;

		protected double SourceScaling = 1;

		/// <summary>
		/// The sheet's config must already be set, because the chipUV values and every location
		/// offset are read from it right here.
		/// </summary>
		public ControlBuilder(global::dalverex.ClickableSheet sheet, object eventhandlers, global::dalverex.SheetParams myconfig) : base()
		{
			typemap = new global::Boo.Lang.Hash
			{
				{
					"Button",
					new global::System.Func<global::dalverex.ControlParams, global::dalverex.Button>(AppendButton)
				},
				{
					"CustomButton",
					new global::System.Func<global::dalverex.ControlParams, global::dalverex.Button>(AppendCustomButton)
				},
				{
					"KeyButton",
					new global::System.Func<global::dalverex.ControlParams, global::dalverex.Button>(AppendKeyButton)
				},
				{
					"ScrollBarGrip",
					new global::System.Func<global::dalverex.ControlParams, global::dalverex.Button>(AppendScrollBarGrip)
				},
				{
					"AnimateChip",
					new global::System.Func<global::dalverex.ControlParams, global::dalverex.Button>(AppendAnimateChip)
				},
				{
					"Static",
					new global::System.Func<global::dalverex.ControlParams, global::dalverex.Button>(AppendStatic)
				},
				{
					"OpacityStatic",
					new global::System.Func<global::dalverex.ControlParams, global::dalverex.Button>(AppendOpacityStatic)
				},
				{
					"__other__",
					new global::System.Func<global::dalverex.ControlParams, global::dalverex.Button>(AppendOther)
				}
			};
			config = myconfig;
			PrimitiveCount = ((int)(0));
			// With config.Size of 512 by 256, chipUV is (1/512, 1/256), so a pixel UV of (64, 64)
			// becomes (0.125, 0.25).
			chipUV = ((double[])(new double[]
			{
				1d / config.Size[0],
				1d / config.Size[1]
			}));
			// The cast requires a Boo Hash. Keys are control names and values are click handlers,
			// which are read when the controls are built.
			EventHandlers = ((global::Boo.Lang.Hash)(eventhandlers));
			this.sheet = sheet;
			SourceScaling = sheet.SourceScaling;
		}

		/// <summary>
		/// Uses the UV size as the drawn size and config.Opacity as the opacity.
		/// </summary>
		public void AppendChip(double[] location, double[] UV, double[] UVSize)
		{
			AppendChip(location, UV, UVSize, null);
		}

		/// <summary>
		/// An opacity of -1 tells the full overload to use config.Opacity.
		/// </summary>
		public void AppendChip(double[] location, double[] UV, double[] UVSize, double[] size)
		{
			AppendChip(location, UV, UVSize, size, -1);
		}

		/// <summary>
		/// Turns one texture region into a RectanglePrimitive and appends it at index
		/// PrimitiveCount. All values are in pixels, and UV values are normalised through chipUV.
		/// </summary>
		public void AppendChip(double[] location, double[] UV, double[] UVSize, double[] size, double opacity)
		{
			global::Dalverex.Drawing.TexturePart texture = new global::Dalverex.Drawing.TexturePart();
			texture.UV = new global::SlimDX.Vector2((float)(UV[0] * chipUV[0]), (float)(UV[1] * chipUV[1]));
			texture.UVSize = new global::SlimDX.Vector2((float)(UVSize[0] * chipUV[0]), (float)(UVSize[1] * chipUV[1]));
			texture.Size = new global::System.Drawing.Size(config.Size[0], config.Size[1]);
			texture.SizeImage = new global::System.Drawing.Size(config.SizeImage[0], config.SizeImage[1]);
			// A null size or a zero width means the chip is drawn at the pixel size of its texture
			// region.
			if (null == size || size[0] == 0)
			{
				size = UVSize;
			}
			// A negative opacity selects config.Opacity. The value must stay within 0..1, because
			// 255 * opacity becomes the alpha passed to Color.FromArgb. For example, 0.5 gives an
			// alpha of 127.
			if (!(opacity >= 0))
			{
				opacity = config.Opacity;
			}
			// Fractional pixel sizes and locations are cut down to whole numbers, so 27.9 becomes
			// 27.
			global::System.Drawing.Size prim_size = new global::System.Drawing.Size(checked((int)(size[0])), checked((int)(size[1])));
			global::Dalverex.Drawing.RectanglePrimitive prim = new global::Dalverex.Drawing.RectanglePrimitive(texture, new global::System.Drawing.Point(checked((int)(location[0])), checked((int)(location[1]))), prim_size, global::System.Drawing.Color.FromArgb(checked((int)(255 * opacity)), 255, 255, 255));
			prim.Scaling = ((double)(config.Scaling));
			frame_primitives.Add(prim);
			PrimitiveCount = ((int)(PrimitiveCount + 1));
			// Any chip, including the chips of key buttons, clears key selection. AppendKeyButton
			// and key CustomButtons set it again afterwards.
			key_selective = ((bool)(false));
		}

		/// <summary>
		/// Sends a layout record to its builder method. The built control is kept only in the
		/// builder's lists, so this method returns null.
		/// </summary>
		public global::dalverex.Button AppendControl(global::dalverex.ControlParams layout)
		{
			string button_type = ((string)(layout.Type));
			global::System.Func<global::dalverex.ControlParams, global::dalverex.Button> append_method = null;
			// The match is an exact, case-sensitive string test against the typemap keys. Any
			// unknown or null Type goes to AppendOther.
			if (global::Boo.Lang.Runtime.RuntimeServices.op_Member(button_type, ((global::System.Collections.IEnumerable)(typemap.Keys))))
			{
				append_method = ((global::System.Func<global::dalverex.ControlParams, global::dalverex.Button>)(typemap[button_type]));
			}
			else
			{
				append_method = ((global::System.Func<global::dalverex.ControlParams, global::dalverex.Button>)(typemap["__other__"]));
			}
			append_method(layout);
			return null;
		}

		/// <summary>
		/// Builds a button from a Matrix of equal cells cut from one texture strip. Each cell
		/// becomes a chip that holds one state.
		/// </summary>
		public global::dalverex.Button AppendButton(global::dalverex.ControlParams layout)
		{
			double[] clip = new double[]
			{
				layout.Clip[0],
				layout.Clip[1]
			};
			// Each cell's inner size is its share of UVSize minus a clip band on each side. For
			// example, a UVSize of 90 with a Matrix of 3 and a Clip of 1 gives 90/3 - 2*1 = 28.
			double[] size = new double[]
			{
				layout.UVSize[0] / layout.Matrix[0] - 2 * clip[0],
				layout.UVSize[1] / layout.Matrix[1] - 2 * clip[1]
			};
			// The button is placed at the sheet origin plus its layout offset plus the clip, so
			// the hit area lines up with the clipped chip.
			double[] location = checked(new double[]
			{
				config.Location[0] + layout.Location[0] + clip[0],
				config.Location[1] + layout.Location[1] + clip[1]
			});
			double[] size_ = size;
			// A positive layout.Size changes only the drawn and hit size. The UV step between
			// cells still uses the clipped cell size.
			if (layout.Size[0] > 0)
			{
				size_ = int2single(layout.Size);
			}
			global::dalverex.Button button = new global::dalverex.Button(sheet, location, size_);
			// A 3-cell strip uses the state order from config. Any other layout uses Inactive=0
			// and Active=1, and its Disable value of -1 matches no chip index.
			if (global::System.Math.Max(layout.Matrix[0], layout.Matrix[1]) == 3)
			{
				button.ActiveState = ((int)(config.ActiveState));
				button.DisableState = ((int)(config.DisableState));
				button.InactiveState = ((int)(config.InactiveState));
			}
			else
			{
				button.ActiveState = ((int)(1));
				button.InactiveState = ((int)(0));
				button.DisableState = ((int)(-1));
			}
			button.name = ((string)(layout.Name));
			// A name that is missing from EventHandlers gets a handler that only writes the button
			// name to the console, so clicking it still counts as handled.
			if (global::Boo.Lang.Runtime.RuntimeServices.op_Member(layout.Name, ((global::System.Collections.Hashtable)(((global::System.Collections.Hashtable)(EventHandlers)))).Keys))
			{
				button.ClickProc = EventHandlers[layout.Name];
			}
			else
			{
				button.ClickProc = new global::System.Action(() => global::System.Console.WriteLine("button: " + layout.Name + "!"));
			}
			// The cells go row by row, so state index = py * Matrix[0] + px. A negative Matrix
			// value throws ArgumentOutOfRangeException.
			int iy = ((int)(0));
			int iy_max = layout.Matrix[1];
			if (iy_max < 0)
			{
				throw new global::System.ArgumentOutOfRangeException("max");
			}
			while (iy < iy_max)
			{
				int py = iy;
				iy = ((int)(iy + 1));
				int ix = ((int)(0));
				int ix_max = layout.Matrix[0];
				if (ix_max < 0)
				{
					throw new global::System.ArgumentOutOfRangeException("max");
				}
				while (ix < ix_max)
				{
					int px = ix;
					ix = ((int)(ix + 1));
					// Cell (px, py) starts after px whole cells, each with a clip band on both
					// sides, plus its own first band. Continuing the example, cell 2 has
					// u = UV + 2*28 + 5*1.
					double[] uv = checked(new double[]
					{
						layout.UV[0] + px * size[0] + (2 * px + 1) * layout.Clip[0],
						layout.UV[1] + py * size[1] + (2 * py + 1) * layout.Clip[1]
					});
					// The index is stored before the chip is appended, so StatePrimitives[state]
					// points at that state's chip.
					button.Add(PrimitiveCount);
					AppendChip(location, uv, size, size_);
				}
			}
			Buttons.Add(button);
			return button;
		}

		/// <summary>
		/// Builds a button whose Chips list holds one entry per state. Each entry is a list of
		/// chips, and all of those chips are shown together for that state.
		/// </summary>
		public global::dalverex.Button AppendCustomButton(global::dalverex.ControlParams layout)
		{
			int[] location = checked(new int[]
			{
				config.Location[0] + layout.Location[0],
				config.Location[1] + layout.Location[1]
			});
			global::dalverex.Button button = new global::dalverex.Button(sheet, int2single(location), int2single(layout.Size));
			if (global::System.Math.Max(layout.Matrix[0], layout.Matrix[1]) == 3)
			{
				button.ActiveState = ((int)(config.ActiveState));
				button.DisableState = ((int)(config.DisableState));
				button.InactiveState = ((int)(config.InactiveState));
			}
			else
			{
				button.ActiveState = ((int)(1));
				button.InactiveState = ((int)(0));
				button.DisableState = ((int)(-1));
			}
			button.name = ((string)(layout.Name));
			global::Boo.Lang.List state_primitives = new global::Boo.Lang.List();
			// A name that is missing from EventHandlers gives a null ClickProc, and OnClicked
			// treats that as a handled click.
			button.ClickProc = EventHandlers[layout.Name];
			global::System.Collections.Generic.IEnumerator<object> enumerator1 = ((global::Boo.Lang.List<object>)(layout.Chips)).GetEnumerator();
			try
			{
				while (enumerator1.MoveNext())
				{
					global::Boo.Lang.List state_layout = ((global::Boo.Lang.List)(enumerator1.Current));
					global::Boo.Lang.List prim = new global::Boo.Lang.List();
					global::System.Collections.Generic.IEnumerator<object> enumerator2 = ((global::Boo.Lang.List<object>)(state_layout)).GetEnumerator();
					try
					{
						while (enumerator2.MoveNext())
						{
							global::dalverex.ControlParams chip_layout = ((global::dalverex.ControlParams)(enumerator2.Current));
							// The drawn size is the chip's UVSize unless its own Size width is
							// positive. Chip locations are offsets from the button's location.
							double[] size = ((double[])(int2single(chip_layout.UVSize)));
							if (chip_layout.Size[0] > 0)
							{
								size = ((double[])(int2single(chip_layout.Size)));
							}
							((global::Boo.Lang.List<object>)(prim)).Add(PrimitiveCount);
							AppendChip(int2single(checked(new int[]
							{
								location[0] + chip_layout.Location[0],
								location[1] + chip_layout.Location[1]
							})), int2single(chip_layout.UV), int2single(chip_layout.UVSize), size);
						}
					}
					finally
					{
						enumerator2.Dispose();
					}
					((global::Boo.Lang.List<object>)(state_primitives)).Add(prim);
				}
			}
			finally
			{
				enumerator1.Dispose();
			}
			// Each state entry is a list of indices. addButtonChipIndex flattens it, so all chips
			// of the current state are drawn.
			button.StatePrimitives = ((global::Boo.Lang.List)(state_primitives));
			Buttons.Add(button);
			// When the record is flagged KeyButton, key selection is switched back on after this
			// button's own chips had cleared it.
			if (layout.KeyButton)
			{
				key_selective = ((bool)(true));
			}
			return button;
		}

		/// <summary>
		/// Builds a normal button, then turns key selection back on. Any chips appended after this
		/// will clear it again.
		/// </summary>
		public global::dalverex.Button AppendKeyButton(global::dalverex.ControlParams layout)
		{
			global::dalverex.Button button = AppendButton(layout);
			key_selective = ((bool)(true));
			return ((global::dalverex.Button)(button));
		}

		/// <summary>
		/// Reads only the first two elements, and throws if the array has fewer.
		/// </summary>
		public double[] int2single(int[] arr)
		{
			return ((double[])(new double[]
			{
				arr[0],
				arr[1]
			}));
		}

		/// <summary>
		/// Builds a scroll bar grip with one chip for each position from Location to LocationEnd,
		/// stepping Step along Axis. The grip's State then selects the chip at the current
		/// position.
		/// </summary>
		public global::dalverex.Button AppendScrollBarGrip(global::dalverex.ControlParams layout)
		{
			int[] size = layout.UVSize;
			int[] location = checked(new int[]
			{
				config.Location[0] + layout.Location[0],
				config.Location[1] + layout.Location[1]
			});
			// The State starts at 0, so the grip begins at the first chip position.
			global::dalverex.ScrollBarBase button = new global::dalverex.ScrollBarBase(sheet, int2single(location), int2single(size), ((int)(0)), new int[]
			{
				layout.Min,
				layout.Max
			}, layout.Axis, layout.Step, layout.StepByArea);
			button.ActiveState = ((int)(config.ActiveState));
			button.DisableState = ((int)(config.DisableState));
			button.InactiveState = ((int)(config.InactiveState));
			button.name = ((string)(layout.Name));
			button.ClickProc = EventHandlers[layout.Name];
			// Stores the total cell count of the Matrix as a single number, so a 1 by 3 matrix
			// gives 3.
			button.Matrix = ((int)(checked(layout.Matrix[0] * layout.Matrix[1])));
			// An axis component of 0 gives a step of 1 on that axis, so a fixed coordinate still
			// produces exactly one column or row.
			int dx = checked(layout.Step * layout.Axis[0]);
			int dy = checked(layout.Step * layout.Axis[1]);
			if (0 == dx)
			{
				dx = ((int)(dx + 1));
			}
			if (0 == dy)
			{
				dy = ((int)(dy + 1));
			}
			int yy = ((int)(layout.Location[1]));
			// The end gets one extra step so that LocationEnd is included.
			int y_max = checked(layout.LocationEnd[1] + dy);
			int y_step = dy;
			// A step that points away from the end would never reach it, so it throws.
			if ((y_step < 0 && y_max > yy) || (y_step > 0 && y_max < yy))
			{
				throw new global::System.ArgumentOutOfRangeException("step");
			}
			// Rounds the end to a whole number of steps, so the != loop test is met exactly. With
			// Location y 10, LocationEnd y 40 and Step 10, y_max is 10 + 10*ceil(40/10) = 50,
			// giving chips at 10, 20, 30 and 40.
			y_max = checked(yy + y_step * (int)(global::System.Math.Ceiling((double)(y_max - yy) / (double)(y_step))));
			while (yy != y_max)
			{
				int yy_sep = yy;
				yy = ((int)(yy + y_step));
				int xx = ((int)(layout.Location[0]));
				int x_max = checked(layout.LocationEnd[0] + dx);
				int x_step = dx;
				if ((x_step < 0 && x_max > xx) || (x_step > 0 && x_max < xx))
				{
					throw new global::System.ArgumentOutOfRangeException("step");
				}
				x_max = checked(xx + x_step * (int)(global::System.Math.Ceiling((double)(x_max - xx) / (double)(x_step))));
				while (xx != x_max)
				{
					int xx_sep = xx;
					xx = ((int)(xx + x_step));
					location = checked(new int[]
					{
						xx_sep,
						yy_sep
					});
					button.Add(PrimitiveCount);
					// Every position reuses the same UV region and draws it at the UV size. Only
					// the location changes.
					AppendChip(int2single(location), int2single(layout.UV), int2single(size));
				}
			}
			Buttons.Add(button);
			// The grip is added first, then its up and down areas, so update hit-tests all three
			// as separate buttons.
			ScrollBar = button;
			// The handler names come from UpAreaName and DownAreaName. A missing name gives a null
			// ClickProc.
			button.UpArea.ClickProc = EventHandlers[layout.UpAreaName];
			Buttons.Add(button.UpArea);
			button.DownArea.ClickProc = EventHandlers[layout.DownAreaName];
			Buttons.Add(button.DownArea);
			return button;
		}

		/// <summary>
		/// Builds an AnimateChip, which is sized and placed like a clipped single-cell button. Its
		/// chips are recorded per state.
		/// </summary>
		public global::dalverex.Button AppendAnimateChip(global::dalverex.ControlParams layout)
		{
			global::SlimDX.Vector2 clip = new global::SlimDX.Vector2((float)(layout.Clip[0]), (float)(layout.Clip[1]));
			// Uses the same clipped cell size as AppendButton. For example, 90/3 - 2 = 28.
			double[] size = new double[]
			{
				(double)layout.UVSize[0] / (double)layout.Matrix[0] - 2 * clip.X,
				(double)layout.UVSize[1] / (double)layout.Matrix[1] - 2 * clip.Y
			};
			double[] location = checked(new double[]
			{
				config.Location[0] + layout.Location[0] + clip.X,
				config.Location[1] + layout.Location[1] + clip.Y
			});
			// Only ActiveState and DisableState come from config. InactiveState keeps the Button
			// default.
			global::dalverex.AnimateChip button = new global::dalverex.AnimateChip(sheet, location, size);
			button.ActiveState = ((int)(config.ActiveState));
			button.DisableState = ((int)(config.DisableState));
			button.name = ((string)(layout.Name));
			global::Boo.Lang.List state_primitives = new global::Boo.Lang.List();
			// The loop runs from the truncated width up to that width plus one, so it makes one
			// chip, with px equal to the width.
			int ix = checked((int)(size[0]));
			int ix_max = checked((int)(size[0] + 1));
			int ix_step = ((int)(1));
			if (ix_max < ix)
			{
				ix_step = ((int)(-1));
			}
			while (ix != ix_max)
			{
				int px = ix;
				ix = ((int)(ix + ix_step));
				// Scales the height by the same ratio as the width. For example, px 28 on a 28 by
				// 14 cell gives (28, 14).
				double[] csize = new double[]
				{
					px,
					1 * (size[1]) * px / size[0]
				};
				// Centres the chip horizontally and puts its bottom edge on the bottom of the
				// cell.
				double[] clocation = new double[]
				{
					location[0] + 0.5 * (size[0] - csize[0]),
					location[1] + (size[1] - csize[1])
				};
				((global::Boo.Lang.List<object>)(state_primitives)).Add(PrimitiveCount);
				double[] u_v = new double[]
				{
					layout.UV[0],
					layout.UV[1]
				};
				AppendChip(clocation, u_v, size);
			}
			button.StatePrimitives = ((global::Boo.Lang.List)(state_primitives));
			// The chip goes in the builder's AnimateChips and not in Buttons, so it is never in
			// the Buttons list the sheet copies.
			AnimateChips.Add(button);
			return button;
		}

		/// <summary>
		/// Adds a named, non-clickable chip. The layout Location is used as it is, with no
		/// config.Location offset.
		/// </summary>
		public global::dalverex.Button AppendStatic(global::dalverex.ControlParams layout)
		{
			global::dalverex.Static button = new global::dalverex.Static();
			global::dalverex.Static sb;
			button.parent = sheet;
			button.name = layout.Name;
			// Stores the index the chip is about to take. Static.Add is not used here.
			button.primitiveCount_ = PrimitiveCount;
			sb = button;
			Statics.Add(sb);
			StaticMap[layout.Name] = sb;
			int[] size = layout.Size;
			// The drawn size falls back to UVSize when the Size width is 0.
			AppendChip(int2single(layout.Location), int2single(layout.UV), int2single(layout.UVSize), int2single(size));
			return null;
		}

		/// <summary>
		/// Adds 21 copies of one chip, with opacities from 0 to 1 in steps of 0.05. The State field
		/// chooses which copy is drawn.
		/// </summary>
		public global::dalverex.Button AppendOpacityStatic(global::dalverex.ControlParams layout)
		{
			global::dalverex.OpacityStatic button = new global::dalverex.OpacityStatic();
			global::dalverex.OpacityStatic sb;
			button.parent = sheet;
			button.name = layout.Name;
			sb = button;
			Statics.Add(sb);
			StaticMap[layout.Name] = sb;
			// Chip ix has opacity ix/20. For example, ix 10 gives 0.5, which is alpha 127. State 0
			// is therefore fully transparent.
			for (int ix = 0; ix < 21; ix++)
			{
				sb.Add(PrimitiveCount);
				AppendChip(int2single(layout.Location), int2single(layout.UV), int2single(layout.UVSize), int2single(layout.Size), ix / 20d);
			}
			// The OpacityStatic is in both Statics and OpacityStatics. reset_button reads it
			// through Statics, and ResetOpacityStatic sets its State.
			OpacityStatics.Add(sb);
			return null;
		}

		/// <summary>
		/// Appends a chip that no control owns. Its index is stored nowhere, so reset_button never
		/// passes it to the vertex buffer.
		/// </summary>
		public global::dalverex.Button AppendOther(global::dalverex.ControlParams layout)
		{
			int[] size = layout.Size;
			AppendChip(int2single(layout.Location), int2single(layout.UV), int2single(layout.UVSize), int2single(size));
			return null;
		}
	}
	/// <summary>
	/// A drawable sheet of controls. Init builds it from SheetParams, update handles input, and
	/// draw renders the primitives whose indices reset_button last passed on.
	/// </summary>
	[global::System.Serializable]
	public class ClickableSheet : global::System.Object, global::dalverex.IDrawable
	{
		/// <summary>
		/// This field is static, so every sheet shares one click history.
		/// </summary>
		public static global::dalverex.ClickHistory MouseClicked = new global::dalverex.ClickHistory();

		protected global::dalverex.DrawableState drawableState = global::dalverex.DrawableState.Editable;

		protected global::Boo.Lang.Hash eventHandlers = new global::Boo.Lang.Hash();

		protected double sourceScaling = 1;

		public string prev_button = string.Empty;

		public string hover_button = string.Empty;

		public double Scaling = 1;

		protected global::Dalverex.Drawing.RenderSet2D renderSet_ = new global::Dalverex.Drawing.RenderSet2D();

		protected global::Boo.Lang.Hash typemap = new global::Boo.Lang.Hash();

		/// <summary>
		/// Holds the index into Buttons of the key-selected button. A value of -1 means none.
		/// </summary>
		protected int selection = -1;

		protected internal global::Boo.Lang.List<global::dalverex.Button> Buttons = new global::Boo.Lang.List<global::dalverex.Button>();

		protected global::Boo.Lang.List<global::dalverex.Static> Statics = new global::Boo.Lang.List<global::dalverex.Static>();

		protected global::Boo.Lang.List<global::dalverex.OpacityStatic> OpacityStatics = new global::Boo.Lang.List<global::dalverex.OpacityStatic>();

		protected global::Boo.Lang.Hash StaticMap = new global::Boo.Lang.Hash();

		protected global::Boo.Lang.List<global::dalverex.Button> AnimateChips = new global::Boo.Lang.List<global::dalverex.Button>();

		protected internal global::dalverex.SheetParams config;

		protected global::dalverex.ScrollBarBase ScrollBar;

		/// <summary>
		/// Copied from the builder in InitPrimitives. When true, update runs the keyboard selection
		/// path.
		/// </summary>
		protected bool key_selective = false;

		protected int technique = 0;

		/// <summary>
		/// The argument must be a SheetParams. Init then runs with no effect object.
		/// </summary>
		public void Init(object myconfig)
		{
			Init(((global::dalverex.SheetParams)(myconfig)), null);
		}

		public void Init(global::dalverex.SheetParams myconfig, object effect)
		{
			// config must be set before InitPrimitives runs, because the builder reads it.
			config = myconfig;
			sourceScaling = myconfig.Scaling;
			global::Boo.Lang.List<global::Dalverex.Drawing.RectanglePrimitive> prim = InitPrimitives();
			// The vertex buffer must exist before reset_button, which calls Reset on it.
			RenderSet.VertexBufferEx = new global::Dalverex.Drawing.VertexBufferEx(((global::Dalverex.Drawing.PrimitiveBuilder[])(prim.ToArray())));
			technique = myconfig.Technique;
			int[] center = myconfig.Center;
			int[] location = myconfig.Location;
			double scaling = myconfig.Scaling;
			global::dalverex.DrawableState state = myconfig.State;
			// Center, Location and Scaling come straight from config. Scaling is also copied to
			// the sheet, where update uses it to map the mouse.
			RenderSet.Center = new global::SlimDX.Vector2((float)(center[0]), (float)(center[1]));
			RenderSet.Location = new global::SlimDX.Vector2((float)(location[0]), (float)(location[1]));
			RenderSet.Scaling = scaling;
			Scaling = scaling;
			State = state;
			// Runs once so the first draw shows each visible control in its starting state.
			reset_button();
			typemap = new global::Boo.Lang.Hash();
		}

		/// <summary>
		/// EventHandlers must be assigned before Init, because the builder reads the handlers when
		/// it builds the controls.
		/// </summary>
		public global::Boo.Lang.List<global::Dalverex.Drawing.RectanglePrimitive> InitPrimitives()
		{
			global::dalverex.ControlBuilder builder = new global::dalverex.ControlBuilder(this, EventHandlers, config);
			object layout;
			global::System.Collections.Generic.IEnumerator<object> enumerator2 = ((global::Boo.Lang.List<object>)(config.Layout)).GetEnumerator();
			try
			{
				while (enumerator2.MoveNext())
				{
					layout = ((object)(enumerator2.Current));
					builder.AppendControl(((global::dalverex.ControlParams)(layout)));
				}
			}
			finally
			{
				enumerator2.Dispose();
			}
			// Takes over the builder's lists. The returned primitive list gives the order that all
			// the stored indices refer to.
			Buttons = ((global::Boo.Lang.List<global::dalverex.Button>)(builder.Buttons));
			key_selective = ((bool)(builder.key_selective));
			Statics = ((global::Boo.Lang.List<global::dalverex.Static>)(builder.Statics));
			StaticMap = ((global::Boo.Lang.Hash)(builder.StaticMap));
			OpacityStatics = ((global::Boo.Lang.List<global::dalverex.OpacityStatic>)(builder.OpacityStatics));
			ScrollBar = ((global::dalverex.ScrollBarBase)(builder.ScrollBar));
			return ((global::Boo.Lang.List<global::Dalverex.Drawing.RectanglePrimitive>)(builder.frame_primitives));
		}

		/// <summary>
		/// Collects the chip indices for every visible control's current state: statics first, then
		/// buttons, then AnimateChips. It hands them to VertexBufferEx.Reset.
		/// </summary>
		public void reset_button()
		{
			global::Boo.Lang.List<int> indices = new global::Boo.Lang.List<int>();
			global::System.Collections.Generic.IEnumerator<global::dalverex.Static> enumerator3 = Statics.GetEnumerator();
			try
			{
				while (enumerator3.MoveNext())
				{
					global::dalverex.Static button = ((global::dalverex.Static)(enumerator3.Current));
					// A Static gives one boxed int. An OpacityStatic gives the index of the chip
					// for its State.
					if (button.Visible)
					{
						((global::Boo.Lang.List<int>)(indices)).Add(global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(button.GetPrimitive()));
					}
				}
			}
			finally
			{
				enumerator3.Dispose();
			}
			global::System.Collections.Generic.IEnumerator<global::dalverex.Button> enumerator4 = Buttons.GetEnumerator();
			try
			{
				while (enumerator4.MoveNext())
				{
					global::dalverex.Button button = ((global::dalverex.Button)(enumerator4.Current));
					if (button.Visible)
					{
						addButtonChipIndex(indices, button);
					}
				}
			}
			finally
			{
				enumerator4.Dispose();
			}
			global::System.Collections.Generic.IEnumerator<global::dalverex.Button> enumerator5 = AnimateChips.GetEnumerator();
			try
			{
				while (enumerator5.MoveNext())
				{
					global::dalverex.Button button = ((global::dalverex.Button)(enumerator5.Current));
					if (button.Visible)
					{
						addButtonChipIndex(indices, button);
					}
				}
			}
			finally
			{
				enumerator5.Dispose();
			}
			RenderSet.VertexBufferEx.Reset(((global::Boo.Lang.List<int>)(indices)).ToArray());
		}

		/// <summary>
		/// Adds a button's current-state index to the list. A single int is added as it is, and a
		/// list of ints is added item by item.
		/// </summary>
		public void addButtonChipIndex(global::Boo.Lang.List<int> indices, global::dalverex.Button b)
		{
			object index_button = ((object)(b.GetPrimitive()));
			if (index_button is int)
			{
				((global::Boo.Lang.List<int>)(indices)).Add(global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(index_button));
			}
			// A null result, such as from a button with no chips, matches neither test and adds
			// nothing.
			if (index_button is global::Boo.Lang.List)
			{
				global::Boo.Lang.List indices_chip = ((global::Boo.Lang.List)((index_button as global::Boo.Lang.List)));
				int index;
				global::System.Collections.Generic.IEnumerator<object> enumerator6 = ((global::Boo.Lang.List<object>)(indices_chip)).GetEnumerator();
				try
				{
					while (enumerator6.MoveNext())
					{
						index = ((int)(global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator6.Current)));
						((global::Boo.Lang.List<int>)(indices)).Add(index);
					}
				}
				finally
				{
					enumerator6.Dispose();
				}
			}
		}

		/// <summary>
		/// Does nothing when State is below 3. Otherwise it maps the mouse into sheet space,
		/// hit-tests and clicks buttons, and finishes by redrawing the indices with reset_button.
		/// </summary>
		public virtual void update()
		{
			// Cleared each frame. ResetState sets it again to the name of the button that is
			// active now.
			hover_button = null;
			if ((int)(State) < 3)
			{
				return;
			}
			// Converts screen pixels into sheet coordinates. For example, a mouse at (300, 200)
			// with Scaling 2 and Location (100, 50) gives (50, 50).
			double[] hoverpoint = new double[]
			{
				global::Dalverex.Input.Mouse.Location.X / Scaling - RenderSet.Location.X,
				global::Dalverex.Input.Mouse.Location.Y / Scaling - RenderSet.Location.Y
			};
			if (key_selective)
			{
				bool selected = ((bool)(false));
				// Each of these two pairs of keys steps the selection back or forward with
				// wrap-around, skipping hidden and disabled buttons. It gives up after one round
				// when no button qualifies.
				if (global::Dalverex.Input.Keyboard.Pressed[132] || global::Dalverex.Input.Keyboard.Pressed[76])
				{
					for (int round = 0; round < Buttons.Count; round++)
					{
						selection = ((int)(checked(selection + ((global::System.Collections.ICollection)(Buttons)).Count - 1) % Buttons.Count));
						global::dalverex.Button b_ = Buttons[selection];
						if (b_.Visible && b_.State != b_.DisableState)
						{
							break;
						}
					}
				}
				if (global::Dalverex.Input.Keyboard.Pressed[50] || global::Dalverex.Input.Keyboard.Pressed[118])
				{
					for (int round = 0; round < Buttons.Count; round++)
					{
						// Starting from -1, the first forward step gives (-1 + 1) % n = 0, which
						// is the first button.
						selection = ((int)(checked(selection + 1) % Buttons.Count));
						global::dalverex.Button b_ = Buttons[selection];
						if (b_.Visible && b_.State != b_.DisableState)
						{
							break;
						}
					}
				}
				// The mouse overrides the keys. The last enabled button under the cursor becomes
				// the selection, and a mouse press clicks every enabled button it is over.
				int iy = ((int)(0));
				int iy_max = ((global::System.Collections.ICollection)(Buttons)).Count;
				if (iy_max < 0)
				{
					throw new global::System.ArgumentOutOfRangeException("max");
				}
				while (iy < iy_max)
				{
					int id = iy;
					iy = ((int)(iy + 1));
					global::dalverex.Button b_ = Buttons[id];
					if (!b_.Visible || b_.State == b_.DisableState)
					{
						continue;
					}
					if (b_.IsHoverCursor(hoverpoint))
					{
						selection = ((int)(id));
						if (global::Dalverex.Input.Mouse.Pressed[0])
						{
							// A handler that returns false ends update at once, so reset_button is
							// skipped for this frame.
							selected = ((bool)(b_.OnClicked()));
							if (!selected)
							{
								return;
							}
							MouseClicked.LButton = ((bool)(true));
						}
					}
				}
				// Forces every enabled button other than the selected one into its inactive state,
				// and the selected one into its active state.
				int jx = ((int)(0));
				int jx_max = ((global::System.Collections.ICollection)(Buttons)).Count;
				global::dalverex.Button b;
				if (jx_max < 0)
				{
					throw new global::System.ArgumentOutOfRangeException("max");
				}
				while (jx < jx_max)
				{
					int ix = jx;
					jx = ((int)(jx + 1));
					b = Buttons[ix];
					if (!b.Visible || b.State == b.DisableState)
					{
						continue;
					}
					if (ix != selection)
					{
						b.ResetState(hoverpoint, (bool)(false));
					}
					else
					{
						b.ResetState(hoverpoint, (bool)(true));
						// Only the second pair of keys clicks the selected button.
						if (!(global::Dalverex.Input.Keyboard.Pressed[117] || global::Dalverex.Input.Keyboard.Pressed[100]))
						{
							continue;
						}
						selected = ((bool)(b.OnClicked()));
						// Here a false result only stops the loop, so reset_button still runs. The
						// mouse path above returns instead.
						if (!selected)
						{
							break;
						}
					}
				}
			}
			else
			{
				// In mouse-only mode, each visible button sets its own state from the hover test,
				// and disabled buttons stay as they are.
				global::System.Collections.Generic.IEnumerator<global::dalverex.Button> enumerator7 = Buttons.GetEnumerator();
				global::dalverex.Button button;
				try
				{
					while (enumerator7.MoveNext())
					{
						button = ((global::dalverex.Button)(enumerator7.Current));
						if (!button.Visible)
						{
							continue;
						}
						// Returns true only when the button is enabled and under the cursor.
						bool cursor_on_button = button.ResetState(hoverpoint);
						if ((cursor_on_button && global::Dalverex.Input.Mouse.Pressed[0]))
						{
							bool selected = ((bool)(button.OnClicked()));
							if (!selected)
							{
								return;
							}
							MouseClicked.LButton = ((bool)(true));
						}
					}
				}
				finally
				{
					enumerator7.Dispose();
				}
			}
			reset_button();
		}

		/// <summary>
		/// Draws at any State of 1 or more, which is lower than the State of 3 that update needs
		/// before it acts.
		/// </summary>
		public virtual void draw()
		{
			if ((int)(State) >= 1)
			{
				RenderSet.Draw();
			}
		}

		/// <summary>
		/// The next five members do nothing here. They are virtual so a derived sheet can override
		/// them.
		/// </summary>
		public virtual void next_status()
		{
		}

		public virtual void updateconfig()
		{
		}

		public virtual void shutdown()
		{
		}

		public virtual bool call_updater()
		{
			return ((bool)(false));
		}

		public virtual void cancel_updater()
		{
		}

		/// <summary>
		/// Sets every OpacityStatic to the given State. The value must be from 0 to 20, and the
		/// change shows only after the next reset_button.
		/// </summary>
		public void ResetOpacityStatic(int state)
		{
			global::System.Collections.Generic.IEnumerator<global::dalverex.OpacityStatic> enumerator8 = OpacityStatics.GetEnumerator();
			global::dalverex.OpacityStatic op;
			try
			{
				while (enumerator8.MoveNext())
				{
					op = ((global::dalverex.OpacityStatic)(enumerator8.Current));
					op.State = ((int)(state));
				}
			}
			finally
			{
				enumerator8.Dispose();
			}
		}

		public virtual global::dalverex.DrawableState State
		{
			get
			{
				return ((global::dalverex.DrawableState)(drawableState));
			}
			set
			{
				drawableState = ((global::dalverex.DrawableState)(value));
			}
		}

		public global::Boo.Lang.Hash EventHandlers
		{
			get
			{
				return ((global::Boo.Lang.Hash)(eventHandlers));
			}
			set
			{
				eventHandlers = ((global::Boo.Lang.Hash)(value));
			}
		}

		public double SourceScaling
		{
			get
			{
				return ((double)(sourceScaling));
			}
			set
			{
				sourceScaling = ((double)(value));
			}
		}

		public global::Dalverex.Drawing.RenderSet2D RenderSet
		{
			get
			{
				return ((global::Dalverex.Drawing.RenderSet2D)(renderSet_));
			}
			set
			{
				renderSet_ = ((global::Dalverex.Drawing.RenderSet2D)(value));
			}
		}
	}
	/// <summary>
	/// A non-clickable control that stores the index of its chip.
	/// </summary>
	[global::System.Serializable]
	public class Static : global::System.Object
	{
		public global::dalverex.ClickableSheet parent = null;

		public string name = ((string)("[anonymous]"));

		public bool Visible = ((bool)(true));

		/// <summary>
		/// Set by the builder as a boxed int index.
		/// </summary>
		public object primitiveCount_ = null;

		public virtual void Add(object primitiveCount)
		{
			primitiveCount_ = ((object)(primitiveCount));
		}

		public virtual object GetPrimitive()
		{
			return ((object)(primitiveCount_));
		}
	}
	/// <summary>
	/// A Static with one chip for each opacity level. GetPrimitive returns the chip for the current
	/// State.
	/// </summary>
	[global::System.Serializable]
	public class OpacityStatic : global::dalverex.Static
	{
		public global::Boo.Lang.List StatePrimitives;

		/// <summary>
		/// Holds an index into StatePrimitives. The builder makes 21 entries, so the range is
		/// 0..20.
		/// </summary>
		public int State;

		public override void Add(object primitiveCount)
		{
			((global::Boo.Lang.List<object>)(StatePrimitives)).Add(primitiveCount);
		}

		public override object GetPrimitive()
		{
			if (((global::Boo.Lang.List<object>)(StatePrimitives)).Count == 0)
			{
				throw new global::System.InvalidOperationException();
			}
			return ((object)(((global::Boo.Lang.List<object>)(StatePrimitives))[State]));
		}

		public OpacityStatic() : base()
		{
			StatePrimitives = new global::Boo.Lang.List();
		}
	}
	/// <summary>
	/// A clickable rectangle with one chip index, or one list of indices, for each state. Its State
	/// value picks which one is drawn.
	/// </summary>
	[global::System.Serializable]
	public class Button : global::dalverex.Static
	{
		public double[] Location = new double[2];

		public double[] Size = new double[2];

		/// <summary>
		/// Stored from the constructor, and 3 by default.
		/// </summary>
		public int StateCount;

		public int State = 0;

		/// <summary>
		/// The defaults assume the chips are in the order inactive, disabled, active. The builder
		/// overrides these defaults.
		/// </summary>
		public int InactiveState = ((int)(0));

		public int DisableState = ((int)(1));

		public int ActiveState = ((int)(2));

		public global::Boo.Lang.List StatePrimitives = new global::Boo.Lang.List();

		/// <summary>
		/// May be null, a Func&lt;bool&gt;, an Action or an ay. OnClicked handles each of these.
		/// </summary>
		public object ClickProc = null;

		private bool initialized = false;

		/// <summary>
		/// Chains to the full constructor with 3 states and State 0. That constructor already sets
		/// initialized, so this body returns at once.
		/// </summary>
		public Button(global::dalverex.ClickableSheet parent, double[] location, double[] size) : this(parent, location, size, ((int)(3)), ((int)(0)))
		{
			if (initialized)
			{
				return;
			}
			Location = new double[2];
			Size = new double[2];
			DisableState = ((int)(1));
			ActiveState = ((int)(2));
			StatePrimitives = new global::Boo.Lang.List();
			initialized = ((bool)(true));
		}

		/// <summary>
		/// state_count and state must hold boxed ints. The location and size arrays are kept by
		/// reference, not copied.
		/// </summary>
		public Button(global::dalverex.ClickableSheet parent, double[] location, double[] size, object state_count, object state) : base()
		{
			if (!initialized)
			{
				Location = new double[2];
				Size = new double[2];
				DisableState = ((int)(1));
				ActiveState = ((int)(2));
				StatePrimitives = new global::Boo.Lang.List();
				initialized = ((bool)(true));
			}
			this.parent = parent;
			Location = ((double[])(location));
			Size = ((double[])(size));
			StateCount = ((int)(global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(state_count)));
			State = ((int)(global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(state)));
		}

		public override void Add(object primitiveCount)
		{
			((global::Boo.Lang.List<object>)(StatePrimitives)).Add(primitiveCount);
		}

		public override object GetPrimitive()
		{
			// A scroll bar's up and down areas have no chips: they take clicks and draw nothing.
			if (((global::Boo.Lang.List<object>)(StatePrimitives)).Count == 0)
			{
				return null;
			}
			return ((object)(((global::Boo.Lang.List<object>)(StatePrimitives))[State]));
		}

		public virtual bool ResetState(double[] point)
		{
			return ((bool)(ResetState(point, null)));
		}

		/// <summary>
		/// A non-null state forces the button active or inactive and skips both the hover test and
		/// the disabled check. A null state uses the hover test, unless the button is disabled. The
		/// result is true when the button ends up active.
		/// </summary>
		public virtual bool ResetState(double[] point, object state)
		{
			global::dalverex.Button button = this;
			bool selected;
			if (null != state)
			{
				if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(state))
				{
					State = ((int)(ActiveState));
					parent.hover_button = ((string)(name));
					selected = ((bool)(true));
				}
				else
				{
					State = ((int)(InactiveState));
					selected = ((bool)(false));
				}
			}
			else
			{
				if (State == DisableState)
				{
					selected = ((bool)(false));
				}
				else
				{
					if (button.IsHoverCursor(point))
					{
						State = ((int)(ActiveState));
						parent.hover_button = ((string)(name));
						selected = ((bool)(true));
					}
					else
					{
						State = ((int)(InactiveState));
						selected = ((bool)(false));
					}
				}
			}
			return ((bool)(selected));
		}

		/// <summary>
		/// Tests against the half-open rectangle from Location to Location + Size. With Location
		/// (10, 10) and Size (28, 28), x = 37.9 is inside and x = 38 is outside.
		/// </summary>
		public virtual bool IsHoverCursor(double[] point)
		{
			double[] Start = this.Location;
			double[] End = new double[]
			{
				Location[0] + Size[0],
				Location[1] + Size[1]
			};
			// The double negation reduces to a plain test: the result is true only when Start <=
			// point < End on both axes.
			return ((bool)((!(!(Start[0] > point[0]) && !(point[0] >= End[0]) && !(Start[1] > point[1]) && !(point[1] >= End[1])) ? false : true)));
		}

		/// <summary>
		/// Runs ClickProc. The result tells the caller whether to go on handling the frame.
		/// </summary>
		public bool OnClicked()
		{
			global::System.Func<bool> click_func = null;
			global::System.Action click_action = null;
			bool done;
			try
			{
				// A ClickProc that returns bool can stop the caller's loop by returning false. A
				// plain Action or ay handler, a missing one, or any other object, counts as handled
				// and returns true.
				if (ClickProc == null)
					return true;
				if (ClickProc is global::dalverex.CompilerGenerated.ay)
				{
					((global::dalverex.CompilerGenerated.ay)(ClickProc))();
					return true;
				}
				click_func = ((global::System.Func<bool>)(ClickProc));
				done = ((bool)(click_func()));
				return done;
			}
			catch (global::System.InvalidCastException)
			{
			}
			// Reached only when the cast to Func<bool> fails. An Action is then called, and any
			// other object is ignored.
			try
			{
				click_action = ((global::System.Action)(ClickProc));
				click_action();
			}
			catch (global::System.InvalidCastException)
			{
			}
			done = ((bool)(true));
			return ((bool)(done));
		}
	}

	/// <summary>
	/// Holds the handler type that some sheets register for their buttons.
	/// </summary>
	public static class CompilerGenerated
	{
		/// <summary>
		/// OnClicked calls a handler of this type directly, before it tries the Func and Action
		/// casts.
		/// </summary>
		public delegate void ay();
	}
}
