/*
 * Three nested enumerators produce sequences of doubles from fields of a MathModule.d object
 * passed to their constructors. The enumerator under f yields closure.bd times the square of each
 * index, counting from zero up to, but not including, (closure.bf + 1) / 2. The enumerators under
 * g and h each walk closure.be.Reversed and yield closure.bf minus each element. Every constructor
 * calls Reset, which builds the inner enumerator from the closure's fields as they are at that
 * moment, so later changes to those fields take effect only after the next Reset.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang.Runtime.DynamicDispatching;
using Boo.Lang;

namespace dalverex
{
	
	[System.Runtime.CompilerServices.CompilerGlobalScope()]
	public sealed partial class MathModule
	{
		[Serializable()]
		internal sealed partial class f : GenericGenerator<global::System.Double>
		{
			[Serializable()]
			internal class Enumerator : global::System.Collections.Generic.IEnumerator<global::System.Double>, global::System.ICloneable, global::System.IDisposable
			{
				public Enumerator(MathModule.d closure)
				{
					this.closure = closure;
					Reset();
				}
				public virtual void Reset()
				{
					// Integer division rounds down: bf = 5 gives range(3), so indices 0, 1, 2, and
					// bf = 0 gives an empty sequence. The checked addition throws
					// OverflowException when bf is int.MaxValue.
					indices = global::Boo.Lang.Builtins.range(checked(closure.bf + 1) / 2).GetEnumerator();
				}
				
				object global::System.Collections.IEnumerator.Current
				{
					get
					{
						return (object)current;
					}
				}
			
				public virtual double Current
				{
					get
					{
						// Before the first successful MoveNext, this returns 0.0, the default of
						// the double field.
						return current;
					}
				}
			
				public virtual bool MoveNext()
				{
					if (indices.MoveNext())
					{
						int index = indices.Current;
						// With bd = 2.0 and indices 0, 1, 2, the yielded values are 0, 2 and 8.
						current = closure.bd * index * index;
						return true;
					}
					return false;
				}
			
				public virtual object Clone()
				{
					// MemberwiseClone copies the reference to indices, so a clone and its source
					// advance the same inner enumerator.
					return MemberwiseClone();
				}
			
				public virtual void Dispose()
				{
					indices.Dispose();
				}
				
				internal global::System.Collections.Generic.IEnumerator<global::System.Int32> indices;
				
				internal double current;
				
				internal MathModule.d closure;
			}
		}
		[Serializable()]
		internal sealed partial class g : GenericGenerator<global::System.Double>
		{
			[Serializable()]
			internal class Enumerator : global::System.Collections.Generic.IEnumerator<global::System.Double>, global::System.ICloneable, global::System.IDisposable
			{
				public Enumerator(MathModule.d closure)
				{
					this.closure = closure;
					Reset();
				}
				public virtual void Reset()
				{
					values = closure.be.Reversed.GetEnumerator();
				}
				
				object global::System.Collections.IEnumerator.Current
				{
					get
					{
						return (object)current;
					}
				}
			
				public virtual double Current
				{
					get
					{
						return current;
					}
				}
			
				public virtual bool MoveNext()
				{
					if (values.MoveNext())
					{
						global::System.Double t = values.Current;
						// If be.Reversed reads 4 then 1 and bf is 10, the values yielded are 6
						// then 9; enumeration ends when that sequence does.
						current = closure.bf - t;
						return true;
					}
					return false;
				}
			
				public virtual object Clone()
				{
					return MemberwiseClone();
				}
			
				public virtual void Dispose()
				{
					values.Dispose();
				}
				
				internal global::System.Collections.Generic.IEnumerator<global::System.Double> values;
				
				internal double current;
				
				internal MathModule.d closure;
			}
		}
		[Serializable()]
		internal sealed partial class h : GenericGenerator<global::System.Double>
		{
			[Serializable()]
			internal class Enumerator : global::System.Collections.Generic.IEnumerator<global::System.Double>, global::System.ICloneable, global::System.IDisposable
			{
				public Enumerator(MathModule.d closure)
				{
					this.closure = closure;
					Reset();
				}
				public virtual void Reset()
				{
					values = closure.be.Reversed.GetEnumerator();
				}
				
				object global::System.Collections.IEnumerator.Current
				{
					get
					{
						return (object)current;
					}
				}
			
				public virtual double Current
				{
					get
					{
						return current;
					}
				}
			
				public virtual bool MoveNext()
				{
					if (values.MoveNext())
					{
						global::System.Double t = values.Current;
						// Each value is bf minus the next element of be.Reversed, taken from the
						// closure at the time of the call.
						current = closure.bf - t;
						return true;
					}
					return false;
				}
			
				public virtual object Clone()
				{
					return MemberwiseClone();
				}
			
				public virtual void Dispose()
				{
					values.Dispose();
				}
				
				internal global::System.Collections.Generic.IEnumerator<global::System.Double> values;
				
				internal double current;
				
				internal MathModule.d closure;
			}
		}
	}
}
