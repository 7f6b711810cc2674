/*
 * A labelled list of display strings, used as a header row, a table row or a table column.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.Limits.Printing.ValueObjects
{
    public class PropertyObject
    {
        public PropertyObject(string description, IEnumerable<string> values)
        {
            Description = description;
            Values = values;
        }

        public string Description { get; set; }

        public IEnumerable<string> Values { get; set; }
    }
}
