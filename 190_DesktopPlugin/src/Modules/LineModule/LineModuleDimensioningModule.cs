/*
 * Builds the dimensioning view model for a line module device. OnShowViewModel finds the DC link
 * holding the device and the line module with the same Id, and collects shared services into
 * DetailsControllerStrategyParameters. It also creates a LineModuleProductMigrator from the DC
 * link, the line module, two database adapters and the DC link factory. The parameters, the
 * migrator and a long list of resolved services and factories go into
 * LineModuleDimensioningViewModel, which is initialized and returned. As in the configuration
 * module, _dcLink holds the current DC link from show to hide. PopupService should be assigned
 * before a show, as its value is handed to the view model.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using Desktop.Converter.UI.Frontend.LineModule.ViewModels;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.ApplicationServices.LineModule;
using Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisAssignmentOrder;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.ApplicationServices.LineModule.SS_GetDimensioningSpecifications;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Plugin.Modules.LineModule;

internal class LineModuleDimensioningModule : DeviceModuleBase
{
    /// <summary>
    /// Set on each show and cleared on hide; null outside that span.
    /// </summary>
    private IDCLink? _dcLink;

    /// <summary>
    /// Initialized with null! and filled from outside; passed unchanged to the view model.
    /// </summary>
    public ISizerPluginPopUpService PopupService { get; set; } = null!;

    public IFeatureService FeaturesService { get; set; } = null!;

    public override string GetTitle(CultureInfo culture)
    {
        // Title uses the ID_Dimension text key; the culture argument is not used.
        return ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>()).GetTranslatedText("ID_Dimension", true)!;
    }

    public override string Category => DeviceModuleTypes.DimensioningType;

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        var project = Resolver.Resolve<IProject>();

        // Unlike the configuration module, there is no device group check before this lookup.
        _dcLink = project.GetDCLinkByDevice(device.Id);
        // First line module whose Id equals the device Id by ordinal comparison; null if the DC
        // link or its list is missing or no Id matches.
        var lineModule = _dcLink?.GetLineModules()?.FirstOrDefault(lm => string.Equals(lm.Id, device.Id));

        // A missing DC link is an error here rather than a null view model, so the exception
        // reaches the caller of OnShowViewModel.
        if (_dcLink == null)
            throw new InvalidOperationException("Could not find DC link in project");

        // Same parameter set, in the same order, as the configuration module builds.
        var detailsControllerStrategyParameters = new DetailsControllerStrategyParameters(
            Resolver.Resolve<IChangeObserver>(),
            _dcLink,
            project,
            Resolver.Resolve<ICableDataForLineModuleFactory>(),
            Resolver.Resolve<ILineModuleDataFactory>(),
            Resolver.Resolve<IDCLinkForLineModuleFactory>(),
            Resolver.Resolve<IConfigInputBuilderFactory>(),
            Resolver.Resolve<ILineModuleConfigInputBuilderFactory>(),
            Resolver.Resolve<IDimensioningSpecificationsFactory>(),
            Resolver.Resolve<IMotorModuleDataForLineModuleCombiFactory>(),
            Resolver.Resolve<IMotorData4ConverterDimensioningFactory>(),
            Resolver.Resolve<IMotorModuleDataForCombiFactory>(),
            Resolver.Resolve<ICpuPulseFrequencyLimitForConverterFactory>(),
            (ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>()
        );

        // These two adapters and the factory feed only the product migrator; the view model
        // resolves its own factory instances separately.
        var converterDbAdapter = Resolver.Resolve<IDBAdapterForSysConstr>();
        var dbAdapter = Resolver.Resolve<IDBAdapterForLineModules>();
        var factory = Resolver.Resolve<IDCLinkForLineModuleFactory>();

        // The migrator receives the same DC link and line module instances as the view model, with
        // lineModule passed as found by the lookup.
        var productMigrator = new LineModuleProductMigrator(_dcLink, lineModule!, converterDbAdapter, dbAdapter, factory);

        // Unlike the configuration module, the repair controller factory itself is passed rather
        // than an instance created from it. The logger is the logging service's Controller logger,
        // or null when the logging service resolves to null.
        var vm = new LineModuleDimensioningViewModel
        (
            detailsControllerStrategyParameters,
            project,
            _dcLink,
            lineModule!,
            Resolver.Resolve<ISizerNavigator>(),
            (ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>(),
            Resolver.Resolve<IStatisticService>(),
            Resolver.Resolve<IFeatureToggleState>(),
            PopupService,
            Resolver.Resolve<ISS_FindSuitableLineModules>(),
            Resolver.Resolve<ISS_GetLineModuleDetails>(),
            Resolver.Resolve<IDCLinkForLineModuleFactory>(),
            Resolver.Resolve<ILineModuleDataFactory>(),
            Resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>(),
            Resolver.Resolve<ISizerNavigationService>(),
            Resolver.Resolve<ISizerModuleNameResolver>(),
            Resolver.Resolve<IDownloadableDatasheet>(),
            Resolver.Resolve<ISS_GetProductSeriesFilter>(),
            Resolver.Resolve<IConfigInputBuilderFactory>(),
            Resolver.Resolve<ILineModuleConfigInputBuilderFactory>(),
            Resolver.Resolve<IDcLinkVoltageCalculatorFactory>(),
            Resolver.Resolve<IMotorModuleDataForLineModuleCombiFactory>(),
            Resolver.Resolve<ISS_GetAxisAssignmentOrder>(),
            Resolver.Resolve<IMotorModuleDataFactory>(),
            Resolver.Resolve<IConverterDimensioningCalculatorFactory>(),
            Resolver.Resolve<IMotorDataForLineModuleFactory>(),
            Resolver.Resolve<ICommonAxisTransformController>(),
            Resolver.Resolve<IMotorModulePortfolioSelectionSettingsProvider>(),
            Resolver.Resolve<ICpuPulseFrequencyLimitForConverterFactory>(),
            Resolver.Resolve<IRepairLineModuleConfigControllerFactory>(),
            productMigrator,
            Resolver.Resolve<IServiceBase<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult>>(),
            Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller")
        );

        // Initialize runs before the host receives the view model.
        vm.Initialize();
        return vm;
    }

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        // Shared hide handling, then the cached DC link is dropped so a later show resolves it
        // again.
        SizerModuleHelper.HandleOnHide(viewModel);
        _dcLink = null;
    }
}
