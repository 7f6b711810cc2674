namespace Siemens.Dalrilin.CPD.Common;


using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;

/// <summary>
/// Interface to the CPD services.
/// </summary>
public interface ICpdService
{
    /// <summary>
    /// Gets or sets the navigator.
    /// </summary>
    INavigator Navigator { get; set; }

    /// <summary>
    /// Gets or sets the text provider.
    /// </summary>
    ITextProvider TextProvider { get; set; }

    /// <summary>
    /// Gets or sets the device provider.
    /// </summary>
    ICpdDataProvider CpdDataProvider { get; set; }

    /// <summary>
    /// Gets or sets the popup service.
    /// </summary>
    IPluginPopupService PopupService { get; set; }

    /// <summary>
    /// Gets or sets the session storage.
    /// </summary>
    IPersistentStorage SessionStorage { get; set; }

    /// <summary>
    /// Gets or sets the disclaimer service.
    /// </summary>
    IDisclaimerService DisclaimerService { get; set; }

    /// <summary>
    /// Gets or sets the sts notification.
    /// </summary>
    INotificationControl StsNotification { get; set; }

    /// <summary>
    /// Gets or sets the status calculation service.
    /// </summary>
    IStatusCalculationService StatusCalculationService { get; set; }

    /// <summary>
    /// Gets or sets the change tracker.
    /// </summary>
    IChangeTracker ChangeTracker { get; set; }

    /// <summary>
    /// Gets or sets the graph.
    /// </summary>
    IReadOnlyGraph Graph { get; set; }

    /// <summary>
    /// Gets or sets the sinamics load helper.
    /// </summary>
    ISinamicsLoadHelper SinamicsLoadHelper { get; set; }

    /// <summary>
    /// Gets the CPD feature service.
    /// </summary>
    ICpdFeatureService FeatureService { get; }

    /// <summary>
    /// Gets the load validator for the current main circuit.
    /// </summary>
    ILoadValidator LoadValidator { get; }

    /// <summary>
    /// Gets the statistics provider.
    /// </summary>
    ICpdStatistics Statistics { get; }

    /// <summary>
    /// Gets or sets the assistant.
    /// </summary>
    ICpdAssistant Assistant { get; set; }
}
