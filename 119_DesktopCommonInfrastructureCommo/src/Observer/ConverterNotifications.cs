// Notification codes raised on a converter id (frequency converter, motor module), under the names the UI backends register for (missing from the first commit).
namespace Desktop.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Codes that 140's converter change-set observers raise on the converter id.
/// </summary>
public enum ConverterNotifications
{
    /// <summary>The configuration has to be made again (base type, DRIVE-CLiQ connection or articles changed).</summary>
    ConfigurationChanged = 40001,

    /// <summary>A new configuration was asked for.</summary>
    ReloadRequested = 40001,

    /// <summary>The selection the user made changed.</summary>
    UserSelectionUpdated = 40001,

    /// <summary>The need for an Ethernet extension changed with the configuration.</summary>
    NeedsEthernetExtensionChanged = 40001,

    /// <summary>The selected base type changed (SZDomainNotifications.Converter_TypeChanged).</summary>
    ProductChanged = 40003,

    /// <summary>The articles of the configuration were made again.</summary>
    ProductRegenerated = 40005,

    /// <summary>The article information of the converter changed.</summary>
    ArticleInformationChanged = 40005,

    /// <summary>The DRIVE-CLiQ connection of the power supply changed.</summary>
    PsuStateChanged = 40007,

    /// <summary>The dimensioning specifications (pulse frequency, IGBT sizing options) changed.</summary>
    DimensioningSpecificationsChanged = 40006,

    /// <summary>The simple load (overload check and required values) changed.</summary>
    SimpleLoadChanged = 40040,

    /// <summary>The validation state of the converter changed.</summary>
    DimensioningState = 40020,

    /// <summary>The validation state of the configuration changed.</summary>
    ConfigValid = 40020,

    /// <summary>The supply voltage of the frequency converter changed. No observer raises it yet; next free code.</summary>
    SupplyVoltageChanged = 40041,

    // Raised by 140's ConverterChangeSetObserver for every converter kind; the tree gives no number, next free codes.

    /// <summary>The device was renamed: the overview has to be updated.</summary>
    UpdateOverview = 40042,

    /// <summary>The device path changed: the graphics have to be updated.</summary>
    UpdateGraphics = 40043,

    /// <summary>The device path changed: the selection options changed.</summary>
    SelectionOptionsChanged = 40044,

    /// <summary>The product filter settings (select or range criteria) changed.</summary>
    UpdateProductFilterselection = 40045,
}
