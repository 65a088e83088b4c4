/*
 * Saves three History rows through a SlimORM Cursor into a temporary SQLite file. It then checks
 * that a Query filtered by speaker, with an order_by key, returns only the matching rows, newest
 * first.
 */
using System.IO;
using System.Data.SQLite;
using System.Linq;
using Boo.Lang;
using SlimORM;
using caltevia.frame;
using Xunit;

namespace Dalverex.Tests
{
	public class SlimORMTests
	{
		[Fact]
		public void HistoryRowsAreStoredAndFilteredInOrder()
		{
			var path = Path.GetTempFileName();
			using (var conn = new SQLiteConnection("Data Source=" + path)) {
				conn.Open();
				var cursor = new Cursor(conn);
				cursor.DeclareTable(typeof(History));
				// Rows get ids 1, 2 and 3 in save order; only b is spoken by Mio, so the Ryouko
				// filter leaves a (id 1) and c (id 3).
				foreach (var line in new[] { "a", "b", "c" })
					cursor.SaveNew(new History { speaker = line == "b" ? "Mio" : "Ryouko", message = line });

				var rows = new Query(cursor, typeof(History))
					.Filter(new Hash { { "speaker", "Ryouko" }, { "order_by", "id desc" } })
					.Cast<History>().ToArray();

				// order_by "id desc" turns those into c then a, with ids 3 then 1.
				Assert.Equal(new[] { "c", "a" }, rows.Select(r => r.message));
				Assert.Equal(new[] { 3, 1 }, rows.Select(r => r.Id));
				cursor.Close();
			}
			File.Delete(path);
		}
	}
}
