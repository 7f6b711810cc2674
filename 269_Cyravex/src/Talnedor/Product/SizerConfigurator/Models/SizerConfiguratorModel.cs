/*
 * Bundles the services that the sizer configurator view model needs into one object, so the module
 * can build it once and hand it over. Every service except the solution graph is set in the
 * constructor and only exposed through read-only properties. The solution graph is resolved lazily
 * from the service locator on first read and then cached, so it does not have to exist when the
 * model is built.
 */
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.IO.Zip;
using Cyravex.ServiceLocation;
using Cyravex.Base.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SizerConfigurator.Models
{
    public class SizerConfiguratorModel
    {
        private readonly IAppSettings _appSetting;
        private readonly IDialogService _dialogService;
        private readonly IIndustryConfigurationService _industryConfigurationService;
        /// <summary>
        /// Not readonly because SolutionGraph fills it on first access; it stays null until then.
        /// </summary>
        private ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IZipService _zipService;
        private readonly IStatisticsService _statisticService;
        public SizerConfiguratorModel(IAppSettings appSetting, IDialogService dialogService, IIndustryConfigurationService industryConfigurationService, IStateMachineClientBusiness stateMachineClientBusiness, IZipService zipService, IStatisticsService statisticService)
        {
            _appSetting = appSetting;
            _dialogService = dialogService;
            _industryConfigurationService = industryConfigurationService;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _zipService = zipService;
            _statisticService = statisticService;
        }

        public IAppSettings AppSetting
        {
            get { return _appSetting; }
        }

        public IDialogService DialogService
        {
            get { return _dialogService; }
        }

        public IIndustryConfigurationService IndustryConfigurationService
        {
            get { return _industryConfigurationService; }
        }

        public ISolutionGraph SolutionGraph
        {
            // The first read resolves the graph from the global service locator and stores it;
            // later reads return the stored instance without another lookup.
            get { return _solutionGraph ?? (_solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>()); }
        }

        public IStateMachineClientBusiness StateMachineClientBusiness
        {
            get { return _stateMachineClientBusiness; }
        }

        public IZipService ZipService
        {
            get { return _zipService; }
        }
        public IStatisticsService StatisticService
        {
            get { return _statisticService; }
        }
    }
}
