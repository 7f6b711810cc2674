/*
 * String constants for XML attribute names, Type and Version, and for values, Solution and
 * Version; the text "Version" appears in both groups.
 */
using System;

namespace Cyravex.Business.SelectionTool.Serialization
{
    public struct Xml
    {
        public struct Attributes
        {
            public const string Type = "Type";

            public const string Version = "Version";
        }

        public struct Values
        {
            public const string Solution = "Solution";

            public const string Version = "Version";
        }
    }
}
