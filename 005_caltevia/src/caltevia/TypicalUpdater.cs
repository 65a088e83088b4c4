/*
 * Per-frame coroutines that drive timed presentation effects: image slides and round trips,
 * transition fade-ins, typed-out text, sound volume fades and a scrolling staff roll. Each nested
 * class extends CanceledGenerator and does its work inside GetEnumerator, yielding once per frame,
 * so the caller must step the enumerator once per rendered frame for the timings to hold.
 * Durations in seconds become frame counts by multiplying by Config.Current.BaseFPS, while the two
 * text typers measure elapsed game time from TimeManager instead. Once Canceled reads true, most
 * effects finish early by jumping to a final or initial state rather than stopping midway. Image
 * updates take system.PresentSync around each SetPosition call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using Dalverex.Drawing;
using Dalverex.Scripting;
using Dalverex.Sound;
using caltevia.Image;
using caltevia.frame;
using SlimDX;
using dalverex;
using Dalverex;

namespace caltevia
{
	[Serializable]
	public class TypicalUpdater : object
	{
		/// <summary>
		/// Yields a single value and ends, so a caller stepping it finishes after one frame.
		/// </summary>
		public static IEnumerable<int> UpdateFunc()
		{
			yield return 1;
		}

		/// <summary>
		/// Keeps yielding true once per frame until it is canceled or Config.Volatile.MoviePath
		/// becomes null or empty; it changes nothing, so its only effect is how long it runs.
		/// </summary>
		[Serializable]
		public class movie_playing : CanceledGenerator
		{
			protected CalteviaSystem system;
			
			public movie_playing(CalteviaSystem system) 
			{
				this.system = system;
			}
			
			public override IEnumerator GetEnumerator()
			{
				while (!Canceled)
				{
					if (string.IsNullOrEmpty(Config.Volatile.MoviePath))
					{
						break;
					}
					yield return (object)true;
				}
			}
		}
		
		/// <summary>
		/// Moves, scales and fades an image from its current RenderSet state to a target over
		/// timing seconds, after an optional wait in seconds. The position may be a name or
		/// coordinates, and both are resolved through CalteviaImage.GetNamedPosition.
		/// </summary>
		[Serializable]
		public class slide_image : CanceledGenerator
		{
			protected CalteviaSystem system;
			protected object position;
			protected double endsize;
			protected double timing;
			protected double wait;
			protected double endopacity;
			protected CalteviaImage image;
			
			public slide_image(CalteviaSystem system, CalteviaImage image, object position, object size, double timing, double wait, double opacity) 
			{
				// The arguments below overwrite these defaults; size arrives boxed and is unboxed
				// to a double, so it must hold a number.
				this.endsize = 1;
				this.timing = 1;
				this.endopacity = 1;
				this.system = system;
				this.image = image;
				this.position = position;
				this.timing = timing;
				this.endsize = RuntimeServices.UnboxDouble(size);
				this.wait = wait;
				this.endopacity = opacity;
			}
			
			public override IEnumerator GetEnumerator()
			{
				if (wait != 0)
				{
					Dalverex.Scripting.CalteviaTrace.Info("wait!");
					// The delay is counted in frames: wait 0.5 at BaseFPS 60 gives 30 yielded
					// frames. A cancel leaves this loop early but still falls through to the move
					// below, which then snaps to the end.
					for (int i = 0; i < checked((int)Math.Floor(wait * Config.Current.BaseFPS)); i++)
					{
						if (Canceled)
						{
							break;
						}
						yield return (object)true;
					}
				}
				if (timing == 0)
				{
					// With no duration the image goes straight to the end position, named or
					// given as coordinates.
					image.SetPosition(dalverex.MathModule.ArrayConvert<float>(CalteviaImage.GetNamedPosition(this.position)), endsize, endopacity);
					yield break;
				}
				// Start values are read when the move begins, after the wait, so any change made
				// to the image during the wait becomes the start point.
				float[] begineffect = new float[]{(float)image.RenderSet.Location.X, (float)image.RenderSet.Location.Y};
				double beginsize = image.RenderSet.Scaling;
				double beginopacity = image.RenderSet.Opacity;
				int[] endposition = CalteviaImage.GetNamedPosition(this.position);
				// timing 1.5 at BaseFPS 60 gives 90 frames; checked turns a count beyond int range
				// into an OverflowException.
				int frames = checked((int)System.Math.Floor(timing * Config.Current.BaseFPS));
				foreach (double x in dalverex.MathModule.parabola_range(frames))
				{
					if (Canceled)
					{
						break;
					}
					lock (system.PresentSync)
					{
						float[] effect = begineffect;
						double size = beginsize;
						double opacity = beginopacity;
						if (endposition[0] != begineffect[0] || endposition[1] != begineffect[1])
						{
							// Linear blend by frame index: begin 0, end 100, frames 30, x 15 gives
							// (0*15 + 15*100)/30 = 50. Each axis, size and opacity is blended only
							// when it differs from its target.
							effect = new float[]{(float)((begineffect[0] * (frames - x) + x * endposition[0]) / frames), (float)((begineffect[1] * (frames - x) + x * endposition[1]) / frames)};
						}
						if (size != endsize)
						{
							size = (beginsize * (frames - x) + x * endsize) / frames;
						}
						if (opacity != endopacity)
						{
							opacity = (beginopacity * (frames - x) + x * endopacity) / frames;
						}
						image.SetPosition(effect, size, opacity);
					}
					yield return (object)true;
				}
				// This runs after the loop whether it finished or was canceled, so the image ends
				// exactly at its target rather than on the last blended step.
				image.SetPosition(MathModule.ArrayConvert<float>(endposition), endsize, endopacity);
			}
		}
		
		/// <summary>
		/// Moves toward the target during the first half of timing and back during the second, so
		/// each leg has timing*BaseFPS/2 frames; for example, timing 1 at 60 gives 30 frames per
		/// leg.
		/// </summary>
		[Serializable]
		public class shuttle_image : slide_image
		{
			public shuttle_image(CalteviaSystem system, CalteviaImage image, object position, object size, double timing, double wait, double opacity) : base(system, image, position, size, timing, wait, opacity)
			{
			}
			
			public override IEnumerator GetEnumerator()
			{
				if (wait != 0)
				{
					Dalverex.Scripting.CalteviaTrace.Info("wait!");
					for (int i = 0; i < checked((int)Math.Floor(wait * Config.Current.BaseFPS)); i++)
					{
						if (Canceled)
						{
							// Unlike slide_image, a cancel during the wait ends the effect at once
							// with no position change.
							yield break;
						}
						yield return (object)true;
					}
				}
				if (timing == 0)
				{
					// With no duration, position is cast straight to float[] instead of being
					// resolved by name, so it must already be coordinates.
					image.SetPosition((float[])position, endsize, endopacity);
					yield break;
				}
				float[] begineffect = new float[]{(float)image.RenderSet.Location.X, (float)image.RenderSet.Location.Y};
				double beginsize = image.RenderSet.Scaling;
				double beginopacity = image.RenderSet.Opacity;
				int[] endposition = CalteviaImage.GetNamedPosition(this.position);
				int frames = checked((int)Math.Floor((double)(timing * Config.Current.BaseFPS / 2)));
				foreach (double x in dalverex.MathModule.parabola_range(frames))
				{
					if (Canceled)
					{
						break;
					}
					lock (system.PresentSync)
					{
						float[] effect = begineffect;
						double size = beginsize;
						double opacity = beginopacity;
						if (endposition[0] != begineffect[0] || endposition[1] != begineffect[1])
						{
							effect = new float[]{(float)((begineffect[0] * (frames - x) + x * endposition[0]) / frames), (float)((begineffect[1] * (frames - x) + x * endposition[1]) / frames)};
						}
						if (size != endsize)
						{
							size = (beginsize * (frames - x) + x * endsize) / frames;
						}
						if (opacity != endopacity)
						{
							opacity = (beginopacity * (frames - x) + x * endopacity) / frames;
						}
						image.SetPosition(effect, size, opacity);
					}
					yield return (object)true;
				}
				// A cancel during the outward leg puts the image back where it began and skips the
				// return leg.
				if (Canceled)
				{
					image.SetPosition(begineffect, beginsize, beginopacity);
					yield break;
				}
				foreach (double x in dalverex.MathModule.parabola_range(frames))
				{
					if (Canceled)
					{
						break;
					}
					lock (system.PresentSync)
					{
						float[] effect = begineffect;
						double size = beginsize;
						double opacity = beginopacity;
						if (endposition[0] != begineffect[0] || endposition[1] != begineffect[1])
						{
							// The weights are swapped from the first leg: at x 0 the value is the
							// target, and at x equal to frames it is the start again.
							effect = new float[]{(float)((x * begineffect[0] + (frames - x) * endposition[0]) / frames), (float)((x * begineffect[1] + (frames - x) * endposition[1]) / frames)};
						}
						if (size != endsize)
						{
							size = (x * beginsize + (frames - x) * endsize) / frames;
						}
						if (opacity != endopacity)
						{
							opacity = (x * beginopacity + (frames - x) * endopacity) / frames;
						}
						image.SetPosition(effect, size, opacity);
					}
					yield return (object)true;
				}
				// Without a cancel nothing is snapped afterwards, so the final state is whatever
				// the last value from parabola_range produced.
				if (Canceled)
				{
					image.SetPosition(begineffect, beginsize, beginopacity);
				}
			}
		}
		
		/// <summary>
		/// Fades transition.image in over timing seconds, and disposes the transition, if it
		/// implements IDisposable, when enumeration ends or the enumerator is disposed.
		/// </summary>
		[Serializable]
		public class UpdateTransition : CanceledGenerator
		{
			protected CalteviaSystem system;
			protected double timing;
			protected Transition transition;
			
			public UpdateTransition(CalteviaSystem system, double timing, Transition transition) 
			{
				this.timing = 1;
				this.system = system;
				this.timing = timing;
				this.transition = transition;
			}
			
			public override IEnumerator GetEnumerator()
			{
				using ((object)transition as IDisposable)
				{
					int time = checked((int)Math.Floor((double)(Config.Current.BaseFPS * timing)));
					foreach (int i in Boo.Lang.Builtins.range(time))
					{
						if (Canceled)
						{
							break;
						}
						// Step i sets (i+1)/time, so with time 4 the opacities are 0.25, 0.5, 0.75
						// and 1, and the first frame is already partly visible.
						transition.image.RenderSet.Opacity = (1.0 * checked(i + 1)) / time;
						yield return (object)true;
					}
					// Full opacity is forced even when the fade was canceled or time is 0 and the
					// loop never ran.
					transition.image.RenderSet.Opacity = 1;
				}
			}
		}
		
		/// <summary>
		/// Types messages, which are strings or LineFeed markers, into a new StructuredString added
		/// to the TextSheet, revealing one character per wait milliseconds of game time.
		/// </summary>
		[Serializable]
		public class create_telop2 : CanceledGenerator
		{
			protected TextSheet text;
			protected Boo.Lang.List messages;
			protected TextFormat format;
			protected int wait;
			
			public create_telop2(TextSheet _text, Boo.Lang.List _message, TextFormat _format, int _wait)
			{
				this.text = _text;
				this.messages = _message;
				this.format = _format;
				this.wait = _wait;
			}
			
			public override IEnumerator GetEnumerator()
			{
				return Helper();
			}

			private IEnumerator Helper()
			{
				double rest;
				double last;
				double seconds_per_char;
				int chars;

				rest = this.wait * 0.001;
				last = Dalverex.Game.Core.TimeManager.GameTime.TotalGameTime;

				// rest holds the typing budget in seconds and starts at one character's worth, so
				// the first step shows one character.
				rest = seconds_per_char = this.wait * 0.001;

				if (seconds_per_char > 0)
				{
					chars = checked((int)(rest / seconds_per_char));
				}
				else
				{
					// A wait of zero or less, or a cancel, sets a budget large enough to show
					// everything in one pass.
					chars = 100000;
				}

				if (Canceled)
				{
					chars = 100000;
				}

				StructuredString ss = new StructuredString();

				ss.Point = format.Location;
				ss.Color = format.TextColor;
				ss.FooterColor = format.FooterColor;
				ss.ShadowColor = format.ShadowColor;
				ss.Scaling = format.Scaling;
				ss.Speaking = format.Speaking;
				ss.LineWidth = format.LineWidth;
				ss.Continuation = format.Continuation;
				ss.Text = string.Empty;

				this.text.Add(ss);

				// chars counts how many characters may be shown from the start of the current
				// message, and j keeps its place in that message across yielded frames.
				foreach (object message in this.messages)
				{
					object current = message;
					int j = 0;
					while (RuntimeServices.ToBool(current))
					{
						// A LineFeed is appended whatever the budget and uses up one character's
						// worth of time.
						if (current is LineFeed)
						{
							Dalverex.Scripting.CalteviaTrace.Info("LineFeed!");
							ss.Text += "\n";
							chars--;
							rest -= seconds_per_char;
							current = null;
							continue;
						}
						string line = current as string;
						for (; j < chars && j < line.Length; j++)
						{
							ss.Text += line[j];
						}
						// A finished message charges its length against both budgets, so counting
						// starts from zero again for the next message.
						if (j == line.Length)
						{
							current = null;
							chars -= j;
							rest -= j * seconds_per_char;
							break;
						}
						else if (j < chars)
						{
							continue;
						}
						if (ss.Text != string.Empty)
						{
							text.ShouldBeUpdated();
						}
						// When the budget runs out mid-message, it waits one frame, adds the game
						// time that passed to rest and recomputes chars. For example, at 0.05 s
						// per character, a rest of 0.05 plus a 0.1 s frame gives 0.15, so up to 3
						// characters of this message are shown.
						yield return null;
						rest += Dalverex.Game.Core.TimeManager.GameTime.TotalGameTime - last;
						last = Dalverex.Game.Core.TimeManager.GameTime.TotalGameTime;
						if (seconds_per_char > 0)
						{
							chars = checked((int)(rest / seconds_per_char));
						}
						else
						{
							chars = 100000;
						}
						if (Canceled)
						{
							chars = 100000;
						}
					}
				}
				// A final notify makes sure characters appended since the last yield are shown.
				text.ShouldBeUpdated();
			}

		}
		
		/// <summary>
		/// Runs the same typing effect, but the TextSheet itself decides how much text to reveal
		/// from the total seconds passed.
		/// </summary>
		[Serializable]
		public class create_telop3 : CanceledGenerator
		{
			protected TextSheet text;
			protected Boo.Lang.List messages;
			protected TextFormat format;
			protected int wait;
			
			public create_telop3(TextSheet _text, Boo.Lang.List _message, TextFormat _format, int _wait) 
			{
				this.text = _text;
				this.messages = _message;
				this.format = _format;
				this.wait = _wait;
			}
			
			public override IEnumerator GetEnumerator()
			{
				double last = Dalverex.Game.Core.TimeManager.GameTime.TotalGameTime;
				double b;
				double char_latency = b = this.wait * 0.001;
				// rest starts at one character's latency and grows by the game time that passes
				// between frames.
				double rest = b;
				int chars;
				if(char_latency <= 0) chars = 100000; else chars = (int)Math.Floor(rest / char_latency);
				if (Canceled) chars = 100000;
				
				this.text.ShouldBeUpdated();
				this.text.update();

				// Without records or per-character waits there is nothing to reveal, so it ends
				// without yielding.
				if (this.text == null || this.text.records == null || this.text.records.Chars4Waits == null)
				{
					yield break;
				}

				// The sheet decides from total elapsed seconds how much text to show. It returns
				// false once everything is shown, at once when the typing is canceled.
				while(this.text.ResetTextForTotalWait(Canceled ? double.MaxValue : rest))
				{
					yield return true;
					rest += Dalverex.Game.Core.TimeManager.GameTime.TotalGameTime - last;
					last = Dalverex.Game.Core.TimeManager.GameTime.TotalGameTime;
				}
			}
		}
		
		/// <summary>
		/// Fades a sound's volume rate from beginrate to endrate over timing seconds after an
		/// optional wait. The caller sets the public fields after construction, and with no sound
		/// the effect ends at once.
		/// </summary>
		[Serializable]
		public class fade_sound : CanceledGenerator
		{
			public CalteviaSound sound;
			protected CalteviaSystem system;
			public Dalverex.Sound.Sound rawsound;
			public double beginrate;
			public double endrate;
			public double timing;
			public double wait;
			
			public fade_sound(CalteviaSystem system) 
			{
				this.timing = 1;
			}

			public override IEnumerator GetEnumerator()
			{
				if (sound == null)
				{
					yield break;
				}
				if (wait != 0)
				{
					Dalverex.Scripting.CalteviaTrace.Info("wait for fading!");
					for (int i = 0; i < checked((int)Math.Floor(wait * Config.Current.BaseFPS)); i++)
					{
						if (Canceled)
						{
							break;
						}
						yield return (object)true;
					}
				}
				if (rawsound == null)
				{
					// rawsound falls back to the CalteviaSound's own sound and is used only for
					// the stop at the end.
					rawsound = sound.sound;
				}
				int frames = checked((int)Math.Floor(timing * Config.Current.BaseFPS));
				foreach (double x in dalverex.MathModule.parabola_range(frames))
				{
					int step = checked((int)Math.Floor(x));
					if (Canceled)
					{
						break;
					}
					// The step is floored to an int: begin 1, end 0, frames 60 and step 15 give
					// (45*1 + 15*0)/60 = 0.75.
					float rate = (float)(((frames - step) * beginrate + step * endrate) / frames);
					lock (sound)
					{
						sound.SetVolumeRate(rate);
					}
					yield return (object) true;
				}
				// endrate is applied after the loop even when canceled, and a rate under 0.01
				// counts as silent, so the underlying sound is stopped.
				sound.SetVolumeRate(endrate);
				if (endrate < 0.01 && rawsound != null)
				{
					rawsound.Stop();
				}
			}
		}
		
		/// <summary>
		/// Scrolls the staff roll upward by Speed/BaseFPS each frame; for example, Speed 120 at 60
		/// FPS moves it 2 units up. It stops only when canceled.
		/// </summary>
		[Serializable]
		public class roll_staffroll : CanceledGenerator
		{
			protected CalteviaSystem system;
			protected StaffRollFrame frame;
			
			public roll_staffroll(CalteviaSystem system, StaffRollFrame frame) 
			{
				this.system = system;
				this.frame = frame;
			}
			
			public override IEnumerator GetEnumerator()
			{
				double y_per_frame = frame.Speed / Config.Current.BaseFPS;
				while (!Canceled)
				{
					SlimDX.Vector2 location;
					frame.RenderSet.Location = location = new SlimDX.Vector2(frame.RenderSet.Location.X, (float)(frame.RenderSet.Location.Y - y_per_frame));
					yield return (object)true;
				}
			}
		}
	}
}
