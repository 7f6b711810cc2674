/*
 * Master view model of the article selector module; it owns one IArticleSelectorPresenter and
 * rebuilds it on every Refresh. Refresh packs the stored services, layout settings and two
 * callbacks into an ArticleSelectorMetaInfos and asks ArticleSelectorPresenterFactory for a
 * presenter. It then refreshes that presenter and announces the change. IsAppModuleUndefine is
 * true while this build runs and false afterwards. Reset forwards to the current presenter, and
 * Dispose releases it together with the business state machine reference.
 */
#region Using

using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ValueObjects;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels;

#endregion

namespace Cyravex.Talnedor.Product.ArticleSelector.ViewModels
{
    public class MasterViewModel : ModuleViewModelBase
    {
        /// <summary>
        /// Module key shared with ArticleSelectorModule for navigation registration and state
        /// filters. It also equals the name of the ArticleSelector property, which Refresh relies
        /// on when it raises PropertyChanged with this constant.
        /// </summary>
        public const string ApplikationModuleName = "ArticleSelector";

        /// <summary>
        /// Not readonly because Dispose clears it.
        /// </summary>
        private IStateMachineClientBusiness _stateMachineBusiness;

        private readonly IStateMachineClientApplication _stateMachineApplication;


        private readonly IIpcService _ipcService;

        private readonly IChangeTrackingService _changeTracking;

        private readonly ICommercialService _commercialService;

        private readonly ILocaleAppComponent _localeAppComponent;

        private readonly IMessenger _messenger;

        private readonly IProductService _productService;

        private readonly ISolutionGraph _solutionGraph;

        private readonly ITextAppComponent _textAppComponent;

        private readonly IStatisticsService _statisticsService;

        private readonly IGroupService _groupService;

        /// <summary>
        /// Starts true, so the module reads as undefined until the first Refresh completes.
        /// </summary>
        private bool _isAppModuleUndefine = true;

        public MasterViewModel(IStateMachineClientBusiness stateMachineBusiness,
        IStateMachineClientApplication stateMachineApplication, IIpcService ipcService,
        IChangeTrackingService changeTracking, ICommercialService commercialService,
            ILocaleAppComponent localeAppComponent, IMessenger messenger,
            IProductService productService, ISolutionGraph solutionGraph, ITextAppComponent textAppComponent,
            IStatisticsService statisticsService, IGroupService groupService)
            : base(ApplikationModuleName)
        {
            _stateMachineBusiness = stateMachineBusiness;
            _stateMachineApplication = stateMachineApplication;
            _ipcService = ipcService;
            _changeTracking = changeTracking;
            _commercialService = commercialService;
            _localeAppComponent = localeAppComponent;
            _messenger = messenger;
            _productService = productService;
            _solutionGraph = solutionGraph;
            _textAppComponent = textAppComponent;
            _statisticsService = statisticsService;
            _groupService = groupService;
        }

        #region Properties

        /// <summary>
        /// Null until the first Refresh and again after Dispose; each Refresh replaces it with a
        /// new presenter from the factory.
        /// </summary>
        public IArticleSelectorPresenter ArticleSelector { get; private set; }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value does not change.
        /// </summary>
        public bool IsAppModuleUndefine
        {
            get
            {
                return _isAppModuleUndefine;
            }
            set
            {
                _isAppModuleUndefine = value;
                RaisePropertyChanged(() => IsAppModuleUndefine);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Calls base.Dispose first, then drops the business state machine and disposes the
        /// presenter; the null-conditional covers a view model that was never refreshed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _stateMachineBusiness = null;
            ArticleSelector?.Dispose();
            ArticleSelector = null;
        }
        /// <summary>
        /// Handed to the presenter as GetArticleSelectorContext. A null or empty device type id
        /// yields null without querying the IPC service; any other id returns that id's IPC type
        /// structure.
        /// </summary>
        private object GetIpcTypeContext(string deviceTypeId)
        {
            if (string.IsNullOrEmpty(deviceTypeId))
                return null;
            return _ipcService.GetIpcTypeStructure(deviceTypeId);
        }

        public override void Refresh()
        {
            base.Refresh();
            IsAppModuleUndefine = true;
            // GetArticleText adapts the (mlfb, culture, device) callback to the product service,
            // which takes only the device's DeviceTypeId; GetArticleSelectorContext points at
            // GetIpcTypeContext.
            var context = new ArticleSelectorMetaInfos
            {
                ChangeTracking = _changeTracking,
                CommercialService = _commercialService,
                GetArticleText =
                    (mlfb, cultureInfo, device) => _productService.GetArticleText(mlfb, cultureInfo, device.DeviceTypeId),
                LocalAppComponent = _localeAppComponent,
                Messenger = _messenger,
                ReadProperties = true,
                IsPriceReadOnly = true,
                ProductService = _productService,
                GroupService = _groupService,
                SolutionGraph = _solutionGraph,
                StateMachineClientApplication = _stateMachineApplication,
                StateMachineClientBusiness = _stateMachineBusiness,
                TextAppComponent = _textAppComponent,
                SummaryHeight = "3*",
                SummaryMinHeight = "30",
                NavigationHeight = "Auto",
                GetArticleSelectorContext = GetIpcTypeContext,
                ShowOrderListButton = true
            };

            // A new presenter is created on every Refresh and refreshed before the notification
            // below, so bindings reacting to it find the presenter already loaded.
            ArticleSelector = ArticleSelectorPresenterFactory.GetArticleSelectorPresenter(context);
            ArticleSelector.Refresh();
            // The constant equals "ArticleSelector", the name of the property assigned just above,
            // so this notifies bindings of the new presenter.
            RaisePropertyChanged(ApplikationModuleName);
            IsAppModuleUndefine = false;
            // Recorded after the view model is marked defined; the returned task is not awaited,
            // so Refresh does not wait for the statistic.
            _statisticsService.RecordAsync(StatisticsEventIds.ArticleSelectorModule);
        }

        #region Overrides

        /// <summary>
        /// Resets the base first, then the presenter; if Refresh never ran, there is no presenter
        /// and only the base reset happens.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            ArticleSelector?.Reset();
        }

        #endregion

        #endregion
    }
}
