namespace Desktop.DQ.UI.Backend.Models;

/// <summary>
/// Tells the mediator which kind of selection produced a notification. Undefined is the default
/// value.
/// </summary>
public enum ConfigurationSelectionType
{
    /// <summary>
    /// Not defined.
    /// </summary>
    Undefined,

    /// <summary>
    /// Port selection e.g. Through <see cref="IDevicePortSelectorController"/>.
    /// </summary>
    PortSelection,

    /// <summary>
    /// Cable stretching and connector selection e.g. Through <see cref="IAdditionalArticleConfiguratorController"/>.
    /// </summary>
    CableConfiguration,

    /// <summary>
    /// Cable selection e.g. <see cref="IDriveCliqController"/>
    /// </summary>
    CableSelection
}
