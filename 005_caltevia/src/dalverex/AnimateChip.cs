/*
 * A clickable chip with a small set of visual states: inactive 0, disabled 1 and active 2. Each
 * state is mapped to a primitive added in order through Add. ResetState either forces the active
 * or inactive state from an explicit flag or derives it from a hit test against the chip's
 * rectangle. Whenever the chip becomes active, it reports its name to the parent sheet as
 * hover_button. GetPrimitive then returns the entry for the current state.
 */
namespace dalverex
{
    using System;
    using System.Drawing;
    using Boo.Lang;
    using Boo.Lang.Runtime;
    using Dalverex.Graphics;
    using Dalverex.Input;

    [Serializable]
    public class AnimateChip : Button
    {
        public AnimateChip(object parent, object location, object size) : this(parent, location, size, 3, 0) { }

        /// <summary>
        /// Re-assigns the fields the Button constructor received and resets StatePrimitives to an
        /// empty list, so entries come only from later Add calls.
        /// </summary>
        public AnimateChip(object parent, object location, object size, object state_count, object state) : base((ClickableSheet) parent, (double[]) location, (double[]) size, state_count, state)
        {
            this.parent = (ClickableSheet) parent;
            this.Location = (double[]) location;
            this.Size = (double[]) size;
            this.StateCount = RuntimeServices.UnboxInt32(state_count);
            this.State = RuntimeServices.UnboxInt32(state);
            this.InactiveState = 0;
            this.DisableState = 1;
            this.ActiveState = 2;
            this.StatePrimitives = new List();
            this.name = "[anonymous]";
            this.Visible = true;
        }

        public override void Add(object primitiveCount)
        {
            this.StatePrimitives.Add(primitiveCount);
        }

        public override object GetPrimitive()
        {
            // Returns -1 when nothing has been added. Otherwise State indexes the list, so three
            // entries are needed before State can reach 2.
            if (this.StatePrimitives.Count == 0)
            {
                return (object)-1;
            }
            return this.StatePrimitives[(int)this.State];
        }

        public override bool ResetState(double[] point)
        {
            return this.ResetState(point, null);
        }

        public override bool ResetState(double[] point, object state)
        {
            bool result;
            // An explicit state overrides both the cursor and the disabled state. Only when state
            // is null does a disabled chip stay disabled.
            if (state != null)
            {
                if (RuntimeServices.ToBool(state))
                {
                    this.State = this.ActiveState;
                    this.parent.hover_button = this.name;
                    result = true;
                }
                else
                {
                    this.State = this.InactiveState;
                    result = false;
                }
            }
            else
            {
                if (this.State == this.DisableState)
                {
                    result = false;
                }
                else if (IsHoverCursor(point))
                {
                    this.State = this.ActiveState;
                    this.parent.hover_button = this.name;
                    result = true;
                }
                else
                {
                    this.State = this.InactiveState;
                    result = false;
                }
            }
            return result;
        }

        public override bool IsHoverCursor(double[] point)
        {
            double[] location = this.Location;
            double[] right = new double[2];
            right[0] = this.Location[0] + this.Size[0];
            double[] bottom = new double[2];
            bottom[1] = this.Location[1] + this.Size[1];
            // Half-open bounds: with Location {10,20} and Size {30,5}, point {39,24} hits, but
            // {40,24} and {39,25} miss.
            if (((((location[0] <= point[0]) && (point[0] < right[0])) && (location[1] <= point[1])) && (point[1] < bottom[1])))
                return true; 
            else
                return false;
        }

    }
}
