namespace Desktop.Common.UI.Frontend.Models;

/// <summary>
/// Interface for Classes mapping Selectable Cables
/// </summary>
public interface ISelectableCableFilter
{
    /// <summary>
    /// Cable is trailable
    /// </summary>
    bool IsTrailable { get; }

    /// <summary>
    /// Cable connector
    /// </summary>
    string ConnectorText { get; }

    /// <summary>
    /// Cable pre assembling type text
    /// </summary>
    string PreAssemblingTypeText { get; }

    /// <summary>
    /// Orderdata
    /// </summary>
    string OrderNumber { get; }
}
