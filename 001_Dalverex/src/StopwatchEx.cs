/*
 * Stopwatch that appends Elapsed to a list on every Stop and prints that list, one labeled line
 * per entry.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Dalverex
{
	public class StopwatchEx : Stopwatch
	{
		string label;
		List<TimeSpan> spans = new List<TimeSpan>();

		public StopwatchEx() : base()
		{
		}

		public StopwatchEx(string _label)
			: this()
		{
			this.label = _label;
		}

		public void Tick()
		{				
			// Elapsed is not reset, so entries are cumulative: laps of 10 ms and then 15 ms record
			// 10 and 25 ms.
			this.Stop();
			this.Start();
		}

		/// <summary>
		/// This hides the base Stop, so a call through a Stopwatch reference records nothing.
		/// </summary>
		public new void Stop()
		{
			base.Stop();
			spans.Add(this.Elapsed);
		}

		public override string ToString()
		{
			var sb = new System.Text.StringBuilder();

			foreach (var t in spans)
			{
				sb.AppendFormat("{0}: {1}\n", this.label, t.ToString());
			}
			
			return sb.ToString();
		}
	}
}
