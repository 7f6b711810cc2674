namespace Desktop.Common.UI.Frontend.Views;

/// <summary>
/// Interface to receive message about changes in the expanded state.
/// </summary>
public interface IExpandableView
{
    /// <summary>
    /// Indicates whether the expander is expanded. 
    /// </summary>
    /// <value> True if expanded. </value>
    bool IsExpanded { get; set; }

    /// <summary>
    /// Raised when IsExpanded changes, so listeners can react without polling the property.
    /// </summary>
    event EventHandler IsExpandedChanged;
}
