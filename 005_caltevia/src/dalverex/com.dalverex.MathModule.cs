/*
 * Small numeric helpers: eased frame weights, conversion of two-element arrays to SlimDX vectors
 * and drawing sizes, and a size scale chosen by storage key.
 */
namespace dalverex {
    using System.Collections;
    using System.Drawing;
    using SlimDX;
    using Boo.Lang;
    
	[System.Runtime.CompilerServices.CompilerGlobalScope]
	public sealed class MathModule {

        /// <summary>
        /// Frame weights from 0 to count that ease in and out, one per frame: the head rises as
        /// 2i²/count and the tail mirrors it. For count 5 they are 0.4, 1.6, 3.4, 4.6 and 5; count 0
        /// gives none.
        /// </summary>
        public static List<double> parabola_range(int count) {
            // For count 4, d is 0.5: the head gives 0 and 0.5, the tail gives 2, 3.5 and 4, and
            // dropping the leading 0 leaves 0.5, 2, 3.5, 4.
            double d = 2.0 / count;
            List<double> result = new List<double>(new List(ParabolaHead(d, count))) + new List<double>(new List(ParabolaTail(d, count)));
            result.RemoveAt(0);
            return result;
        }

        private static System.Collections.Generic.IEnumerable<double> ParabolaHead(double d, int count) {
            for (int i = 0; i < (count + 1) / 2; i++) {
                yield return d * i * i;
            }
        }

        private static System.Collections.Generic.IEnumerable<double> ParabolaTail(double d, int count) {
            // Counting down, the tail mirrors the head's squares against count and then ends
            // exactly on count.
            for (int i = count / 2; i > 0; i--) {
                yield return count - d * i * i;
            }
            yield return count;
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
            // Fractions are truncated toward zero, and a value outside the int range throws
            // OverflowException because of the checked context.
            return checked(new Size((int)arr[0], (int)arr[1]));
        }
        public static float[] ArrayConvert<single>(int[] arr) {
            return new float[] {arr[0], arr[1]};
        }
        public static double ResizeFromStorage(double size, string storage) {
            // Only the "sysl" storage is doubled, and only while high-quality images are off; a
            // size of 100 becomes 200.
            if (storage == "sysl" && !Dalverex.Config.Current.UseHighQualityImage) {
                return 2.0 * size;
            }
            return size;
        }

        private MathModule() {
        }
	}

}
