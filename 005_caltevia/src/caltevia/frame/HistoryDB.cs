/*
 * Keeps the message backlog both in memory and in the histories table behind the play-data cursor.
 * Construction loads every stored row, append writes a row and adds it to the list, and Clear
 * empties only the in-memory list.
 */
using System;
using dalverex;
using Boo.Lang;
using SlimORM;
using Dalverex;

namespace caltevia.frame
{
	[Serializable]
	public class HistoryDB
	{
		protected CalteviaSystem system;
		protected Cursor cursor;
		protected List<History> messages;
		
		public HistoryDB(CalteviaSystem system)
		{
			messages = new List<History>();
			this.system = system;
			ConnectCursor();
			cursor.DeclareTable(typeof(History));
			Query q = new Query(cursor, typeof(History));
			foreach (History h in q.GetAll()) {
				// Rebuilds message_raw from the blob, since it has no column of its own.
				h.message_raw = SerializeSupport.DeSerialize<List>(h.message_p);
				messages.Add(h);
			}
			if (messages.Count > 0) {
				// Boo lists count negative indexes from the end, so this drops the last loaded
				// entry.
				messages.RemoveAt(-1);
			}
		}
		
		public void append(object message, string format, string speaker, string voice)
		{
			byte[] serialized = SerializeSupport.Serialize(message);
			
			History history = new History();
			history.message = strip((List)message);
			history.message_p = serialized;
			history.format = format;
			history.speaker = speaker;
			history.voice = voice;
			history.message_raw = (List)message;
			
			cursor.SaveNew(history);
			messages.Add(history);
		}
		
		public void Clear()
		{
			messages = new List<History>();
		}
		
		public static string strip(List messages)
		{
			string ret = string.Empty;
			// Each element must itself be a list whose first item is its text, so [["Hi,
			// "],["there"]] gives "Hi, there".
			foreach (List message in messages) {
				string s = message[0] as string;
				ret = Boo.Lang.Runtime.RuntimeServices.op_Addition(ret, s);
			}
			return ret;
		}
		
		public void ConnectCursor() 
		{
			cursor = system.PlayData.Cursor;
		}
		
		public void finalize()
		{
		}
		
		public List<History> Messages {
			get { return messages; }
			set { messages = value; }
		}
		
	}
}
