namespace SlimORM {
    /// <summary>
    /// Column type of a table field; the upper-cased name is the SQL type in CREATE TABLE.
    /// </summary>
    public enum FieldType {
        Integer,
        Text,
        Blob
    }
}
