namespace dalverex {
    using System.Collections;
    using System.Drawing;
    using SlimDX;
    using Boo.Lang;
    
	[System.Runtime.CompilerServices.CompilerGlobalScope]
	public sealed class MathModule {

        /// <summary>
        /// For count 5, d is 1/3. The head yields 1/3 and the tail yields 0 and -3, so after the
        /// first item is dropped the result is [0, -3].
        /// </summary>
        public static List<double> parabola_range(int count) {
            double d = 2.0 / checked(count + 1);
            List<double> l = new List<double>(new List(ParabolaHead(d, count)));
            List<double> result;
            if (count % 2 != 0)
                result = l + new List<double>(new List(ParabolaTail(count)));
            else
                result = l + new List<double>((int)(count/2)) + new List<double>(new List(ParabolaTail(count)));
            result.RemoveAt(0);
            return result;
        }

        private static System.Collections.Generic.IEnumerable<double> ParabolaHead(double d, int count) {
            for (int i = 1; i < count / 2; i++) {
                yield return d * i;
            }
        }

        private static System.Collections.Generic.IEnumerable<double> ParabolaTail(int count) {
            for (int t = -1; t > -1 - count / 2; t--) {
                yield return 1.0 - t * t;
            }
        }

        public static Vector2 single2Vector2(float[] arr) {
            return new Vector2(arr[0], arr[1]);
        }
        public static Vector2 single2Vector2(int[] arr) {
            return new Vector2(arr[0], arr[1]);
        }
        public static Vector2 single2Vector2(double[] arr) {
            return new Vector2(((float)arr[0]), ((float)arr[1]));
        }
        public static Size single2Size(float[] arr) {
            // The checked context does not cover float-to-int casts, so an out-of-range value does
            // not throw here.
            return checked(new Size((int)arr[0], (int)arr[1]));
        }
        public static float[] ArrayConvert<single>(int[] arr) {
            return new float[] {arr[0], arr[1]};
        }
        public static double ResizeFromStorage(double size, string storage) {
            if (storage == "sysl" && !Dalverex.Config.Current.UseHighQualityImage) {
                // A sysl image loaded at low quality is doubled to match the high-quality size.
                return 2.0 * size;
            }
            return size;
        }

        private MathModule() {
        }
	}

}
