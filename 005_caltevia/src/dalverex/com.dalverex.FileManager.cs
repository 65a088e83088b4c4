/*
 * Resolves file paths to readable streams, looking first in every SQLite file database listed in
 * the config and then on disk. A database hit names an archive, an offset and a size, and the data
 * is opened as a slice of data/<archive>.dat; a miss opens the plain file. Storage carries the
 * result of mapping a storage key and a relative name to the first path that exists.
 */
namespace dalverex {
    using System;
    using System.Linq;
    using System.Text;
    using Dalverex.Scripting;
    using Dalverex.IO;
    using static Dalverex.Config;
    using System.IO;
    using SlimORM;
    using System.Data.SQLite;
    using Boo.Lang;
    using Boo.Lang.Runtime;

    [Serializable]
    public class Storage {
        public string path;
        public bool large;
        public string src;
        public string storage;

        public Storage(string _storage) {
            path = String.Empty;
            src = String.Empty;
            storage = String.Empty;
            storage = _storage;
        }
    }

    [Serializable]
    public class FileManager {
        protected List<FileDB> filedb;
        protected Hash db_lock;

        public FileManager() {
            filedb = new List<FileDB>();
            db_lock = new Hash();

            // Paths that do not exist are skipped silently, so the database list can end up empty
            // and every lookup then falls through to the filesystem.
            foreach (string path in app.config.FileDBPath) {
                if (File.Exists(path)) {
                    FileDB d = new FileDB(path);
                    filedb.Add(d);
                }
            }
        }

        public Stream GetFromDB(FileInfo rc) {
            string path = rc.filepath;
            CalteviaTrace.Verbose("found in filedb!: " + path);
            // The stream covers only the record's size bytes starting at offset inside the shared
            // archive file, which is opened read-only with read sharing so other readers can open
            // it at the same time.
            FileStream fs = new FileStream("data/" + rc.archive_name + ".dat",
                FileMode.Open, FileAccess.Read, FileShare.Read);
            CalteviaTrace.Verbose(new StringBuilder("seek: ").Append(rc.offset).ToString());
            return new EncryptedPartedStream(path, fs, rc.offset, rc.size);
        }

        public Stream GetFromFS(string path) {
            try {
                FileStream fs = new FileStream(path, FileMode.Open,
                    FileAccess.Read, FileShare.Read);
                return fs;
            } catch (Exception) {
                CalteviaTrace.Error(new StringBuilder("not found in folder!: ").Append(path).ToString());
                return null;
            }
        }

        public Stream GetFile(string path) {
            // A path ending in '2' falls back to the same path without its last character when
            // nothing is found, e.g. "bg2" then "bg". Only a null result triggers the fallback,
            // and an empty path throws IndexOutOfRangeException.
            if (path[path.Length - 1 ] != '2') {
                return GetFile_imp(path);
            } else {
                Stream s = GetFile_imp(path);
                if (s == null) {
                    return GetFile_imp(RuntimeServices.Mid(path, 0, -1));
                }
                return s;
            }
        }

        public Stream GetFile_imp(string path) {
            lock (db_lock) {
                foreach (FileDB db in this.filedb) {
                    Query q = new Query(db.Cursor, typeof(FileInfo));
                    // Descending archiveID makes the first row the copy from the newest archive;
                    // databases are tried in config order and the first match wins.
                    foreach (FileInfo rc in q.Filter(
                        new Hash {{"filepath" , path}, {"order_by", "archiveID desc"}})) {
                        return GetFromDB(rc);
                    }
                }
                return GetFromFS(path);
            }
        }

        public bool Exists(string path) {
            lock (db_lock) {
                foreach (FileDB db in this.filedb) {
                    Query q = new Query(db.Cursor, typeof(FileInfo));
                    foreach (FileInfo rc in q.Filter(
                        new Hash { { "filepath", path }, { "order_by", "archiveID desc" } })) {
                        return true;
                    }
                }
            }
            // With BinaryScript set, only database entries count as existing.
            if (Dalverex.Config.Base.BinaryScript) return false;
            return File.Exists(path);
        }

        public Storage GetPathFromStorage(string src, string storage) {
            List mapping = new List();
            Storage s = new Storage(storage);
            if (app.config.StorageMapping.Contains(storage))
                mapping = app.config.StorageMapping[storage] as List;
            if (Current.UseHighQualityImage &&
                app.config.StorageMapping.Contains(storage+"l")) {
                mapping = app.config.StorageMapping[storage + "l"] as List;
                s.large = true;
            }
            // Each mapping entry is a prefix: with prefixes "data/sys/" and "sys/" and src
            // "a.png", "data/sys/a.png" is tried before "sys/a.png". An unknown key leaves the
            // list empty and goes straight to the throw.
            foreach (string i in mapping) {
                s.src = src;
                s.path = new StringBuilder(i).Append(src).ToString();
                if (Exists(s.path)) {
                    return s;
                }
            }
            throw new Exception(new StringBuilder("storage[").Append(storage)
                .Append("]に[").Append(src).Append("]というファイルは見つかりませんでした").ToString());
        }
    }
}
