/*
 * Wraps one SQLite connection and a single reusable command that creates tables, runs raw SQL,
 * tracks a transaction flag, and inserts, updates or deletes TableBase records. Every operation
 * overwrites that shared command's text, and Save also rebuilds its parameters, so one call's
 * command state never carries over to the next. Table names and field lists come from
 * TableSchema.GetSchema, and field values are read by reflection through
 * SlimORMModule.GetFieldValue. Close and Dispose commit an open transaction before disposing the
 * command.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Text;
using Boo.Lang;
using Boo.Lang.Runtime;

namespace SlimORM
{
	[Serializable]
	public class Cursor : IDisposable
	{
		/// <summary>
		/// The one command reused by every method here; a Query built from this cursor holds the
		/// same object.
		/// </summary>
		protected SQLiteCommand cmd;
		protected SQLiteConnection conn;
		/// <summary>
		/// Set by BeginTransaction and cleared by CommitTransaction; Close and Dispose read it to
		/// decide whether to commit.
		/// </summary>
		protected bool ontransact;

		public SQLiteCommand Command {
			get { return cmd; }
			set { cmd = value; }
		}

		public bool OnTransaction { get { return this.ontransact; } }

		public Cursor (SQLiteConnection conn)
		{
			this.conn = conn;
			this.cmd = conn.CreateCommand ();
		}

		public void DeclareTable (Type table)
		{
			cmd.CommandText = TableSchema.GetSchema (table).InitialSchema;
			cmd.Prepare ();
			cmd.ExecuteNonQuery ();
		}

		public void Execute (String sql)
		{
			cmd.CommandText = sql;
			cmd.ExecuteNonQuery ();
		}

		public void BeginTransaction ()
		{
			Execute ("BEGIN TRANSACTION");
			this.ontransact = true;
		}

		public void CommitTransaction ()
		{
			Execute ("COMMIT TRANSACTION");
			this.ontransact = false;
		}

		public void Close ()
		{
			if (this.ontransact)
				this.CommitTransaction ();
			cmd.Dispose ();
		}

		public void SaveNew (TableBase record)
		{
			Save (record, true);
		}

		public void Save (TableBase record)
		{
			Save (record, false);
		}

		/// <summary>
		/// An id of 0 means the record has never been stored, so it is INSERTed; any other id is
		/// UPDATEd by its Id. Both branches bind values positionally to "?" in schema.fields order,
		/// so parameter index i always matches field i.
		/// </summary>
		public void Save (TableBase record, bool newid)
		{
			var schema = TableSchema.GetSchema (record.GetType ());
			// Parameters.Add appends, so without this clear a previous call's parameters would
			// stay in front and shift every index.
			cmd.Parameters.Clear ();
			if (record.id == 0) {
				var sum_names = new List ();
				var sum_str_values = new List ();
				foreach (object[] tup in Builtins.enumerate (schema.fields)) {
					int i = (int)tup [0];
					FieldSchema field = (FieldSchema)tup [1];
					if (field.FieldType == FieldType.Blob)
						cmd.Parameters.Add (field.Name, DbType.Binary, 6);
					else
						cmd.Parameters.Add (field.Name, DbType.String, 6);
					cmd.Parameters [i].Value = SlimORMModule.GetFieldValue (record, field.Name);
					sum_names.Add (field.Name);
					sum_str_values.Add ("?");
				}
				var sql = new StringBuilder ("INSERT INTO ").Append (schema.name).Append (" (").Append (sum_names.Join (", ")).Append (") VALUES (").Append (sum_str_values.Join (", ")).Append (")");
				cmd.CommandText = sql.ToString ();
				cmd.Prepare ();
				cmd.ExecuteNonQuery ();
				// With newid set, the new id is read back as max(id) of the table and stored in
				// record.Id.
				if (!newid)
					return;
				cmd.CommandText = new StringBuilder ("SELECT max(id) FROM ").Append (schema.name).ToString ();
				using (SQLiteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					record.Id = RuntimeServices.UnboxInt32 (reader [0]);
				}
			} else {
				var fields = new List ();
				foreach (object[] tup in Builtins.enumerate (schema.fields)) {
					int i = (int)tup [0];
					FieldSchema field = (FieldSchema)tup [1];
					if (field.FieldType == FieldType.Blob)
						cmd.Parameters.Add (field.Name, DbType.Binary, 6);
					else
						cmd.Parameters.Add (field.Name, DbType.String, 6);
					cmd.Parameters [i].Value = SlimORMModule.GetFieldValue (record, field.Name);
					fields.Add (new StringBuilder ().Append (field.Name).Append ("=?").ToString ());
				}
				// The id is written into the SQL text rather than bound, so the parameter list
				// holds only the schema fields.
				var sql = new StringBuilder ("UPDATE ").Append (schema.name).Append (" SET ").Append (fields.Join (", ")).Append (" WHERE id=").Append (record.Id);
				cmd.CommandText = sql.ToString ();
				cmd.Prepare ();
				cmd.ExecuteNonQuery ();
			}

		}

		public void Delete (TableBase record)
		{
			var tableName = TableSchema.GetSchema (record.GetType ()).name;
			cmd.CommandText = new StringBuilder ("DELETE FROM ").Append (tableName).Append (" WHERE id=").Append (record.Id).ToString ();
			cmd.ExecuteNonQuery ();
		}

		/// <summary>
		/// Swaps in a fresh command with no text or parameters; a Query that captured the old
		/// command keeps the disposed one.
		/// </summary>
		public void Reset ()
		{
			cmd.Dispose ();
			cmd = conn.CreateCommand ();
		}

		public virtual void Dispose ()
		{
			if (this.ontransact)
				this.CommitTransaction ();
			cmd.Dispose ();
		}
	}
}
