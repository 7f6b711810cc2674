// Notification codes raised on a line module id, under the names the UI backends register for (missing from the first commit).
namespace Desktop.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Codes raised on the line module id, numbered like the other converter codes (140's motor module
/// observer, 134's NotificationIds); the ones the tree gives no number for follow them.
/// </summary>
public enum LineModuleNotifications
{
    /// <summary>The configuration has to be made again.</summary>
    LineModule_ModifiedChanged = 40001,

    /// <summary>The device was updated.</summary>
    DeviceUpdated = 40001,

    /// <summary>The selected base type changed.</summary>
    LineModule_SelectedConfigurationChanged = 40003,

    /// <summary>The variant (base type) changed.</summary>
    LineModuleVariantChanged = 40003,

    /// <summary>Articles of the configuration changed.</summary>
    LineModuleAccessoriesChanged = 40005,

    /// <summary>The dimensioning specifications (transformer windings, parallel connections) changed.</summary>
    LineModuleTransformerWindingChanged = 40006,

    /// <summary>The input of the 24 V consumers changed.</summary>
    LineModule24VConsumersInputChanged = 40050,

    /// <summary>The tightening angle of the main screws changed.</summary>
    LineModuleTightenMainScrewAngleChanged = 40051,

    /// <summary>The latest calculated power consumption changed.</summary>
    LineModule_LatestPowerConsumptionChanged = 40052,

    /// <summary>The validation state of the line module changed (the converter validation code, ConverterNotifications.DimensioningState).</summary>
    LineModuleValidationStateChanged = 40020,

    /// <summary>A combi axis assignment was created, removed or changed. The tree gives no number; next free code.</summary>
    LineModuleCombiAssignmentChanged = 40053,

    /// <summary>The combi filter settings changed. The tree gives no number; next free code.</summary>
    LineModuleCombiFilterSettingsChanged = 40054,
}
