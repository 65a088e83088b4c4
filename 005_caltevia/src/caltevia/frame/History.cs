/*
 * Maps one backlog entry to the SlimORM table histories, with text columns and the message stored
 * as a serialized blob.
 */
using System;
using dalverex;
using Boo.Lang;
using SlimORM;
using Dalverex;
using Dalverex.Scripting;

namespace caltevia.frame
{
	[Serializable]
	[TableName("histories")]
	public class History : TableBase
	{
		[Field(FieldType.Text)]
		public string speaker;
		[Field(FieldType.Text)]
		public string message;
		[Field(FieldType.Text)]
		public string format;
		[Field(FieldType.Text)]
		public string voice;
		[Field(FieldType.Blob)]
		public object message_p;	// serialized message
		/// <summary>
		/// Has no Field attribute, so it is not stored. HistoryDB fills it from message_p.
		/// </summary>
		public List		message_raw;

		public History()
		{
			speaker = string.Empty;
			message = string.Empty;
			format = string.Empty;
			voice = string.Empty;
		}
	}
}
