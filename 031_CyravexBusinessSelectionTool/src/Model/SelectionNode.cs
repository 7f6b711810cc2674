using System;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// The base class for a selection of the grid (both left and top). It has a SelectionType that identifies the corresponding selection type.
    /// </summary>
    [Serializable]
    public abstract class SelectionNode : Identifiable
    {
        /// <summary>
        /// Defines property names of SelectionNode elements
        /// </summary>
        public struct PropertyNames
        {
            /// <summary>
            /// Each Category have a unique ID
            /// Used for dependencies between selection tiles in the grid.
            /// link between a TileConfAndLayoutService Type and a Selection_...
            /// </summary>
            public const string SelectionTypeId = "SelectionTypeId";
        }

        /// <summary>
        /// Creates a new selection node
        /// </summary>
        /// <param name="selectionTypeId">the id which identifies which selection is being used in the grid tile</param>
        protected SelectionNode(string selectionTypeId)
        {
            // Stored in the property bag under SelectionTypeId. SelectionCategory passes its text
            // id here, so both end up under the same key. Null is not checked.
            SelectionTypeId = selectionTypeId;
        }

        /// <summary>
        /// This constructor is used for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SelectionNode(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Each Category have a unique ID
        /// </summary>
        public string SelectionTypeId
        {
            // A value that is not a string reads as null.
            get { return this[PropertyNames.SelectionTypeId] as string; }
            set { this[PropertyNames.SelectionTypeId] = value; }
        }
    }
}
