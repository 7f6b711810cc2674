/*
 * Holds the project, the line module and every service and factory used by the combi line-module
 * view-model code, bundled as a single object. The constructor takes 27 arguments and copies each
 * one into the property of the same meaning, without null checks. Project and LineModule have
 * public setters and can be replaced after construction. All other properties are get-only and
 * stay fixed for the container's lifetime.
 */
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisAssignmentOrder;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels.Combi;

/// <summary>
/// Plain holder with no behaviour. Whoever builds it must supply every dependency, since nothing
/// here creates or validates them.
/// </summary>
public class ServiceContainerForCombi
{
    /// <summary>
    /// Settable, so code holding this container can point it at a different project, and later
    /// readers see the new value.
    /// </summary>
    public IProject Project { get; set; }

    /// <summary>
    /// Settable for the same reason as Project. Each reader gets whichever line module was assigned
    /// last.
    /// </summary>
    public ILineModule LineModule { get; set; }

    /// <summary>
    /// Get-only from here on: assigned once in the constructor and never changed by this class.
    /// </summary>
    public IChangeObserver ChangeObserver { get; }

    public ISizerNavigator SizerNavigator { get; }

    public ISizerGlobalization Globalization { get; }

    public ISizerNavigationService NavigationService { get; }

    public ISizerPluginPopUpService PluginPopupService { get; }

    public ISizerModuleNameResolver ModuleNameResolver { get; }

    public IStatisticService StatisticService { get; }

    public IDownloadableDatasheet DownloadableDatasheetLink { get; }

    /// <summary>
    /// Start-configuration service, typed by its input and result, not by a dedicated interface
    /// like the other services.
    /// </summary>
    public IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfiguration { get; }

    /// <summary>
    /// The product-series filter, suitable line-module search, line-module details and axis
    /// assignment order services are stored as passed in.
    /// </summary>
    public ISS_GetProductSeriesFilter SeriesFilterService { get; }

    public ISS_FindSuitableLineModules FindSuitableLineModules { get; }

    public ISS_GetLineModuleDetails GetLineModuleDetails { get; }

    public ISS_GetAxisAssignmentOrder GetAxisAssignmentOrderService { get; }

    /// <summary>
    /// The builder and data factories from here down are stored as given. The container does not
    /// call any of them itself.
    /// </summary>
    public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

    public ILineModuleConfigInputBuilderFactory LineModuleConfigInputBuilderFactory { get; }

    public IDCLinkForLineModuleFactory DcLinkForLineModuleFactory { get; }

    public ILineModuleDataFactory LineModuleDataFactory { get; }

    public IDcLinkVoltageCalculatorFactory DcLinkVoltageCalculatorFactory { get; }

    public IMotorModuleDataForLineModuleCombiFactory MotorModuleDataForLineModuleCombiFactory { get; }

    public IMotorModuleDataFactory MotorModuleDataFactory { get; }

    public IConverterDimensioningCalculatorFactory ConverterDimensioningCalculatorFactory { get; }

    public IMotorDataForLineModuleFactory MotorDataForLineModuleFactory { get; }

    /// <summary>
    /// In the constructor this parameter comes after the portfolio settings provider, so positional
    /// callers must follow the parameter order, not the property order.
    /// </summary>
    public ICommonAxisTransformController AxisTransformController { get; }

    public IMotorModulePortfolioSelectionSettingsProvider MotorModulePortfolioSelectionSettingsProvider { get; }

    public ICpuPulseFrequencyLimitForConverterFactory CpuPulseFrequencyLimitForConverterFactory { get; }

    /// <summary>
    /// Every argument is stored as given. A null argument is kept and only shows up when some
    /// reader uses that property.
    /// </summary>
    public ServiceContainerForCombi(IProject project, ILineModule lineModule, IChangeObserver changeObserver, ISizerNavigator sizerNavigator, ISizerGlobalization globalization, ISizerNavigationService navigationService, ISizerPluginPopUpService pluginPopupService, ISizerModuleNameResolver moduleNameResolver, IStatisticService statisticService, IDownloadableDatasheet downloadableDatasheetLink, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration, ISS_GetProductSeriesFilter seriesFilterService, ISS_FindSuitableLineModules findSuitableLineModules, ISS_GetLineModuleDetails getLineModuleDetails, ISS_GetAxisAssignmentOrder getAxisAssignmentOrderService, IConfigInputBuilderFactory configInputBuilderFactory, ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory, IDCLinkForLineModuleFactory dcLinkForLineModuleFactory, ILineModuleDataFactory lineModuleDataFactory, IDcLinkVoltageCalculatorFactory dcLinkVoltageCalculatorFactory, IMotorModuleDataForLineModuleCombiFactory motorModuleDataForLineModuleCombiFactory, IMotorModuleDataFactory motorModuleDataFactory, IConverterDimensioningCalculatorFactory converterDimensioningCalculatorFactory, IMotorDataForLineModuleFactory motorDataForLineModuleFactory, IMotorModulePortfolioSelectionSettingsProvider motorModulePortfolioSelectionSettingsProvider, ICommonAxisTransformController axisTransformController, ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory)
    {
        // Assignments follow the parameter order one for one, which makes a missed or swapped
        // argument easy to spot when a dependency is added.
        Project = project;
        LineModule = lineModule;
        ChangeObserver = changeObserver;
        SizerNavigator = sizerNavigator;
        Globalization = globalization;
        NavigationService = navigationService;
        PluginPopupService = pluginPopupService;
        ModuleNameResolver = moduleNameResolver;
        StatisticService = statisticService;
        DownloadableDatasheetLink = downloadableDatasheetLink;
        StartConfiguration = startConfiguration;
        SeriesFilterService = seriesFilterService;
        FindSuitableLineModules = findSuitableLineModules;
        GetLineModuleDetails = getLineModuleDetails;
        GetAxisAssignmentOrderService = getAxisAssignmentOrderService;
        ConfigInputBuilderFactory = configInputBuilderFactory;
        LineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
        DcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
        LineModuleDataFactory = lineModuleDataFactory;
        DcLinkVoltageCalculatorFactory = dcLinkVoltageCalculatorFactory;
        MotorModuleDataForLineModuleCombiFactory = motorModuleDataForLineModuleCombiFactory;
        MotorModuleDataFactory = motorModuleDataFactory;
        ConverterDimensioningCalculatorFactory = converterDimensioningCalculatorFactory;
        MotorDataForLineModuleFactory = motorDataForLineModuleFactory;
        // Assigned in parameter order, after the portfolio settings provider, even though the
        // property is declared before it.
        AxisTransformController = axisTransformController;
        MotorModulePortfolioSelectionSettingsProvider = motorModulePortfolioSelectionSettingsProvider;
        CpuPulseFrequencyLimitForConverterFactory = cpuPulseFrequencyLimitForConverterFactory;
    }
}
