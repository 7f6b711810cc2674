/*
 * Bundles the services a CPD component needs into one ICpdService object so they can be passed
 * around together. The full constructor copies each argument into its matching property. The
 * parameterless one leaves every property null so they can be assigned later.
 */
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common.Models;

/// <summary>
/// Holds all available CpdServices
/// </summary>
public class CpdService : ICpdService
{
    public INavigator Navigator { get; set; }

    public ITextProvider TextProvider { get; set; }

    public ICpdDataProvider CpdDataProvider { get; set; }

    public ILoadValidator LoadValidator { get; set; }

    public IPluginPopupService PopupService { get; set; }

    public IPersistentStorage SessionStorage { get; set; }

    public IDisclaimerService DisclaimerService { get; set; }

    /// <summary>
    /// This property is get-only, so only the full constructor can set it. An instance built with
    /// the parameterless constructor keeps it null for good.
    /// </summary>
    public ICpdFeatureService FeatureService { get; }

    public INotificationControl StsNotification { get; set; }

    public IStatusCalculationService StatusCalculationService { get; set; }

    public IChangeTracker ChangeTracker { get; set; }

    public IReadOnlyGraph Graph { get; set; }

    public ISinamicsLoadHelper SinamicsLoadHelper { get; set; }

    public ICpdStatistics Statistics { get; set; }

    public ICpdAssistant Assistant { get; set; }

    /// <summary>
    /// Every settable service can be filled in afterwards through its property, but FeatureService
    /// cannot.
    /// </summary>
    public CpdService()
    {
    }

    /// <summary>
    /// Arguments are stored exactly as given, including nulls; nothing is checked or created here.
    /// </summary>
    public CpdService(INavigator navigator, ITextProvider textProvider, ICpdDataProvider cpdDataProvider, ILoadValidator loadValidator, IPluginPopupService popupService, IDisclaimerService disclaimerService, ICpdFeatureService featureService, IPersistentStorage sessionStorage, INotificationControl notificationControl, IChangeTracker changeTracker, IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, ISinamicsLoadHelper sinamicsLoadHelper, ICpdStatistics statistics, ICpdAssistant assistant)
    {
        StsNotification = notificationControl;
        Navigator = navigator;
        TextProvider = textProvider;
        CpdDataProvider = cpdDataProvider;
        LoadValidator = loadValidator;
        PopupService = popupService;
        DisclaimerService = disclaimerService;
        FeatureService = featureService;
        SessionStorage = sessionStorage;
        ChangeTracker = changeTracker;
        StatusCalculationService = statusCalculationService;
        Graph = graph;
        SinamicsLoadHelper = sinamicsLoadHelper;
        Statistics = statistics;
        Assistant = assistant;
    }
}
