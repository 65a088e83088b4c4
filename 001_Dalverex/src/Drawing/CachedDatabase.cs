/*
 * Stores TextRecords in a SortedDictionary ordered by a long id. Add inserts a record, Contains
 * and Remove look it up by id, and Clear disposes every stored record before emptying the map.
 */
using System.Collections.Generic;

namespace Dalverex.Drawing
{
	/// <summary>
	/// キャッシュフォントデータをデータベース的に管理するためのクラスです
	/// </summary>
	public class CachedDatabase
	{
		SortedDictionary<long, TextRecords> periodMap = new SortedDictionary<long, TextRecords>();

		public CachedDatabase() { }
		#region メソッド

		public void Add(long registerId, TextRecords text)
		{
			if (this.periodMap.ContainsValue(text)) {
				this.periodMap.Remove(text.CompiledTime.Ticks);
			}
			// SortedDictionary.Add throws ArgumentException when registerId is already a key, so
			// an existing id must be removed first.
			this.periodMap.Add(registerId, text);
			this.UpdateDB(registerId);
		}

		/// <summary>
		/// 要素が含まれているか
		/// </summary>
		/// <param name="registerId"></param>
		/// <returns></returns>
		public bool Contains(long registerId)
		{
			return this.periodMap.ContainsKey(registerId);
		}

		/// <summary>
		/// 要素を削除します
		/// </summary>
		/// <param name="registerId"></param>
		public void Remove(long registerId)
		{
			// Drops the entry without disposing its record; only Clear calls Dispose.
			this.periodMap.Remove(registerId);
		}

		public void UpdateDB(long oldest)
		{
			// 今は何もしない
		}

		/// <summary>
		/// 含まれているリソースを解放する
		/// </summary>
		public void Clear()
		{
			foreach (var text in this.periodMap.Values) {
				text.Dispose();
			}
			this.periodMap.Clear();
		}
		#endregion
	}
}
