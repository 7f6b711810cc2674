using System;
using System.Runtime.Serialization;
using Cyravex.Graph;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Represents an option with the possibility to select / choose the object. It is generally being set into a <see cref="SelectionCategory"/>. An option stands for an alternative in a choice.
    /// </summary>
    [Serializable]
    public class SelectionOption : SelectionNode
    {
        /// <summary>
        /// defines property names of SelectionOption elements
        /// </summary>
        public struct PropertyNames
        {
            /// <summary>
            /// the column in a selection table
            /// </summary>
            public const string TableColumn = "TableColumn";

            /// <summary>
            /// the value used for a filter given by table
            /// </summary>
            public const string TableValue = "TableValue";

            /// <summary>
            /// this the targeted unit of a "SelectionOption"
            /// </summary>
            public const string TargetUnit = "TargetUnit";
        }

        /// <summary>
        /// constant key values of certain properties. Using constant values requires
        /// it being unchanged for being compatible and not using localized values.
        /// </summary>
        /// <note>
        /// Some of the original constant values are incorrectly spelled:
        /// These constants have also to be misspelled if they were before!
        /// </note>
        public struct Keys
        {
            /// <summary>
            /// the path description to the SelectionOption -> SelectionGroup
            /// </summary>
            public const string SelectionGroupTypeId = "CopySelectionOptionPath.SelectionGroupTypeId";

            /// <summary>
            /// the path description to the SelectionOption -> SelectionCategory
            /// </summary>
            public const string SelectionCategoryTypeId = "CopySelectionOptionPath.SelectionCategoryTypeId";

            /// <summary>
            /// the path description to the SelectionOption -> SelectionOption
            /// </summary>
            public const string SelectionOptionTypeId = "CopySelectionOptionPath.SelectionOptionTypeId";

            /// <summary>
            /// the path description to the SelectionOption -> type of evaluation
            /// </summary>
            public const string EvaluationType = "SelectionOptionEvalution.EvaluationType";
          
            /// <summary>
            /// the path description to the SelectionOption -> target of evalutionstype (i.e. selectionOption, ...)
            /// </summary>
            public const string TargetSelectionOptionTypeId = "SelectionOptionEvalution.TargetSelectionOptionTypeId";

            /// <summary>
            /// Value
            /// </summary>
            public const string Value = "Value";
        }

        /// <summary>
        /// constant values of certain properties
        /// </summary>
        public struct Values
        {
            /// <summary>
            /// Defines the values (strings) of the various possibilities for eValuationType
            /// </summary>
            public struct EvaluationType
            {
                /// <summary>
                /// eValuationType:Addition
                /// </summary>
                public const string Addition = "Addition";
            }
        }

        /// <summary>
        /// Creats a new selection option
        /// </summary>
        /// <param name="selectionTypeId">the id of the selection this option belongs to</param>
        public SelectionOption(string selectionTypeId)
            : base(selectionTypeId)
        { }

        /// <summary>
        /// Creats a new selection option
        /// </summary>
        /// <param name="selectionTypeId">the id of the selection this option belongs to</param>
        /// <param name="tableColumn">the corresponding table column</param>
        /// <param name="tableValue">The corresponding table value</param>
        public SelectionOption(string selectionTypeId, string tableColumn, string tableValue)
            : base(selectionTypeId)
        {
            // Both are stored as given, null included. The key TableColumn is the same name
            // SelectionCategory uses.
            TableColumn = tableColumn;
            TableValue = tableValue;
        }

        /// <summary>
        /// is used for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SelectionOption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Gets or sets the included table column
        /// </summary>
        public string TableColumn
        {
            // Reads null when the stored value is not a string.
            get { return this[PropertyNames.TableColumn] as string; }
            set { this[PropertyNames.TableColumn] = value; }
        }
        
        /// <summary>
        /// Gets or sets the included table value
        /// </summary>
        public string TableValue
        {
            get { return this[PropertyNames.TableValue] as string; }
            set { this[PropertyNames.TableValue] = value; }
        }

        /// <summary>
        /// This is the targeted unit of a "SelectionOption"
        /// </summary>
        public Unit TargetUnit
        {
            // Kept by name, since the property bag only holds scalar values.
            get { return this[PropertyNames.TargetUnit] is string name ? Unit.ParseName(name) : null; }
            set { this[PropertyNames.TargetUnit] = value?.Name; }
        }

        /// <see cref="IGraphNode.Clone"/>
        public override object Clone()
        {
            // Only SelectionTypeId passes through the constructor, and TableColumn, TableValue
            // and TargetUnit are left to CopyPropertiesTo.
            var so = new SelectionOption(SelectionTypeId);
            // The literal "Value" equals Keys.Value. The key is checked before removal, so an
            // option without Value clones the same way, and the copy never holds a Value property.
            CopyPropertiesTo(so);
            // because of performance, we don't clone the Value. We don't need this anyway on Cloning
            if (so.ContainsKey("Value"))
                so.RemoveProperty("Value");
            return so;
        }
    }
}
