/*
 * Serializable snapshot of runtime parts as hashes, a list and strings. PlayDataManager.CreateSnap
 * serializes one from system.getmeta() for a save row's blob.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using Boo.Lang;
using System.Data.SQLite;
using dalverex;
using static Dalverex.Game;

namespace caltevia
{
	[Serializable]
	public class SystemData{
		public Hash scenarioManager;
		public Hash messageFrame;
		public Hash selective;
		public string voice;
		public List se;
		public string bgm;
		public Hash imageFrame;
		public SystemData(){
		}
	}
}//endof namespace
