// Missing from the first commit: the content of the Combi selection popup that LineModuleDimSpecsViewModel opens
// (PopupView). It joins the Combi view models that the part holds on one assignment controller; OK stores the
// chosen Combi and its axis assignment on the line module, Cancel and Close leave the line module as it was.
using System.Windows.Input;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels.Combi;

public class PopupViewModel : BindableBase, IViewModel
{
    private readonly AssignmentController _assignmentController;

    public PopupViewModel(DetailsControllerStrategyParameters strategyParameters, IDCLink dcLink, ServiceContainerForCombi services, ISizerLogger logger)
    {
        var productFilterController = new CombiProductFilterController(services.LineModule);
        var dimSpecsController = new CombiDimSpecsController(services.LineModule);
        _assignmentController = new AssignmentController(strategyParameters, productFilterController, dimSpecsController, dcLink,
            services.Project, services.LineModule, services.Globalization, services.LineModuleConfigInputBuilderFactory,
            services.MotorModulePortfolioSelectionSettingsProvider, services.StartConfiguration, services.GetAxisAssignmentOrderService,
            services.GetLineModuleDetails, services.DcLinkVoltageCalculatorFactory, services.LineModuleDataFactory,
            services.MotorModuleDataFactory, services.ConverterDimensioningCalculatorFactory, services.MotorDataForLineModuleFactory,
            services.AxisTransformController, logger);
        BaseTypeListViewModel = new BaseTypeListViewModel(_assignmentController, productFilterController, services.Project, dcLink,
            services.LineModule, services.Globalization, services.StatisticService, services.PluginPopupService, services.FindSuitableLineModules,
            services.LineModuleDataFactory, services.DcLinkForLineModuleFactory, services.NavigationService,
            services.MotorModuleDataForLineModuleCombiFactory, services.MotorModulePortfolioSelectionSettingsProvider,
            services.ConfigInputBuilderFactory, strategyParameters.DimensioningSpecificationsFactory,
            strategyParameters.MotorData4ConverterDimensioningFactory, strategyParameters.MotorModuleDataForCombiFactory,
            services.ModuleNameResolver, services.CpuPulseFrequencyLimitForConverterFactory, dimSpecsController, logger);
        AssignmentViewModel = new AssignmentViewModel(_assignmentController);
        DimSpecsViewModel = new CombiDimSpecsViewModel(dimSpecsController, _assignmentController);
        OkCommand = new DelegateCommand(() => _assignmentController.SaveCombiData());
        CancelCommand = new DelegateCommand(() => { });
    }

    public BaseTypeListViewModel BaseTypeListViewModel { get; }

    public AssignmentViewModel AssignmentViewModel { get; }

    public CombiDimSpecsViewModel DimSpecsViewModel { get; }

    /// <summary>Stores the chosen Combi and its axis assignment on the line module.</summary>
    public ICommand OkCommand { get; }

    /// <summary>Leaves the line module as it was; the popup's temporary choice is dropped with it.</summary>
    public ICommand CancelCommand { get; }

    public void Initialize()
    {
        _assignmentController.Initialize();
        DimSpecsViewModel.Initialize();
        AssignmentViewModel.Initialize();
        BaseTypeListViewModel.Initialize();
    }

    public void Deinitialize()
    {
        BaseTypeListViewModel.Deinitialize();
        AssignmentViewModel.Deinitialize();
        DimSpecsViewModel.Deinitialize();
        _assignmentController.Deinitialize();
        BaseTypeListViewModel.Dispose();
    }
}
