/*
 * Waits on a movie. wait_movie starts a movie_playing coroutine, steps it once and adds the
 * container to system.Actings. Each update then steps it under system.DrawSync until it ends, at
 * which point the container is removed from Actings and the updater is cleared.
 */
using System;
using Dalverex.Drawing;
namespace caltevia
{
	[Serializable]
	public  class MovieContainer: LazyDrawable
	{
		protected bool Updated;
		protected System.Collections.IEnumerable UpdaterFunc;
		public  MovieContainer(object system): base((caltevia.CalteviaSystem)system)
		{
		}
		public 
		override
		void update()
		{
			this.Updated=false;
			if ( call_updater() )
			{
				this.Updated=true;
			}
		}
		public 
		void wait_movie()
		{
			Updater=new dalverex.Coroutine(new TypicalUpdater.movie_playing(this.system));
			Updater.next();
			system.Actings.Add(this);
		}
		public 
		override
		bool call_updater()
		{
			if ( (Updater is null) ) return false;
			lock (system.DrawSync)
			{
				if ( !Updater.next() )
				{
					Dalverex.Scripting.CalteviaTrace.Verbose( (("self.Updater: StopIteration!")) );
					system.Actings.Remove(this);
					Updater=null;
					return false;
				}
			}
			return true;
		}
	}
}
