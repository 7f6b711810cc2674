using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Describes a limit item as data
    /// </summary>
    public interface ILimitItemData
    {
        /// <summary>
        /// Description of the limit item. Will be displayed in PropertyGrid as description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Flag indicating if the limit item has possible values, which can be chosen of.
        /// </summary>
        bool HasPossibleValues { get; }

        /// <summary>
        /// Flag indicating if the limit item is a table.
        /// </summary>
        bool IsTable { get; }

        /// <summary>
        /// List of key values pair, which specifies the possible values as key and additional text as value.
        /// </summary>
        IEnumerable<KeyValuePair<string, object>> PossibleValues { get; }

        /// <summary>
        /// Name of limit item, will be used as value name in intranet Settings.xml. The value will be displayed in the PropertyGrid.
        /// </summary>
        string SettingName { get; }

        /// <summary>
        /// Topic of limit item. Will be displayed in PropertyGrid as category.
        /// </summary>
        string Topic { get; }
    }
}
