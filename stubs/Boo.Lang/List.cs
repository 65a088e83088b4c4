// Stand-in for the Boo runtime (Boo.Lang.dll), which no package registry serves: a working
// replacement with only the members that the game plug-in (005_caltevia, C# produced from Boo) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Boo.Lang
{
	/// <summary>
	/// Boo's list: a negative index counts from the end, and Add returns the list itself.
	/// </summary>
	[Serializable]
	public class List<T> : IEnumerable<T>, IList
	{
		protected System.Collections.Generic.List<T> _items;

		public List()
		{
			_items = new System.Collections.Generic.List<T>();
		}

		/// <summary>
		/// Only a capacity: the new list is empty.
		/// </summary>
		public List(int initialCapacity)
		{
			_items = new System.Collections.Generic.List<T>(initialCapacity);
		}

		public List(IEnumerable enumerable) : this()
		{
			foreach (object item in enumerable)
				_items.Add((T)item);
		}

		public List(T[] items, bool takeOwnership)
		{
			// Unlike Boo, where a list made with takeOwnership keeps the given array itself as its
			// storage, this stub always copies, because the generic list constructor copies the
			// array.
			_items = new System.Collections.Generic.List<T>(takeOwnership ? items : (T[])items.Clone());
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public T this[int index]
		{
			get { return _items[CheckIndex(index)]; }
			set { _items[CheckIndex(index)] = value; }
		}

		public List<T> Add(T item)
		{
			_items.Add(item);
			return this;
		}

		public List<T> Push(T item)
		{
			return Add(item);
		}

		public T Pop()
		{
			return Pop(-1);
		}

		public T Pop(int index)
		{
			int i = CheckIndex(index);
			T item = _items[i];
			_items.RemoveAt(i);
			return item;
		}

		public List<T> RemoveAt(int index)
		{
			_items.RemoveAt(CheckIndex(index));
			return this;
		}

		public void Clear()
		{
			_items.Clear();
		}

		public List<T> GetRange(int begin)
		{
			return GetRange(begin, _items.Count);
		}

		/// <summary>
		/// Items [begin, end): both ends count from the end when negative and are clamped to the list.
		/// </summary>
		public List<T> GetRange(int begin, int end)
		{
			begin = ClampIndex(begin);
			end = ClampIndex(end);
			var range = (List<T>)Activator.CreateInstance(GetType());
			if (end > begin)
				range._items.AddRange(_items.GetRange(begin, end - begin));
			return range;
		}

		public T[] ToArray()
		{
			return _items.ToArray();
		}

		public string Join(string separator)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < _items.Count; ++i) {
				if (i > 0)
					sb.Append(separator);
				if (_items[i] != null)
					sb.Append(_items[i].ToString());
			}
			return sb.ToString();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		public static List<T> operator +(List<T> lhs, IEnumerable rhs)
		{
			var sum = lhs.GetRange(0);
			foreach (object item in rhs)
				sum._items.Add((T)item);
			return sum;
		}

		int ClampIndex(int index)
		{
			if (index < 0)
				index += _items.Count;
			return Math.Max(0, Math.Min(index, _items.Count));
		}

		int CheckIndex(int index)
		{
			int i = index < 0 ? index + _items.Count : index;
			if (i < 0 || i >= _items.Count)
				throw new IndexOutOfRangeException("Index " + index + " is out of the list of " + _items.Count + ".");
			return i;
		}

		#region IList

		bool IList.IsReadOnly { get { return false; } }
		bool IList.IsFixedSize { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (T)value; }
		}

		int IList.Add(object value) { _items.Add((T)value); return _items.Count - 1; }
		void IList.RemoveAt(int index) { RemoveAt(index); }
		bool IList.Contains(object value) { return ((IList)_items).Contains(value); }
		int IList.IndexOf(object value) { return ((IList)_items).IndexOf(value); }
		void IList.Insert(int index, object value) { _items.Insert(index, (T)value); }
		void IList.Remove(object value) { ((IList)_items).Remove(value); }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
		IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }

		#endregion
	}

	[Serializable]
	public class List : List<object>
	{
		public List()
		{
		}

		public List(IEnumerable enumerable) : base(enumerable)
		{
		}

		public List(object[] items, bool takeOwnership) : base(items, takeOwnership)
		{
		}
	}
}
