/*
 * Opens one SQLite database file as soon as it is constructed. The connection string is built from
 * the given path and the password held in the application config, and a Cursor over that
 * connection serves queries such as FileManager's lookups.
 */
namespace dalverex {
    using System;
    using System.Linq;
    using System.Text;
    using System.Data.SQLite;
    using Dalverex.Scripting;
    using static Dalverex.Config;
    using SlimORM;

    [Serializable]
    public class FileDB {
        protected SQLiteConnection conn;
        protected Cursor cursor;

        public FileDB(string path) {
            conn = new SQLiteConnection(new StringBuilder("Data Source=").Append(path).Append(";Password=")
                .Append(app.config.FileDBPassword).ToString());
            conn.Open();
            cursor = new Cursor(conn);
        }

        public Cursor Cursor {
            get {
                return cursor;
            }
            set {
                cursor = value;
            }
        }
    }
}
