namespace Desktop.DQ.UI.Frontend.Commons.Enums;

/// <summary>
/// Represents the visualization of an endpoint element.
/// </summary>
public enum Visualization
{
    /// <summary>
    /// None marks a model that is kept but not displayed, such as a non-master control unit.
    /// </summary>
    None = 0,
    TopLevel,
    Nested,
}
