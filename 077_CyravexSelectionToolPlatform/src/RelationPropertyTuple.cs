/*
 * Adds a relation type string to a property tuple. RelationTypes holds the two values, "And" and
 * "Or", that RelationPropertyHelper acts on; any other string is skipped there.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform
{
    public class RelationPropertyTuple : PropertyTuple
    {
        public RelationPropertyTuple(IEnumerable<KeyValuePair<string, object>> properties, string relationType)
            : base(properties)
        {
            RelationType = relationType;
        }

        public string RelationType { get; private set; }

        public struct RelationTypes
        {
            public const string And = "And";
            public const string Or = "Or";
        }
    }
}
