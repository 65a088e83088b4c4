// Stand-in for the Boo runtime (Boo.Lang.dll): Boo's hash, callable and generator types, as the
// game plug-in uses them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Boo.Lang
{
	/// <summary>
	/// Boo's hash: a Hashtable, so a missing key gives null.
	/// </summary>
	[Serializable]
	public class Hash : Hashtable
	{
		public Hash()
		{
		}

		protected Hash(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	public interface ICallable
	{
		object Call(object[] args);
	}

	[Serializable]
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public static class Builtins
	{
		/// <summary>
		/// Yields [index, item] pairs; the index is a boxed int.
		/// </summary>
		public static IEnumerable<object[]> enumerate(object enumerable)
		{
			int i = 0;
			foreach (object item in Runtime.RuntimeServices.GetEnumerable(enumerable))
				yield return new object[] { i++, item };
		}

		public static IEnumerable<int> range(int max)
		{
			for (int i = 0; i < max; ++i)
				yield return i;
		}

		public static T[] array<T>(IEnumerable<T> items)
		{
			return new System.Collections.Generic.List<T>(items).ToArray();
		}
	}
}

namespace Boo.Lang.PatternMatching
{
	[Serializable]
	public class MatchError : Exception
	{
		public MatchError(string msg) : base(msg)
		{
		}
	}
}

// Namespaces that the plug-in only imports.
namespace Boo.Lang.Runtime.DynamicDispatching { internal class NamespaceMarker { } }
namespace Boo.Lang.Interpreter { internal class NamespaceMarker { } }
namespace Boo.Lang.Compiler { internal class NamespaceMarker { } }
namespace Boo.Lang.Compiler.Ast { internal class NamespaceMarker { } }
namespace Boo.Lang.Compiler.Steps { internal class NamespaceMarker { } }
