/*
 * Two IDrawable implementations for the frame loop. LazyDrawable keeps a lock-guarded queue of
 * modifier delegates and runs one of them per ApplyModifier call. It also steps an optional
 * Coroutine once per call_updater under the system's DrawSync lock, and removes itself from
 * system.Actings when that coroutine ends. BaseUpdater polls keyboard and mouse input and resets
 * the click latch in update, and clears the screen to black in draw.
 */
#pragma warning disable 1591

namespace caltevia {
    [System.Serializable]
    public class LazyDrawable : dalverex.IDrawable
    {
        protected CalteviaSystem system;
        protected dalverex.Coroutine updater;
        /// <summary>
        /// Queue of pending modifier delegates. Every access locks on the list object itself, so
        /// AddModifier and ApplyModifier can be called from different threads.
        /// </summary>
        protected global::Boo.Lang.List modifiers_;
        public LazyDrawable(CalteviaSystem system)
        {
            this.modifiers_ = new global::Boo.Lang.List();
            this.system = system;
        }
        public void AddModifier(System.Delegate modifier)
        {
            global::Boo.Lang.List modifiers = this.modifiers_;
            global::System.Threading.Monitor.Enter(modifiers);
            try
            {
                ((global::Boo.Lang.List<object>)this.modifiers_).Add((object)modifier);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(modifiers);
            }
        }
        /// <summary>
        /// Takes at most one modifier per call and reports whether one ran. With an empty queue it
        /// returns false and does nothing. The delegate runs only after the lock is released, so
        /// other threads can keep adding modifiers while it executes.
        /// </summary>
        public virtual bool ApplyModifier()
        {
            global::Boo.Lang.List modifiers_ = this.modifiers_;
            global::System.Threading.Monitor.Enter(modifiers_);
            System.Action<dalverex.IDrawable> item;
            try
            {
                if (((global::Boo.Lang.List<object>)this.modifiers_).Count == 0) return false;
                // Pop(0) takes from the front of the list, so queued modifiers run oldest first.
                item = ((global::Boo.Lang.List<object>)this.modifiers_).Pop(0) as global::System.Action<dalverex.IDrawable>;
            }
            finally
            {
                global::System.Threading.Monitor.Exit(modifiers_);
            }
            item(this);
            return true;
        }
        public virtual void update()
        {

        }
        public virtual void draw()
        {

        }
        public virtual void next_status()
        {

        }
        public virtual void updateconfig()
        {

        }
        public virtual void shutdown()
        {

        }
        /// <summary>
        /// Steps the coroutine once while holding DrawSync, so a step never overlaps drawing.
        /// Returns false when there is no updater or when this step finished it. When it finishes,
        /// the drawable is removed from system.Actings and Updater is cleared, so later calls
        /// return false at once.
        /// </summary>
        public virtual bool call_updater()
        {
            LazyDrawable self = this;
            if (self.Updater == null)
                return false;
            lock (this.system.DrawSync)
            {
                if (!self.Updater.next())
                {
                    this.system.Actings.Remove(this);
                    self.Updater = null;
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Marks the coroutine canceled and then steps it once more, so it can see the flag and end
        /// through call_updater's cleanup.
        /// </summary>
        public virtual void cancel_updater()
        {
            LazyDrawable self = this;
            if (self.Updater == null)
            {
                return;
            }
            self.Updater.Canceled = true;
            this.call_updater();
        }
        public dalverex.Coroutine Updater
        {
          get
          {
            return this.updater;
          }
          set
          {
            this.updater = value;
          }
        }
        public virtual dalverex.DrawableState State
        {
          get
          {
            throw new global::System.NotImplementedException();
          }
          set
          {
            throw new global::System.NotImplementedException();
          }
        }
    }

    [System.Serializable]
    public class BaseUpdater : dalverex.IDrawable
    {
        protected dalverex.DrawableState drawableState;
        protected global::Dalverex.Drawing.ClearRenderSet cc;
        /// <summary>
        /// Starts in the Editable state, with a render set that clears to black.
        /// </summary>
        public BaseUpdater()
        {
            this.drawableState = dalverex.DrawableState.Editable;
            this.cc = new global::Dalverex.Drawing.ClearRenderSet();
            this.cc.ClearColor = global::System.Drawing.Color.Black;
        }
        /// <summary>
        /// Polls keyboard and mouse and resets the shared click latch, so input state read after
        /// this call reflects the current poll.
        /// </summary>
        public virtual void update()
        {
            global::Dalverex.Input.Keyboard.Refresh();
            global::Dalverex.Input.Mouse.Refresh();
            global::dalverex.ClickableSheet.MouseClicked.reset();
        }
        public virtual void draw()
        {
            this.cc.Draw();
        }
        public virtual void next_status()
        {

        }
        public virtual void updateconfig()
        {

        }
        public virtual void shutdown()
        {

        }
        /// <summary>
        /// Has no coroutine to drive, so it always reports that nothing was advanced.
        /// </summary>
        public virtual bool call_updater()
        {
            return false;
        }
        public virtual void cancel_updater()
        {

        }
        public virtual dalverex.DrawableState State
        {
          get
          {
            return this.drawableState;
          }
          set
          {
            this.drawableState = value;
          }
        }
    }
}
