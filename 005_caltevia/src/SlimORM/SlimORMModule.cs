/*
 * Reflection helpers that read and write a named public instance field. Integer values that arrive
 * as long are narrowed to int before assignment, so int fields such as id can take database
 * values.
 */
using System.Data;
using System.Runtime.CompilerServices;

using System.Data.SQLite;

using Boo.Lang.Compiler.Ast;
using Boo.Lang;
using Boo.Lang.Runtime;

namespace SlimORM
{
	public sealed class SlimORMModule
	{
		private SlimORMModule ()
		{
		}

		public static void SetFieldValue (object obj, string field, object newval)
		{
			var pinfo = obj.GetType ().GetField (field);
			if (newval.GetType () == typeof(long))
				pinfo.SetValue (obj, RuntimeServices.UnboxInt32 (newval));
			else
				pinfo.SetValue (obj, newval);
		}

		public static object GetFieldValue (object obj, string field)
		{
			var pinfo = obj.GetType ().GetField (field);
			return pinfo.GetValue (obj);
		}
	}
}
