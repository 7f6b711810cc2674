/*
 * Builds the configuration view model for a line module device when the host shows this module,
 * and releases it on hide. OnShowViewModel resolves the project, finds the DC link that holds the
 * device and picks the line module whose Id matches the device Id. It bundles resolved services
 * into a DetailsControllerStrategyParameters object and passes that, with further services, to
 * LineModuleConfigurationViewModel, which is initialized and then returned. The DC link found on
 * show stays in _dcLink until OnHideViewModel clears it. PopupService should be assigned before a
 * show, since its current value goes straight into the view model.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Frontend.LineModule.ViewModels;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisAssignmentOrder;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.ApplicationServices.LineModule.SS_GetDimensioningSpecifications;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;

namespace Desktop.Plugin.Modules.LineModule;

public class LineModuleConfigurationModule : DeviceModuleBase
{
    /// <summary>
    /// DC link of the device currently shown; set in OnShowViewModel and reset to null in
    /// OnHideViewModel, so it is null before the first show and after each hide.
    /// </summary>
    private IDCLink? _dcLink;

    /// <summary>
    /// Settable from outside and initialized with null!, so it is non-null only by annotation until
    /// something assigns it.
    /// </summary>
    public ISizerPluginPopUpService PopupService { get; set; } = null!;

    public override string GetTitle(CultureInfo culture)
    {
        // Title text is looked up with the ID_Configure key through the desktop globalization
        // service cast to ISizerGlobalization; the culture argument is not used.
        return ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>()).GetTranslatedText("ID_Configure", true)!;
    }

    public override string Category => DeviceModuleTypes.ConfigurationType;

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        var project = Resolver.Resolve<IProject>();

        // A device without a group yields no view model; null! returns null while satisfying the
        // non-nullable return type.
        if (device.GetGroup() is null)
        {
            return null!;
        }

        // The lookup may give null, which is only checked after the line module search below.
        _dcLink = project.GetDCLinkByDevice(device.Id);
        // The null-conditional calls make lineModule null when there is no DC link or no line
        // module list; Ids are compared ordinally and the first match wins.
        var lineModule = _dcLink?.GetLineModules()?.FirstOrDefault(lm => string.Equals(lm.Id, device.Id));

        // Without a DC link there is nothing to configure, so null is returned instead of a view
        // model.
        if (_dcLink == null)
            return null!;

        // Shared inputs for the details controller strategies: the change observer, this DC link
        // and project, a set of data factories and the globalization service.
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
            (ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>());

        // lineModule is passed with the null-forgiving operator, which only silences the nullable
        // warning; the view model gets whatever the lookup above found.
        var vm = new LineModuleConfigurationViewModel(
            detailsControllerStrategyParameters,
            Resolver.Resolve<IProject>(),
            _dcLink!,
            lineModule!,
            Resolver.Resolve<ISizerNavigator>(),
            Resolver.Resolve<ISizerDesktopGlobalization>(),
            PopupService,
            Resolver.Resolve<ISS_GetLineModuleDetails>(),
            Resolver.Resolve<IDCLinkForLineModuleFactory>(),
            Resolver.Resolve<IConfigHelpDataFactory>(),
            Resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>(),
            Resolver.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
            Resolver.Resolve<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>>(),
            Resolver.Resolve<IDownloadableDatasheet>(),
            Resolver.Resolve<IRepairLineModuleConfigControllerFactory>().Create(lineModule!, new ConfigInput4NoInput()),
            Resolver.Resolve<IFeatureToggleState>(),
            Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"));

        // Initialize runs once here, after construction and before the host receives the view
        // model.
        vm.Initialize();
        return vm;
    }

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        // Shared hide handling is delegated to SizerModuleHelper, then the cached DC link is
        // dropped so the next show looks it up again.
        SizerModuleHelper.HandleOnHide(viewModel);
        _dcLink = null;
    }
}
