/*
 * Manages loaded graphics resources and per-frame work. Baggage reference-counts ManagedResource
 * objects keyed by file path, loads them through a FileManager and disposes each one when its
 * count reaches zero. Coroutine steps an enumerator one value per call and can be tied to a
 * cancellable generator. TaskQueue holds drawables by id and runs update and draw over the current
 * set in id order, applying queued additions and removals after each update pass. SafeWriter
 * stages writes in a ".new" file and swaps it in, and SerializeSupport turns objects into
 * BinaryFormatter bytes and back.
 */
namespace dalverex
{
    using System;
    using SlimDX;
    using System.IO;
    using Dalverex.Collections;
    using Dalverex.Scripting;
    using System.Collections;
    using System.Collections.Generic;
    using Boo.Lang;
    using Boo.Lang.Runtime;
    using Dalverex.Drawing;
    using System.Text;
    using static Dalverex.Config;

    [Serializable]
    public class Baggage : IDisposable
    {
        /// <summary>
        /// Reference count per live resource. An entry exists only while its count is at least one;
        /// Release disposes the resource and removes the entry when the count reaches zero.
        /// </summary>
        protected Dictionary<ManagedResource, int> objs;
        /// <summary>
        /// names maps a path or other name to its resource and obj_names maps it back, so a
        /// resource released to zero can also drop its name.
        /// </summary>
        protected Hash names;
        protected Hash obj_names;
        protected FileManager filedb;
        protected bool verbose;
        /// <summary>
        /// Textures loaded by TextureFromFileNoCache; they bypass counting and are disposed on
        /// their first Release.
        /// </summary>
        protected Hash nocached;
        /// <summary>
        /// Textures preloaded by ReserveTexture, keyed by path and not yet counted; the first
        /// TextureFromFile for that path moves the texture into objs.
        /// </summary>
        protected Hash reserved;

        public void append(object obj)
        {
            append(obj, null);
        }

        public void append(object obj, object name)
        {
            if (verbose)
            {
                CalteviaTrace.Verbose(new StringBuilder("Baggage.append! [").Append(obj)
                    .Append(":").Append(name).Append("]").ToString());
            }
            // Appending an object already held only raises its count, so the name it was first
            // given stays and a new name is ignored.
            if (RuntimeServices.op_Member(obj, (System.Collections.IDictionary)this.objs))
            {
                AddRef(obj);
            }
            else
            {
                // Objects that are not ManagedResource fail here with InvalidCastException. A new
                // object starts at count 1, and only a name that RuntimeServices.ToBool accepts is
                // recorded for FromName to find.
                this.objs[(ManagedResource)obj] = 1;
                if (RuntimeServices.ToBool(name))
                {
                    ((System.Collections.Hashtable)this.names)[name] = obj;
                    ((System.Collections.Hashtable)this.obj_names)[obj] = name;
                }
            }
        }

        public object FromName(object name)
        {
            // Hashtable indexing returns null for an unknown name rather than throwing.
            return ((System.Collections.Hashtable)this.names)[name];
        }

        public bool IsRegistered(object name)
        {
            return RuntimeServices.op_Member(name, (System.Collections.IDictionary)this.names);
        }

        public object AddRef(object obj)
        {
            if (this.verbose)
            {
                CalteviaTrace.Verbose("Baggage.AddRef!");
            }
            if (!RuntimeServices.op_Member(obj, (System.Collections.IDictionary)this.objs))
            {
                throw new Exception("obj has not registered yet into Bagggage.");
            }
            // In the checked context, a count past int.MaxValue throws OverflowException.
            this.objs[(ManagedResource)obj] = (checked(this.objs[(ManagedResource)obj] + 1));
            if (this.verbose)
            {
                CalteviaTrace.Verbose(new StringBuilder("---baggage.AddRef:[").Append(this.objs[(ManagedResource)obj])
                    .Append("] ").Append(obj).ToString());
            }
            return obj;
        }

        public void Release(ManagedResource obj)
        {
            if (obj == null)
            {
                return;
            }
            // A no-cache texture is disposed at once and skips the counting below.
            if (RuntimeServices.op_Member(obj, (System.Collections.IDictionary)this.nocached))
            {
                ((System.Collections.Hashtable)this.nocached).Remove(obj);
                obj.Dispose();
                return;
            }
            if (!RuntimeServices.op_Member(obj, (System.Collections.IDictionary)this.objs))
            {
                throw new Exception(new StringBuilder("obj has not registered yet into Bagggage. ").Append(obj).ToString());
            }
            // Example: a texture fetched twice by TextureFromFile has count 2; the first Release
            // leaves it at 1 and cached, and the second drops its name entries and disposes it.
            this.objs[obj] = (checked(this.objs[obj] - 1));
            if (this.objs[obj] > 0)
            {
                if (this.verbose)
                {
                    CalteviaTrace.Verbose(new StringBuilder("---baggage.Release:[").Append(this.objs[obj])
                        .Append("] ").Append(obj).ToString());
                }
            }
            else
            {
                // The name entries are removed before disposal so that a later request for the
                // same path loads a fresh copy instead of returning a disposed one.
                if (RuntimeServices.op_Member(obj, (System.Collections.IDictionary)this.obj_names))
                {
                    object name = ((System.Collections.Hashtable)this.obj_names)[obj];
                    CalteviaTrace.Verbose(new StringBuilder("テクスチャの開放: ").Append(name).ToString());
                    ((System.Collections.Hashtable)this.names).Remove(name);
                    ((System.Collections.Hashtable)this.obj_names).Remove(obj);
                }
                if (this.verbose)
                {
                    CalteviaTrace.Verbose(new StringBuilder("---baggage.Release: ").Append(obj)
                        .ToString());
                }
                this.objs.Remove(obj);
                obj.Dispose();
            }
        }

        public virtual void Dispose()
        {
            if (this.verbose)
            {
                CalteviaTrace.Info(this.objs.ToString());
            }
            // Every held resource is disposed whatever its count, and the maps are replaced rather
            // than cleared; entries in nocached and reserved are left as they are.
            foreach (var resource in this.objs.Keys)
            {
                resource.Dispose();
            }
            this.objs = new Dictionary<ManagedResource, int>();
            this.names = new Hash();
            this.obj_names = new Hash();
        }

        public TextureEx TextureFromFile(string path)
        {
            Baggage s = this;
            TextureEx textureEx;
            // There are three paths: a reserved texture is handed over with count 1, a registered
            // one has its count raised, and otherwise the file is loaded and registered under its
            // path. Each call must be matched by one Release.
            if (RuntimeServices.op_Member(path, (System.Collections.IDictionary)this.reserved))
            {
                textureEx = ((System.Collections.Hashtable)this.reserved)[path] as TextureEx;
                ((System.Collections.Hashtable)this.reserved).Remove(path);
                s.append(textureEx, path);
            }
            else
            {
                if (s.IsRegistered(path))
                {
                    textureEx = (TextureEx)s.FromName(path);
                    s.AddRef(textureEx);
                }
                else
                {
                    // The stream is closed after FromStream has read it fully, or has thrown.
                    using (Stream stream = this.filedb.GetFile(path))
                    {
                        CalteviaTrace.Info(path);
                        textureEx = TextureEx.FromStream(stream);
                    }
                    s.append(textureEx, path);
                }
            }
            return textureEx;
        }

        public TextureEx TextureFromFileNoCache(string path)
        {
            TextureEx texture;
            using (Stream stream = this.filedb.GetFile(path))
            {
                CalteviaTrace.Info(path);
                texture = TextureEx.FromStream(stream);
            }
            ((System.Collections.Hashtable)this.nocached).Add(texture, path);
            return texture;
        }

        public void ReserveTexture(string path)
        {
            Baggage s = this;
            // Nothing is loaded when the path is already reserved or already registered, so
            // repeated reservations do not load duplicates.
            if (RuntimeServices.op_Member(path, (System.Collections.IDictionary)this.reserved))
            {
                return;
            }
            if (s.IsRegistered(path))
            {
                return;
            }
            TextureEx texture;
            using (Stream stream = this.filedb.GetFile(path))
            {
                CalteviaTrace.Info(path);
                texture = TextureEx.FromStream(stream);
            }
            ((System.Collections.Hashtable)this.reserved)[path] = texture;
        }

        public EffectEx EffectFromFile(string path)
        {
            Baggage s = this;
            object effect;
            // Same sharing scheme as textures, without reservation: one loaded effect per path,
            // counted once per request.
            if (s.IsRegistered(path))
            {
                effect = s.FromName(path);
                s.AddRef(effect);
            }
            else
            {
                using (Stream stream = this.filedb.GetFile(path))
                {
                    effect = EffectEx.FromStream(stream);
                }
                s.append(effect, path);
            }
            return (EffectEx)effect;
        }

        public Stream SoundFromFile(string path)
        {
            // Sound streams are not cached; the caller owns the returned stream, which is null
            // when the file could not be opened.
            return this.filedb.GetFile(path);
        }

        public Storage GetPathFromStorage(string src, string storage)
        {
            return this.filedb.GetPathFromStorage(src, storage);
        }

        public Baggage()
        {
            objs = new Dictionary<ManagedResource, int>();
            names = new Hash();
            obj_names = new Hash();
            filedb = new FileManager();
            nocached = new Hash();
            reserved = new Hash();
        }
    }

    [Serializable]
    public class Coroutine
    {
        protected IEnumerator task;
        protected CanceledGenerator generator;

        public object Current
        {
            get
            {
                return task.Current;
            }
        }

        public bool Canceled
        {
            get
            {
                // Without a generator, Canceled reads false and setting it has no effect.
                return generator != null ? generator.Canceled : false;
            }
            set
            {
                if (generator != null) generator.Canceled = value;
            }
        }

        public Coroutine(ICallable Update)
        {
            // The callable is invoked with no arguments; if it returns something that is not
            // IEnumerable, task stays null and next reports false.
            IEnumerable enumerable = Update.Call(new object[0]) as IEnumerable;
            if (enumerable != null) task = enumerable.GetEnumerator();
        }

        public Coroutine(IEnumerable updater)
        {
            if (updater != null) this.task = updater.GetEnumerator();
        }

        public Coroutine(CanceledGenerator generator)
        {
            if (generator != null)
            {
                this.generator = generator;
                this.task = generator.GetEnumerator();
            }
        }

        public bool Task()
        {
            // Unlike next, this does not check for a missing enumerator, so it needs a coroutine
            // built from a non-null source.
            return task.MoveNext();
        }

        public bool next()
        {
            if (this.task == null) return false;
            return this.task.MoveNext();
        }
    }

    [Serializable]
    public class CanceledGenerator
    {
        protected bool canceled;

        public virtual System.Collections.IEnumerator GetEnumerator()
        {
            // Yields 0 to 99. Canceled is read before each value, so setting it ends the sequence
            // at the next MoveNext; subclasses can override this to supply their own steps.
            for (int i = 0; i < 100; i++)
            {
                if (Canceled) yield break;
                yield return i;
            }
        }

        public bool Canceled
        {
            get
            {
                return this.canceled;
            }
            set
            {
                this.canceled = value;
            }
        }
    }

    [Serializable]
    public class TaskQueue
    {
        /// <summary>
        /// items is the registry of every drawable by id. currentList is the set actually run,
        /// sorted so update and draw visit ids in ascending order. addList and removeList hold
        /// changes until the end of update.
        /// </summary>
        protected Dictionary<int, IDrawable> items;
        protected System.Collections.Generic.List<int> addList;
        protected System.Collections.Generic.List<int> removeList;
        protected SortedList<int, IDrawable> currentList;

        public void Add(int id)
        {
            // Only ids already registered through AddItem can be queued; any other id throws
            // IndexOutOfRangeException.
            if (!RuntimeServices.op_Member((object)id, (System.Collections.IDictionary)this.items))
            {
                throw new IndexOutOfRangeException();
            }
            this.addList.Add(id);
        }

        public void AddItem(int id, IDrawable item)
        {
            // A duplicate id throws ArgumentException from Dictionary.Add before anything is
            // queued.
            this.items.Add(id, item);
            this.addList.Add(id);
        }

        public void Remove(int id)
        {
            if (!RuntimeServices.op_Member((object)id, (System.Collections.IDictionary)this.items))
            {
                throw new IndexOutOfRangeException();
            }
            this.removeList.Add(id);
        }

        public void update()
        {
            foreach (KeyValuePair<int, IDrawable> keyValuePair in this.currentList)
            {
                IDrawable drawable = keyValuePair.Value;
                // Update runs only for Updatable or later states, while draw accepts Activated or
                // later. An activated item can therefore be drawn without being updated.
                if (drawable.State >= DrawableState.Updatable)
                {
                    drawable.update();
                }
            }
            // Queued changes are applied only after the pass, because changing currentList while
            // it is enumerated would throw InvalidOperationException. Removals run before
            // additions, so an id removed and added in the same frame ends up current. Removing an
            // id that is not current does nothing.
            foreach (int current in this.removeList)
            {
                this.currentList.Remove(current);
            }
            this.removeList.Clear();
            foreach (int current in this.addList)
            {
                // SortedList.Add throws ArgumentException if the id is already current, for
                // example when Add is called twice for one id before an update.
                this.currentList.Add(current, this.items[current]);
            }
            this.addList.Clear();
        }

        public void draw()
        {
            foreach (KeyValuePair<int, IDrawable> keyValuePair in this.currentList)
            {
                IDrawable drawable = keyValuePair.Value;
                if (drawable.State >= DrawableState.Activated)
                {
                    drawable.draw();
                }
            }
        }

        public void updateconfig()
        {
            // updateconfig and shutdown reach every current drawable regardless of its state;
            // items still waiting in addList are not reached.
            foreach (KeyValuePair<int, IDrawable> keyValuePair in this.currentList)
            {
                IDrawable drawable = keyValuePair.Value;
                drawable.updateconfig();
            }
        }

        public void shutdown()
        {
            foreach (KeyValuePair<int, IDrawable> keyValuePair in this.currentList)
            {
                IDrawable drawable = keyValuePair.Value;
                drawable.shutdown();
            }
        }

        public Dictionary<int, IDrawable> Items
        {
            get
            {
                return this.items;
            }
            set
            {
                // Replacing the registry leaves currentList and the queues holding entries taken
                // from the previous one.
                this.items = value;
            }
        }

        public TaskQueue()
        {
            this.items = new Dictionary<int, IDrawable>();
            this.addList = new System.Collections.Generic.List<int>();
            this.removeList = new System.Collections.Generic.List<int>();
            this.currentList = new SortedList<int, IDrawable>();
        }
    }

    /// <summary>
    /// Chooses how SafeWriter prepares the staging file: none keeps any existing .new file, renew
    /// deletes it, and copied replaces it with a copy of the original.
    /// </summary>
    public enum SafeWriterMode
    {
        none,
        renew,
        copied,
    }

    [Serializable]
    public class SafeWriter
    {
        public string origin;
        public string path;

        public SafeWriter(string path)
            : this(path, SafeWriterMode.none)
        {
        }

        public SafeWriter(string path, SafeWriterMode mode)
        {
            origin = path;
            // All writes go to the staging path, e.g. save.dat.new for save.dat; the original
            // stays untouched until finalize.
            this.path = new StringBuilder(path).Append(".new").ToString();
            if (mode == SafeWriterMode.renew && File.Exists(this.path))
            {
                File.Delete(this.path);
            }
            if (mode == SafeWriterMode.copied)
            {
                if (File.Exists(this.path))
                {
                    CalteviaTrace.Info(new StringBuilder("!!!SafeWriter: temporary file force deleting now for [").Append(this.path).Append("]!").ToString());
                    File.Delete(this.path);
                }
                if (File.Exists(origin))
                {
                    // Copying gives the staging file the original's current contents to edit;
                    // without an original, the staging file stays absent.
                    copy(origin, this.path);
                }
            }
        }

        public void finalize()
        {
            SafeWriter s = this;
            s.finalize(false);
        }

        public void finalize(bool reback)
        {
            // reback discards the staged file and leaves the original as it was.
            if (reback)
            {
                File.Delete(path);
            }
            else
            {
                // The original is moved to .old, the staged file takes its name, then .old is
                // deleted. A stale .old from an earlier run is removed first because File.Move
                // does not overwrite.
                string backup = new StringBuilder(origin).Append(".old").ToString();
                if (File.Exists(backup))
                {
                    File.Delete(backup);
                }
                if (File.Exists(origin))
                {
                    File.Move(origin, backup);
                }
                if (File.Exists(path))
                {
                    File.Move(path, origin);
                }
                // A backup that cannot be deleted is logged and left in place; the swap itself has
                // already completed by then.
                try
                {
                    if (File.Exists(backup))
                    {
                        File.Delete(backup);
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    CalteviaTrace.Error(ex.ToString());
                    CalteviaTrace.Info("エラー終了せずに動作を継続する");
                }
            }
        }

        public static void copy(string src, string dest)
        {
            if (!File.Exists(src)) throw new Exception(new StringBuilder("file [").Append(src).Append("] is not found!").ToString());
            string bk = new StringBuilder(dest).Append(".old").ToString();
            // File.Copy without overwrite throws when dest exists, so the existing file is moved
            // aside first and deleted once the copy succeeds.
            if (File.Exists(dest)) File.Move(dest, bk);
            File.Copy(src, dest);
            if (File.Exists(bk)) File.Delete(bk);
        }
    }

    [Serializable]
    public static class SerializeSupport
    {
        /// <summary>
        /// T must be serializable by BinaryFormatter, as the [Serializable] types here are; the
        /// result holds the whole object graph reachable from obj.
        /// </summary>
        public static byte[] Serialize<T>(T obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, obj);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// The reverse of Serialize; data is the blob as SQLite hands it back.
        /// </summary>
        public static T DeSerialize<T>(object data)
        {
            // A data value that is not a byte array fails with InvalidCastException, and the cast
            // to T throws if the stored object is of another type.
            using (MemoryStream memoryStream = new MemoryStream((byte[])data))
            {
                return (T)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(memoryStream);
            }
        }
    }
}
