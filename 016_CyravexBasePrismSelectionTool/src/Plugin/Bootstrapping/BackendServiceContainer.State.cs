// The state of BackendServiceContainer: the services handed to its constructor and the facades it creates on first
// access (this half of the partial class is missing from the first commit).
#nullable enable
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping
{
    using Cyravex.Base.Windows.Prism.Dialogs;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Plugin;
    using Cyravex.Plugin.MotionControl;

    public partial class BackendServiceContainer
    {
        private readonly ITransactionNotificationService _notificationService;
        private readonly IDialogService _dialogService;
        private readonly TstPlugin _pluginInstance;

        private IApplicationSettings? _applicationSettings;
        private IChangeTracker? _changeTracker;
        private IFileExchange? _fileExchange;
        private IMotionControl? _motionControl;
        private IPluginCommandProvider? _pluginCommandProvider;
        private IReporting? _reporting;
        private IStatistics? _statistics;
        private ITechnicalDataProvider? _technicalDataProvider;
        private ITransactionNotification? _transactionNotification;
        private ITranslatorFactory? _translatorFactory;
        private IUserSettings? _userSettings;

        /// <summary>The host's resolver that the plug-in's services come from.</summary>
        public IResolver Resolver { get; }

        /// <summary>Storage of the plug-in for this session only (in memory).</summary>
        public IPersistentStorage SessionStorage { get; }
    }
}
