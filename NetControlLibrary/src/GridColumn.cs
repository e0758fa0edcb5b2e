namespace NetControlLibrary
{
    /// <summary>
    /// One column of a metrics grid as a template keeps it in the config: the expression sits in
    /// Tag, and values outside Min..Max are shown in red.
    /// </summary>
    public class GridColumn
    {
        public string ColumnName { get; set; }
        public string DataType { get; set; }
        public string Format { get; set; }
        public string Tag { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
    }
}
