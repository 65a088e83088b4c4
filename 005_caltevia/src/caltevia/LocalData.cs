/*
 * Serializable holders of Boo hashes: LocalData adds a state string that starts at "scenario" and
 * two empty strings, and SharedData keeps separate hashes for lines, ev and variables.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using Boo.Lang;


namespace caltevia
{
	[Serializable]
	public class LocalData:System.Object{
		public Hash lines;
		public Hash variables;
		public String state;
		public String next_scene;
		public String item_selection_end;
		public LocalData(){
			lines=new Hash();
			variables=new Hash();
			state="scenario";
			next_scene="";
			item_selection_end="";
		}
	}
	[Serializable]
	public class SharedData:System.Object{
		public Hash lines;
		public Hash ev;
		public Hash variables;
		public SharedData(){
			lines=new Hash();
			ev=new Hash();
			variables=new Hash();
		}
	}
}//endof namespace
