/*
 * Three nested enumerators each walk a sequence taken from a shared MathModule.d instance and
 * yield one double per step. The one in f walks an integer index from zero over (seriesCount + 1)
 * / 2 values and yields frequency times the index squared. The ones in g and h are identical: they
 * walk harmonics.Reversed and yield seriesCount minus each entry. Each constructor calls Reset to
 * build the inner enumerator, and MoveNext advances it and stores the result that Current returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Compiler;
using Boo.Lang.Compiler.Ast;
using Boo.Lang.Runtime;
namespace dalverex {
	[System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
	public sealed partial class MathModule {
		[System.SerializableAttribute()]
		internal sealed partial class f : GenericGenerator<double> {
			[System.SerializableAttribute()]
			internal class Enumerator : System.Collections.Generic.IEnumerator<double>, System.ICloneable, System.IDisposable {
				private MathModule.d __generator1;
				private System.Collections.Generic.IEnumerator<int> __enumerator1;
				/// <summary>
				/// Holds 0 until the first successful MoveNext.
				/// </summary>
				private double __current;
				public Enumerator(MathModule.d __generator1) {
					this.__generator1 = __generator1;
					Reset();
				}
				public virtual void Reset() {
					// Integer division rounds down, so seriesCount 5 gives range(3) and i runs 0,
					// 1, 2. The checked add throws OverflowException when seriesCount is
					// int.MaxValue.
					this.__enumerator1 = Boo.Lang.Builtins.range((checked (this.__generator1.seriesCount + 1)) / 2).GetEnumerator();
				}
				object System.Collections.IEnumerator.Current {
					get {
						return (this.__current);
					}
				}
				public virtual double Current {
					get {
						return (this.__current);
					}
				}
				public virtual bool MoveNext() {
					if (this.__enumerator1.MoveNext()) {
						int i = this.__enumerator1.Current;
						// frequency is read on every step, so a change to it during the walk
						// affects later values; with frequency 2 and i = 2 the value is 8.
						this.__current = this.__generator1.frequency * i * i;
						return (1 != 0);
					}
					// Once the inner sequence ends, __current keeps the last value produced.
					return (0 != 0);
				}
				public virtual object Clone() {
					// The copy is shallow, so the clone and the original share one inner
					// enumerator, and advancing either moves both.
					return (this.MemberwiseClone());
				}
				public virtual void Dispose() {
					this.__enumerator1.Dispose();
				}
			}
		}
		[System.SerializableAttribute()]
		internal sealed partial class g : GenericGenerator<double> {
			[System.SerializableAttribute()]
			internal class Enumerator : System.Collections.Generic.IEnumerator<double>, System.ICloneable, System.IDisposable {
				private MathModule.d __generator1;
				private System.Collections.Generic.IEnumerator<double> __enumerator1;
				private double __current;
				public Enumerator(MathModule.d __generator1) {
					this.__generator1 = __generator1;
					Reset();
				}
				public virtual void Reset() {
					// harmonics is read again on each Reset, so a new list assigned to the
					// generator is picked up then.
					this.__enumerator1 = this.__generator1.harmonics.Reversed.GetEnumerator();
				}
				object System.Collections.IEnumerator.Current {
					get {
						return (this.__current);
					}
				}
				public virtual double Current {
					get {
						return (this.__current);
					}
				}
				public virtual bool MoveNext() {
					if (this.__enumerator1.MoveNext()) {
						double h = this.__enumerator1.Current;
						// With seriesCount 10 and harmonics 1, 2, 3, the values come out 9, 8, 7,
						// because the list is walked in reverse.
						this.__current = this.__generator1.seriesCount - h;
						return (1 != 0);
					}
					return (0 != 0);
				}
				public virtual object Clone() {
					return (this.MemberwiseClone());
				}
				public virtual void Dispose() {
					this.__enumerator1.Dispose();
				}
			}
		}
		[System.SerializableAttribute()]
		internal sealed partial class h : GenericGenerator<double> {
			[System.SerializableAttribute()]
			internal class Enumerator : System.Collections.Generic.IEnumerator<double>, System.ICloneable, System.IDisposable {
				private MathModule.d __generator1;
				private System.Collections.Generic.IEnumerator<double> __enumerator1;
				private double __current;
				public Enumerator(MathModule.d __generator1) {
					this.__generator1 = __generator1;
					Reset();
				}
				public virtual void Reset() {
					this.__enumerator1 = this.__generator1.harmonics.Reversed.GetEnumerator();
				}
				object System.Collections.IEnumerator.Current {
					get {
						return (this.__current);
					}
				}
				public virtual double Current {
					get {
						return (this.__current);
					}
				}
				public virtual bool MoveNext() {
					if (this.__enumerator1.MoveNext()) {
						double h = this.__enumerator1.Current;
						this.__current = this.__generator1.seriesCount - h;
						return (1 != 0);
					}
					return (0 != 0);
				}
				public virtual object Clone() {
					return (this.MemberwiseClone());
				}
				public virtual void Dispose() {
					// This also disposes the inner enumerator for any clone that shares it.
					this.__enumerator1.Dispose();
				}
			}
		}
	}
}
