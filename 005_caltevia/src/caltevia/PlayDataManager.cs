/*
 * Keeps a play-data SQLite file open through SlimORM and writes save rows into it. The constructor
 * opens the database at the SafeWriter path and leaves a transaction open, so writes batch until
 * commit. save commits, copies the file out and then reopens a transaction. CreateSnap must run
 * before save, because save stores whatever snapshot dumpdata holds. load_and_reset closes
 * everything, copies a save file over the working file, reopens it and returns the snapshot bytes
 * of the last row.
 */
using System;
using System.Data;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using Boo.Lang;
using System.Data.SQLite;
using System.Text;
using dalverex;
using Dalverex.Scripting;
using static Dalverex.Config;
using static Dalverex.Game;
using Dalverex.Tools;
using SlimORM;
namespace caltevia
{
	[Serializable()]
	public class PlayDataManager {
		protected CalteviaSystem system;
		protected bool ontransact;
		protected dalverex.SafeWriter writer;
		protected System.Data.SQLite.SQLiteConnection conn;
		protected object dumpdata;
		protected SlimORM.Cursor cursor;
		public PlayDataManager(object system){
			PlayDataManager self=this;
			this.system = (CalteviaSystem)system;
			ontransact = false;
			writer = new SafeWriter(Dalverex.Config.Base.SaveFolderPath+app.config.PlayDataFile, SafeWriterMode.renew);
			conn = new SQLiteConnection(new StringBuilder("Data Source=").Append(writer.path ).ToString());
			conn .Open();
			cursor = new Cursor(conn);
			// The transaction opens before DeclareTable, so table setup is part of the first
			// batch.
			self.transact();
			cursor.DeclareTable(typeof(caltevia.PlayData));
		}//end of constructor
		
		public void transact(){
			cursor.Execute("BEGIN TRANSACTION");
			ontransact = true;
		}
		public void commit(){
			PlayDataManager self=this;
			self.commit(false);
		}
		
		/// <summary>
		/// Commits only when a transaction was begun. Unless endtrans is true, a new transaction
		/// starts at once, so later writes keep batching.
		/// </summary>
		public void commit(bool endtrans){
			PlayDataManager self=this;
			if (ontransact) {
				cursor.Execute("COMMIT TRANSACTION");
				if (!endtrans) {
					self.transact();
				}
			}
		}//end of method commit
		
		public void finalize(){
			PlayDataManager self=this;
			self.finalize(false);
		}
		/// <summary>
		/// Ends the open transaction for good, then closes the cursor and connection and passes
		/// reback to the writer's finalize. All handles are dropped, so the manager must be
		/// reopened, as load_and_reset does, before further use.
		/// </summary>
		public void finalize(bool reback){
			PlayDataManager self=this;
			self.commit(true);
			cursor.Close();
			conn.Close();
			writer.finalize(reback); 
			conn=null;
			cursor=null;
			writer=null;
			dumpdata=null;
		}
		
		public void CreateSnap()
		{
			SystemData data = system.getmeta();
			dumpdata=dalverex.SerializeSupport.Serialize<SystemData>(data);
		}//end of CreateSnap
		
		public void save(){
			PlayDataManager self=this;
			self.save("",false);
		}
		public void save(string path){
			PlayDataManager self=this;
			self.save(path,false);
		}
		
		/// <summary>
		/// history_id is fixed at 100. With make_thumb, the thumbnail name swaps ".sav" for ".jpg",
		/// so slot1.sav becomes slot1.jpg. In event-CG mode outside trial mode no image is written.
		/// Instead, the file name after the last '/' of the second fore image's source (for example
		/// "ev/ev01.png" gives "ev01.png") is looked up in the reverse CG mapping to fill thumb.
		/// </summary>
		public void save(string path,  bool make_thumb){
			PlayDataManager self=this;
			int history_id=100;
			string summary="";
			if (system.ScenarioManager.Local.state=="map") {
				summary="マップ選択中";
			} else {
				summary=system.MessageFrame.getsummary();
			}
			string title="";
			if (make_thumb) {
				string thumb_file = path.Replace(".sav",".jpg");
				if (System.IO.File.Exists(thumb_file)) {
					System.IO.File.Delete(thumb_file);
				}
				if (!system.ImageFrame.mode_evh || app.config.TrialMode) {
					system.ImageFrame.CreateThumbnail (thumb_file);
				} else {
					var evimg = system.ImageFrame.fore.Images[1] as caltevia.Image.CalteviaImage;
					var src = evimg.src;
					if (src!=null) {
						string ev_path=src.path;

						var src_path=ev_path.Substring(ev_path.LastIndexOf('/')+1);
						var evh = app.config.EventCGMappingReverse;
						if (evh.Contains(src_path) && evh[src_path] as string!="") {
							title = evh[src_path] as string;
						}
					}
				}
			}
			var data=new PlayData();
			data.history_id=history_id;
			data.summary=summary;
			data.scenario=system.ScenarioManager.scn_path;
			data.line=system.ScenarioManager.lastline;
			data.data=dumpdata;
			data.thumb=title;
			cursor.Save(data);
			// Committing before the copy puts the new row into the file on disk, so the copied
			// save holds it. The transaction is reopened afterwards.
			self.commit(true);
			if (!String.IsNullOrEmpty(path)) {
				SafeWriter.copy(writer.path,path);
			}
			self.transact();
			
		}//end of method save
		public byte[] load_and_reset(string path) {
			PlayDataManager self=this;
			self.finalize(true);
			writer=new SafeWriter(Dalverex.Config.Base.SaveFolderPath+app.config.PlayDataFile);
			// Copying the save over the working file means the returned bytes come from that
			// save's last row, which is the SystemData snapshot CreateSnap produced.
			SafeWriter.copy(path,writer.path);
			conn = new SQLiteConnection(new StringBuilder("Data Source=").Append(writer.path ).ToString());
			conn .Open();
			cursor = new Cursor(conn);
			self.transact();
			cursor.DeclareTable(typeof(caltevia.PlayData));
			Query q=new Query(cursor,typeof(caltevia.PlayData));
			
			var saved = q.GetLast() as caltevia.PlayData ;
			return (byte[])saved.data;
		}

		public SlimORM.Cursor Cursor {
			get { return cursor; }
			set { cursor = value; }
		}
	}//end of class PlayDataManager
	[Serializable]
	[SlimORM.TableName("play_datas")]
	public class PlayData : SlimORM.TableBase {
		[SlimORM.Field(SlimORM.FieldType.Text)]
		public string scenario;
		
		[SlimORM.Field(SlimORM.FieldType.Integer)]
		public int line;
		
		[SlimORM.Field(SlimORM.FieldType.Text)]
		public string summary;
		
		[SlimORM.Field(SlimORM.FieldType.Integer)]
		public int history_id;
		
		[SlimORM.Field(SlimORM.FieldType.Blob)]
		public object data;
		[SlimORM.Field(SlimORM.FieldType.Text)]
		public string thumb;
		public PlayData(){
			scenario=":scenario:";
			line=-1;
			summary="";
			history_id=-1;
			thumb=":thumb.jpg:";
		}
	}
	[System.Runtime.CompilerServices.CompilerGlobalScope]
	public static class SavefileModule{
		/// <summary>
		/// Reads the last play_datas row straight from the given file, with no transaction and no
		/// working copy, and closes the connection before returning the row.
		/// </summary>
		public static TableBase  GetSaveHeader(string path){
			System.Data.SQLite.SQLiteConnection conn=new SQLiteConnection(new StringBuilder("Data Source=").Append(path).ToString());
			conn .Open();
			SlimORM.Cursor cursor = new Cursor(conn);
			Query q=new Query(cursor,typeof(caltevia.PlayData));
			SlimORM.TableBase saved = q.GetLast();
			cursor.Close();
			conn.Close();
			return saved; 
		}
	}//end of SavefileModule
}//end of namespace
