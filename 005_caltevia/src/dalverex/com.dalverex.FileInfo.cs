/*
 * Row type for the v_file_infos table: each record ties a file path to where its bytes sit in an
 * archive (archive name, offset, size), which FileManager uses to open the data.
 */
namespace dalverex {
    using System;
    using Dalverex.Scripting;
    using SlimORM;

    [Serializable]
    [TableName("v_file_infos")]
    public class FileInfo : TableBase {
        [Field(FieldType.Text)]
        public string name;

        [Field(FieldType.Text)]
        public string filepath;

        [Field(FieldType.Integer)]
        public int size;

        [Field(FieldType.Integer)]
        public int offset;

        [Field(FieldType.Integer)]
        public int typeID;

        [Field(FieldType.Integer)]
        public int archiveID;

        [Field(FieldType.Text)]
        public string archive_name;

        [Field(FieldType.Text)]
        public string type;
    }
}
