/*
 * One named limit for printing: its localized description and the property entries built from its
 * table.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.Limits.Printing.ValueObjects
{
    public class LimitsObject
    {
        public LimitsObject(string description, IEnumerable<PropertyObject> innerLimits)
        {
            Description = description;
            InnerLimitsObjects = innerLimits;
        }

        public string Description { get; set; }

        public IEnumerable<PropertyObject> InnerLimitsObjects { get; set; }
    }
}
