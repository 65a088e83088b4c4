/*
 * A scroll bar thumb whose integer Value in [Min, Max] sets its position along Axis, with Button
 * areas above and below it sized to the track. SetValue clamps the value, moves the thumb to
 * LocationBase plus Axis times Value and resizes both areas. ResetState runs on each input check:
 * it first applies any drag in progress from the vertical mouse movement, then hit tests the moved
 * thumb to start, continue or end the drag. OnClicked fires only when a drag changes Value.
 */
namespace dalverex
{
    using System;
    using Boo.Lang.Runtime;
    using Dalverex.Input;

    [Serializable]
    public class ScrollBarBase : Button
    {
        public int Min;
        public int Max = 100;
        public int Step = 1; //スクロールバー操作時の値の増減ステップ
        public int StepByArea;
        public int[] Axis = new int[] { 1, 0 }; //[x方向,y方向]。縦スクロールなら0.1,横スクロールなら1.0など
        public Button UpArea;
        public Button DownArea; //Locationとサイズは変化内容に応じて都度変更する
        public int Value; //スロット状態パラメータ
        public bool Dragging; //ドラッグしているかどうかを表現するフラグ
        public double[] LocationBase = new double[0]; //指定パラメータ保持用否サイズパラメータ保持用
        public int MouseBeginValue;
        public double[] MouseBegin = new double[0];
        public int Matrix;
        public ScrollBarBase(ClickableSheet parent, double[] location, double[] size, int state, int[] min_max, int[] axis, object step, object stepbyarea) : this(parent, location, size, state, min_max, axis, step, stepbyarea, (object) 0) { }

        public ScrollBarBase(ClickableSheet parent, double[] location, double[] size, int state, int[] min_max, int[] axis, object step, object stepbyarea, object initialvalue) : base(parent, location, size, 3, state)
        {
            // LocationBase keeps the position for Value 0, and Location is recomputed from it on
            // each SetValue. The initial Value is stored without clamping or moving the thumb.
            this.LocationBase = location;
            this.Value = RuntimeServices.UnboxInt32(initialvalue);
            this.Min = min_max[0];
            this.Max = min_max[1];
            this.Step = RuntimeServices.UnboxInt32(step);
            this.StepByArea = RuntimeServices.UnboxInt32(stepbyarea);
            this.Axis = axis;
            this.UpArea = new Button(this.parent, location, new double[] { size[0], 0.0 });
            this.DownArea = new Button(this.parent, new double[] { location[0], location[1] + size[1] }, new double[] { size[0], (double) min_max[1] });
            this.Dragging = false;
        }

        public override object GetPrimitive()
        {
            // Integer division: with Axis {0,2} and Value 7 the index is 3. With {0,1} the index
            // equals Value, so StatePrimitives needs an entry for each Value up to Max.
            int index = this.Value / Math.Max(this.Axis[0], this.Axis[1]);
            return this.StatePrimitives[index];
        }

        public void SetValue(int newvalue)
        {
            if (newvalue < this.Min)
            {
                newvalue = this.Min;
            }
            if (newvalue > this.Max)
            {
                newvalue = this.Max;
            }
            this.Value = newvalue;
            // Example: Min 0, Max 100, Axis {0,1}, LocationBase {5,10}, Size {8,20}. SetValue(130)
            // clamps to 100 and moves the thumb to {5,110}. UpArea becomes 8 by 100, and DownArea
            // starts at {5,130} with height 0.
            this.Location = checked(new double[] { this.LocationBase[0] + this.Axis[0] * newvalue, this.LocationBase[1] + this.Axis[1] * newvalue });
            this.UpArea.Size = new double[] { this.Size[0], (double) this.Value };
            this.DownArea.Location = new double[] { this.Location[0], this.Location[1] + this.Size[1] };
            this.DownArea.Size = new double[] { this.Size[0], (double) checked(this.Max - this.Value) };
        }

        public override bool ResetState(double[] point)
        {
            bool inside;
            if (this.State == this.DisableState)
            {
                inside = false;
            }
            else
            {
                if (this.Dragging)
                {
                    int oldvalue = this.Value;
                    // Only the y offset counts: a drag begun at y 50 with Value 10 and now at y 62
                    // asks for 22. The checked cast throws OverflowException outside the int
                    // range.
                    this.SetValue(checked((int)((this.MouseBeginValue + point[1]) - this.MouseBegin[1])));
                    if (oldvalue != this.Value)
                    {
                        this.OnClicked();
                    }
                }
                double[] location = this.Location;
                double[] right = new double[2];
                right[0] = this.Location[0] + this.Size[0];
                double[] bottom = new double[2];
                bottom[1] = this.Location[1] + this.Size[1];
                if (((((location[0] <= point[0]) && (point[0] < right[0])) && (location[1] <= point[1])) && (point[1] < bottom[1])))
                {
                    this.State = this.ActiveState;
                    // While the thumb is hit and button 0 is down, the start point and value are
                    // reset on each call. The next drag step is therefore measured from this call.
                    if (Mouse.Current[0])
                    {
                        this.Dragging = true;
                        this.MouseBegin = point;
                        this.MouseBeginValue = this.Value;
                    }
                    else
                    {
                        this.Dragging = false;
                    }
                    inside = true;
                }
                else
                {
                    this.State = this.InactiveState;
                    // Outside the thumb, a held button keeps the drag alive so the thumb goes on
                    // following the mouse; releasing the button ends the drag.
                    if (!Mouse.Current[0])
                    {
                        this.Dragging = false;
                    }
                    inside = false;
                }
            }
            return inside;
        }
    }
}
