/*
 * Maps classes to SQLite tables by reflection. A class marked with TableName, or named by
 * convention, contributes its Field-tagged fields to a TableSchema. That schema is built once per
 * type and cached in a static Boo hash. Its InitialSchema is a CREATE TABLE statement. TableBase
 * gives every row type an integer id, which InitialSchema writes as the primary key and
 * GetFieldsOfTable leaves out of the field list.
 */
namespace SlimORM {
    using System;
    using System.Data.SQLite;
    using System.Text;
    using Boo.Lang;
    using Boo.Lang.Runtime;
    using System.Linq;
    using System.Reflection;
    using Dalverex;
    using Dalverex.Scripting;

    [Serializable]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
    public class TableNameAttribute : Attribute {
        /// <summary>
        /// Used verbatim as the table name; when the attribute is present, the naming convention in
        /// GetTableName is skipped.
        /// </summary>
        public string name;
        public string affiliation;

        public TableNameAttribute(string name) {
            this.name = name;
        }
    }

    [Serializable]
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class FieldAttribute : Attribute {
        public FieldType FieldType;
        public FieldAttribute(FieldType fieldType) {
            this.FieldType = fieldType;
        }
    }

    [Serializable]
    public class TableBase {
        /// <summary>
        /// Every row type inherits this field. GetFieldsOfTable finds it through reflection and
        /// drops it, so it is written only once, as the primary key.
        /// </summary>
        [Field(FieldType.Integer)]
        public int id;

        public int Id {
            get {
                return id;
            }
            set {
                id = value;
            }
        }
    }

    [Serializable]
    public class FieldSchema {
        protected string name;
        protected FieldType fieldType;

        /// <summary>
        /// Renders one column definition, such as "size INTEGER", in the form InitialSchema joins
        /// into the statement.
        /// </summary>
        public override string ToString() {
            return new StringBuilder().Append(name).Append(" ").Append(fieldType.ToString().ToUpper()).ToString();
        }

        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        public FieldType FieldType {
            get {
                return fieldType;
            }
            set {
                fieldType = value;
            }
        }
    }

    [Serializable]
    public class TableSchema {
        protected static Boo.Lang.Hash schemas = new Boo.Lang.Hash();
        public string name;
        public List<FieldSchema> fields;

        public static TableSchema GetSchema(System.Type table) {
            // Schemas are built once per type and later calls get the cached object, so the
            // reflection in the constructor runs only on the first request.
            if (RuntimeServices.op_Member(table, (System.Collections.IDictionary)schemas)) {
                return schemas[table] as TableSchema;
            } else {
                TableSchema ts = new TableSchema(table);
                schemas[table] = ts;
                return ts;
            }
        }

        public TableSchema(System.Type table) {
            TableSchema self = this;
            name = self.GetTableName(table);
            fields = self.GetFieldsOfTable(table);
        }

        public string GetTableName(System.Type table) {
            // TableName allows multiple use, so a type carrying more than one makes
            // GetCustomAttribute throw AmbiguousMatchException.
            TableNameAttribute att = (TableNameAttribute)table.GetCustomAttribute(typeof(TableNameAttribute));
            if (att != null) {
                return att.name;
            } else {
                // Convention: the simple type name, lower-cased with an "s" appended, so a class
                // Dalverex.Player maps to "players".
                name = table.ToString();
                name = name.Substring(name.LastIndexOf(".") + 1);
                return name.ToLower() + "s";
            }
        }

        public List<FieldSchema> GetFieldsOfTable(System.Type table) {
            List<FieldSchema> fields = new List<FieldSchema>();
            // Public fields of base classes are included, which is how TableBase.id reaches the
            // loop; only fields tagged with Field become columns.
            FieldInfo[] mem = table.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            for (var i = 0; i < mem.Length; ++i) {
                FieldAttribute att = (FieldAttribute)mem[i].GetCustomAttribute(typeof(FieldAttribute));
                if (att == null) continue;
                if (mem[i].Name != "id") {
                    fields.Add(new FieldSchema { Name = mem[i].Name, FieldType = att.FieldType });
                }
            }
            return fields;
        }

        public string InitialSchema {
            get {
                // With no other fields the primary key column stands alone.
                string schemaSpec = "id INTEGER PRIMARY KEY" + (fields.Count > 0 ? ", " + fields.Join(", ") : "");
                // For FileInfo this gives "CREATE TABLE IF NOT EXISTS v_file_infos (id INTEGER
                // PRIMARY KEY, name TEXT, filepath TEXT, ...)", with columns in the order
                // reflection returned the fields.
                return new StringBuilder("CREATE TABLE IF NOT EXISTS ").Append(name).Append(" (").Append(schemaSpec).Append(")").ToString();
            }
        }
    }
}
