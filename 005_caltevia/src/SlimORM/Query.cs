/*
 * Builds SELECT statements for one table type and turns each row into a new instance of that type.
 * The column list is always "id" followed by schema.fields in order, and CreateRecord depends on
 * it: reader column 0 goes to id and column i+1 to field i. GetAll and Filter are iterators, so
 * their SQL is set and run only when enumeration starts, and the reader stays open until it ends.
 * The command may be the one a Cursor uses.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Text;
using Boo.Lang;

namespace SlimORM
{
	[Serializable]
	public class Query
	{
		protected SQLiteCommand cmd;
		protected Type type;
		protected TableSchema schema;
		
		/// <summary>
		/// Rebuilt on every access; fields Name and Data give "id", "Name", "Data", joined as "id,
		/// Name, Data".
		/// </summary>
		public List FieldLabels {
			get
			{
				var labels = new List (
					new object[] {"id"}, true
				);
				foreach (object[] tup in Builtins.enumerate (schema.fields)) {
					FieldSchema field = (FieldSchema)tup [1];
					labels.Add (field.Name);
				}
				return labels;
			}
		}
		
		public Query (SQLiteCommand cmd, Type type)
		{
			this.cmd = cmd;
			this.type = type;
			this.schema = TableSchema.GetSchema (type);
		}

		public Query (Cursor cursor, Type type)
		{
			this.cmd = cursor.Command;
			this.type = type;
			this.schema = TableSchema.GetSchema (type);
		}
		
		public System.Collections.Generic.IEnumerable<object> GetAll ()
		{
			this.cmd.CommandText = new StringBuilder ("SELECT ").Append (
				FieldLabels.Join (", ")
			).Append (" FROM ").Append (schema.name).ToString ();

			using (var reader = this.cmd.ExecuteReader ()) {
				while (reader.Read ())
					yield return CreateRecord (reader);
			}
		}

		/// <summary>
		/// The subquery picks the row with the largest id; an empty table yields no row and the
		/// method returns null.
		/// </summary>
		public TableBase GetLast ()
		{
			cmd.CommandText = new StringBuilder ("SELECT ").Append (
				FieldLabels.Join (", ")
			).Append (" FROM ").Append (schema.name).Append (
				" WHERE id = (SELECT MAX(id) FROM "
			).Append (schema.name).Append (")").ToString ();
			
			using (var reader = cmd.ExecuteReader ())
				while (reader.Read ())
					return (TableBase)CreateRecord (reader);

			return null;
		}
		
		/// <summary>
		/// The id is written into the SQL text; null is returned when no row has that id.
		/// </summary>
		public TableBase GetAt (int id)
		{
			cmd.CommandText = new StringBuilder ("SELECT ").Append (this.FieldLabels.Join (", ")).Append (" FROM ").Append (schema.name).Append (" WHERE id=").Append (id).ToString ();

			using (SQLiteDataReader reader = cmd.ExecuteReader ())
				while (reader.Read ())
					return (TableBase)CreateRecord (reader);

			return null;
		}

		/// <summary>
		/// Needs type to have a parameterless constructor for Activator.CreateInstance; long column
		/// values are narrowed to int in SetFieldValue.
		/// </summary>
		public object CreateRecord (SQLiteDataReader reader)
		{
			object obj = Activator.CreateInstance (type);
			SlimORMModule.SetFieldValue (obj, "id", reader [0]);
			foreach (object[] tup in Builtins.enumerate (schema.fields)) {
				int i = (int)tup [0];
				FieldSchema field = (FieldSchema)tup [1];
				SlimORMModule.SetFieldValue (obj, field.Name, reader [i + 1]);
			}
			return obj;
		}

		/// <summary>
		/// Maps key suffixes to SQL operators: with a field "age", the key "age_gte" becomes the
		/// condition "age &gt;=?".
		/// </summary>
		static protected Hash where_conditions = new Hash {
			{ "_gt", ">" },
			{ "_lt", "<" },
			{ "_gte", ">=" },
			{ "_lte", "<=" },
			{ "_like", "LIKE" }
		};

		/// <summary>
		/// An exact field key wins; only without it are suffixed keys tried, and several may apply,
		/// e.g. {"n_gt":1, "n_lt":5} gives "n &gt;? and n &lt;?". Keys naming no field are ignored.
		/// Each condition adds its parameter at the same moment, so positional binding stays
		/// aligned whatever order the suffixes are visited in.
		/// </summary>
		public System.Collections.Generic.IEnumerable<object> Filter (Hash cond)
		{
			// AddParameter appends, so leftovers from an earlier query would bind to the wrong
			// placeholders.
			cmd.Parameters.Clear ();
			
			var conditions = new List ();
			foreach (FieldSchema field in schema.fields) {
				if (cond.ContainsKey (field.Name)) {
					AddParameter (field, cond [field.Name]);
					conditions.Add (new StringBuilder ().Append (field.Name).Append ("=?").ToString ());
				} else {
					foreach (DictionaryEntry e in where_conditions) {
						string suffix = e.Key as string;
						if (cond.ContainsKey (field.Name + suffix)) {
							AddParameter (field, cond [field.Name + suffix]);
							conditions.Add (new StringBuilder ().Append (field.Name).Append (" ").Append (e.Value).Append ("?").ToString ());
						}
					}
				}
			}
			
			// If no key matches any field, there is no WHERE and every row is returned.
			var sql = new StringBuilder ("SELECT ").Append (FieldLabels.Join (", ")).Append (" FROM ").Append (schema.name);
			if (conditions.Count > 0)
				sql.Append (" WHERE ").Append (conditions.Join (" and "));
			// "order_by" is not a field: its value is the ORDER BY clause, e.g. "archiveID desc".
			if (cond.ContainsKey ("order_by"))
				sql.Append (" ORDER BY ").Append (cond ["order_by"]);
			cmd.CommandText = sql.ToString ();
			
			using (SQLiteDataReader reader = cmd.ExecuteReader ()) {
				while (reader.Read ())
					yield return CreateRecord (reader);
			}
		}

		/// <summary>
		/// Sets the value on the parameter just appended, so the call order fixes which "?" it
		/// binds to.
		/// </summary>
		public void AddParameter (FieldSchema field, object val)
		{
			if (field.FieldType == FieldType.Blob)
				cmd.Parameters.Add (field.Name, DbType.Binary, 6);
			else
				cmd.Parameters.Add (field.Name, DbType.String, 6);
			cmd.Parameters [cmd.Parameters.Count - 1].Value = val;
		}

		public SQLiteCommand Command {
			get { return cmd; }
			set { cmd = value; }
		}

		public Type Type {
			get { return type; }
			set { type = value; }
		}
	}
}
