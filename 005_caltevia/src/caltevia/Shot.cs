/*
 * ORM row types for the "scenes" and "shots" tables. A Scene keeps scenario and name text plus a
 * blob of reserved images, and a Shot points to a scene by scene_id, with a line number and blobs
 * for commands and prepared data.
 */
using System;
using dalverex;
using SlimORM;



namespace caltevia
{
	[Serializable]
	[SlimORM.TableName("scenes")]
	public class Scene:SlimORM.TableBase{
		[SlimORM.Field(SlimORM.FieldType.Text)]
		public string scenario;
		[SlimORM.Field(SlimORM.FieldType.Text)]
		public string name;


		[SlimORM.Field(SlimORM.FieldType.Blob)]
		public object reserved_images;
		public Scene(){
			scenario="scenario";
			name="scene_name";
		}
	}
	[Serializable]
	[SlimORM.TableName("shots")]
	public class Shot:SlimORM.TableBase{
		[SlimORM.Field(SlimORM.FieldType.Integer)]
		public int scene_id;
		[SlimORM.Field(SlimORM.FieldType.Integer)]
		public int line;
		[SlimORM.Field(SlimORM.FieldType.Blob)]
		public object commands;
		[SlimORM.Field(SlimORM.FieldType.Blob)]
		public object prepared;
	}//end of class
}//end of namespace
