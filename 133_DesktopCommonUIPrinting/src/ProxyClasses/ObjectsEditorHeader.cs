namespace Desktop.Common.UI.Printing.ProxyClasses;

/// <summary>
/// Represents a column header of an objects editor, consisting of a name and a symbol.
/// </summary>
public class ObjectsEditorHeader
{
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the symbol.
    /// </summary>
    /// <value>The symbol.</value>
    public string Symbol { get; set; }
}
