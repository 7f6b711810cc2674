using System;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Selection group whose group type and visibility are kept in the property bag, not in fields.
    /// </summary>
    [Serializable]
    public class SelectionGroup : SelectionNode
    {
        public struct SelectionGroupTypes
        {
            public const string Filter = "Filter";
        }

        public struct VisibilityTypes
        {
            public const string Visible = "Visible";

            /// <summary>
            /// The spelling "UnVisible" is the stored value and has to match exactly wherever it is
            /// compared.
            /// </summary>
            public const string UnVisible = "UnVisible";
        }

        public struct PropertyNames
        {
            public const string SelectionGroupType = "SelectionGroupType";

            public const string Visibility = "Visibility";
        }

        /// <summary>
        /// Visibility is stored as given, with no check against VisibilityTypes.
        /// </summary>
        public SelectionGroup(string selectionTypeId, string selectionGroupType, string visibility) : base(selectionTypeId)
        {
            Type = "SelectionGroup";          // Diesen Wert zurückgeben um dem Web/Server zu zeigen, welche Datei angezogen werden muss.
            SelectionGroupType = selectionGroupType;
            Visibility = visibility;
        }

        public SelectionGroup(string selectionTypeId, string selectionGroupType) : base(selectionTypeId)
        {
            Type = "SelectionGroup";          // Diesen Wert zurückgeben um dem Web/Server zu zeigen, welche Datei angezogen werden muss.
            SelectionGroupType = selectionGroupType;
            Visibility = VisibilityTypes.Visible; //Explizit sichtbar ist eine sichtbare Gruppe.
        }

        /// <summary>
        /// Group type and visibility come back through the base property data; only Type is set
        /// again.
        /// </summary>
        protected SelectionGroup(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Type = "SelectionGroup";          // Diesen Wert zurückgeben um dem Web/Server zu zeigen, welche Datei angezogen werden muss.
        }

        public string SelectionGroupType
        {
            // A missing or non-string value reads as null.
            get { return this["SelectionGroupType"] as string; }
            set { this["SelectionGroupType"] = value; }
        }

        public string Visibility
        {
            get { return this["Visibility"] as string; }
            set { this["Visibility"] = value; }
        }
        
    }
}
