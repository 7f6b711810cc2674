using System;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Represents one of the selections on the left side of the grid. Users could select more than one option.
    /// </summary>
    [Serializable]
    public class SelectionCategory : SelectionNode
    {
        /// <summary>
        /// Defines the two possible selection type values
        /// </summary>
        public struct SelectionType
        {
            /// <summary>
            /// defines the string value for "Multi"
            /// </summary>
            public const string Multi = "Multi";

            /// <summary>
            /// defines the string value for "Single"
            /// </summary>
            public const string Single = "Single";
        }

        /// <summary>
        /// Defines the two possible values for the <see cref="PropertyNames.OptionType"/> property
        /// </summary>
        public struct OptionTypeValues
        {
            /// <summary>
            /// defines the string value for "AND"
            /// </summary>
            public const string And = "AND";

            /// <summary>
            /// defines the string value for "OR"
            /// </summary>
            public const string Or = "OR";
        }

        /// <summary>
        /// Defines property names of SelectionCategory elements
        /// </summary>
        public struct PropertyNames
        {
            /// <summary>
            /// Which properties could be selected. There could be only one enabled property in selection category. 
            /// </summary>
            public const string OptionType = "OptionType";

            /// <summary>
            /// in many Cases Category have no original TableColumn for filtering.
            /// Which property i should filter like this. must be string
            /// </summary>
            public const string SelectionCategoryType = "SelectionCategoryType";

            /// <summary>
            /// Which column of the Table Filter. optional
            /// </summary>
            public const string TableColumn = "TableColumn";

            /// <summary>
            /// Value Cloneable. if false you could not copy this selection
            /// </summary>
            public const string Cloneable = "Cloneable";
        }

        /// <summary>
        /// Creates a new category
        /// </summary>
        /// <param name="textId">the TextId which should be used (to get the display name and description)</param>
        /// <param name="selectionCategoryType">the value of the SelectionCategoryType property</param>
        /// <param name="tableColumn">the column in a selection table if selection is type AND</param>
        public SelectionCategory(string textId, string selectionCategoryType, string tableColumn = null)
            : this(textId, selectionCategoryType, tableColumn, null)
        {
            // The chained constructor has already set Type and Cloneable to these values. It
            // received a null option type, so OptionType stays unset.
            Type = "SelectionCategory";
            Cloneable = bool.FalseString;
        }

		/// <summary>
		/// Creates a new category
		/// </summary>
		/// <param name="textId">the TextId which should be used (to get the display name and description)</param>
		/// <param name="selectionCategoryType">the value of the SelectionCategoryType property</param>
		/// <param name="tableColumn">the column in a selection table if selection is type AND</param>
		/// <param name="optionType">the value of the OptionType property</param>
		public SelectionCategory(string textId, string selectionCategoryType, string tableColumn, string optionType)
            : base(textId)
        {
			Type = "SelectionCategory";
            // A null category type is stored as an empty string, so this property is not null
            // right after construction.
            SelectionCategoryType = selectionCategoryType ?? "";
            // Optional: null is stored as given.
            TableColumn = tableColumn;
            // Null or empty leaves the OptionType key unwritten. Any other string is stored
            // without a check against OptionTypeValues.
            if (!string.IsNullOrEmpty(optionType))
            {
                OptionType = optionType;
            }
            // Cloneable is kept as text. bool.FalseString gives "False", so a new category may not
            // be copied unless a value is given.
            Cloneable = bool.FalseString;
        }

        /// <summary>
        /// Creates a new category
        /// </summary>
        /// <param name="textId">the TextId which should be used (to get the display name and description)</param>
        /// <param name="selectionCategoryType">the value of the SelectionCategoryType property</param>
        /// <param name="tableColumn">the column in a selection table if selection is type AND</param>
        /// <param name="optionType">the value of the OptionType property</param>
        /// <param name="cloneable">the value of the cloneable property</param>
        public SelectionCategory(string textId, string selectionCategoryType, string tableColumn, string optionType, string cloneable)
            : base(textId)
        {
			Type = "SelectionCategory";
			SelectionCategoryType = selectionCategoryType ?? "";
            TableColumn = tableColumn;
            if (!string.IsNullOrEmpty(optionType))
            {
                OptionType = optionType;
            }
            // A non-empty value is stored verbatim and is not parsed as a boolean. Null or empty
            // falls back to "False".
            Cloneable = !string.IsNullOrEmpty(cloneable) ? cloneable : bool.FalseString;
        }

        /// <summary>
        /// is used for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SelectionCategory(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Which selections are allowed ?
        /// </summary>
        public string OptionType
        {
            // Reads null when the stored value is not a string.
            get { return this[PropertyNames.OptionType] as string; }
            set { this[PropertyNames.OptionType] = value; }
        }

        /// <summary>
        /// Which Property of this selection ? 
        /// </summary>
        public string SelectionCategoryType
        {
            get { return this[PropertyNames.SelectionCategoryType] as string; }
            set { this[PropertyNames.SelectionCategoryType] = value; }
        }

        /// <summary>
        /// the column name in a Table to filter this selection
        /// </summary>
        public string TableColumn
        {
            // This is the same key name that SelectionOption uses for its TableColumn.
            get { return this[PropertyNames.TableColumn] as string; }
            set { this[PropertyNames.TableColumn] = value; }
        }

        /// <summary>
        /// whether this selection may be copied
        /// </summary>
        public string Cloneable
        {
            get { return this[PropertyNames.Cloneable] as string; }
            set { this[PropertyNames.Cloneable] = value; }
        }

        /// <see cref="IGraphNode.Clone"/>
        public override object Clone()
        {
            // SelectionTypeId goes back in as the text id, which the base stores as
            // SelectionTypeId. The constructor reapplies its defaults, so a null category type
            // becomes empty and an empty Cloneable becomes "False". CopyPropertiesTo then copies
            // the rest.
            var sc = new SelectionCategory(SelectionTypeId, SelectionCategoryType,TableColumn, OptionType, Cloneable);
            CopyPropertiesTo(sc);
            return sc;
        }
    }
}
