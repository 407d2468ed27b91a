using System;

namespace Dot.StreamObject
{
    /// <summary>
    /// The table and column that a property, or a column of a query, stands for
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string Name { get; set; } = "";
        public string TableName { get; set; } = "";
        public string ColumnName { get; set; } = "";
    }
}
