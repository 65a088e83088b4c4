/*
 * Two serializable parameter holders with defaults and plain get/set properties and no other
 * logic: SheetParams for a whole sheet and ControlParams for one control. Array fields hold two
 * ints each.
 */
using System;
using System.Collections.Generic;
using SlimORM;
using Boo.Lang;

namespace dalverex
{
	[Serializable]
	public class SheetParams
	{
		/// <summary>
		/// Each instance gets its own arrays, but the properties hand out the stored array itself,
		/// so writing an element through Size changes this instance.
		/// </summary>
		protected int[] size = { 1024, 1024 };
		protected int[] sizeimage = { 800, 600 };
		protected List layout = new List ();
		protected Hash hover_buttons = new Hash ();
		protected double opacity = 1.0;
		protected int technique;
		/// <summary>
		/// The default 400, 300 is half of the sizeimage default of 800, 600.
		/// </summary>
		protected int[] center = { 400, 300 };
		protected int[] location = { 0, 0 };
		protected double scaling = 1.0;
		protected DrawableState drawableState = DrawableState.Editable;
		/// <summary>
		/// The three state codes default to 1, 2 and 0 (inactiveState takes the int default), so
		/// all three start distinct.
		/// </summary>
		protected int activeState = 1;
		protected int disableState = 2;
		protected int inactiveState;
		protected double sourceScaling = 1.0;
		protected Hash others = new Hash (); //other parameters
		
		public int[] Size { get { return this.size; } set { this.size = value; } }
		public int[] SizeImage { get { return this.sizeimage; } set { this.sizeimage = value; } }
		public List Layout { get { return this.layout; } set { this.layout = value; } }
		/// <summary>
		/// Exposes the hover_buttons field under a different name, so searches need to cover both.
		/// </summary>
		public Hash ButtonGroups { get { return this.hover_buttons; } set { this.hover_buttons = value; } }
		public double Opacity { get { return this.opacity; } set { this.opacity = value; } }
		public int Technique { get { return this.technique; } set { this.technique = value; } }
		public int[] Center { get { return this.center; } set { this.center = value; } }
		public int[] Location { get { return this.location; } set { this.location = value; } }
		public double Scaling { get { return this.scaling; } set { this.scaling = value; } }
		public DrawableState State { get { return this.drawableState; } set { this.drawableState = value; } }
		public int ActiveState { set { this.activeState = value; } get { return this.activeState; } }
		public int DisableState { set { this.disableState = value; } get { return this.disableState; } }
		public int InactiveState { set { this.inactiveState = value; } get { return this.inactiveState; } }
		public double SourceScaling { get { return this.sourceScaling; } set { this.sourceScaling = value; } }
		public Hash Others { get { return this.others; } set { this.others = value; } }
	}

	/// <summary>
	/// Holds one control's settings; string fields name and type start null.
	/// </summary>
	[Serializable]
	public class ControlParams
	{
		protected string name;
		protected string type;
		protected int[] location = { 0, 0 };
		protected int[] uv = { 0, 0 };
		protected int[] uvsize = { 0, 0 };
		protected int[] _matrix = { 0, 0 };
		protected int[] clip = { 0, 0 };
		protected int[] size = { 0, 0 };
		/// <summary>
		/// Null until set, unlike SheetParams.layout, which starts as an empty List, so callers
		/// need to check it before use.
		/// </summary>
		protected List chips;
		protected bool keybutton = false;
		/// <summary>
		/// Defaults to 1, 0.
		/// </summary>
		protected int[] axis = { 1, 0 };
		protected int step = 1;
		/// <summary>
		/// Min and Max both default to 1, as do step and stepbyarea.
		/// </summary>
		protected int min = 1;
		protected int max = 1;
		protected int stepbyarea = 1;
		/// <summary>
		/// Defaults to 100, 100, while location defaults to 0, 0.
		/// </summary>
		protected int[] locationEnd = { 100, 100 };
		protected string upAreaName = "uparea";
		protected string downAreaName = "downarea";
		
		public string Name { get { return this.name; } set { this.name = value; } }
		public string Type { get { return this.type; } set { this.type = value; } }
		public int[] Location { get { return this.location; } set { this.location = value; } }
		public int[] UV { get { return this.uv; } set { this.uv = value; } }
		public int[] UVSize { get { return this.uvsize; } set { this.uvsize = value; } }
		public int[] Matrix { get { return this._matrix; } set { this._matrix = value; } }
		public int[] Clip { get { return this.clip; } set { this.clip = value; } }
		public int[] Size { get { return this.size; } set { this.size = value; } }
		public List Chips { get { return this.chips; } set { this.chips = value; } }
		public bool KeyButton { get { return this.keybutton; } set { this.keybutton = value; } }
		public int[] Axis { get { return this.axis; } set { this.axis = value; } }
		public int Step { get { return this.step; } set { this.step = value; } }
		public int Min { get { return this.min; } set { this.min = value; } }
		public int Max { get { return this.max; } set { this.max = value; } }
		public int StepByArea { get { return this.stepbyarea; } set { this.stepbyarea = value; } }
		public int[] LocationEnd { get { return this.locationEnd; } set { this.locationEnd = value; } }
		public string UpAreaName { get { return this.upAreaName; } set { this.upAreaName = value; } }
		public string DownAreaName { get { return this.downAreaName; } set { this.downAreaName = value; } }
	}
}
