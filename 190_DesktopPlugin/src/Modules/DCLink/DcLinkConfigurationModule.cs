/*
 * Builds the power-configuration page for a DC link group. OnShow rejects a null group, looks up
 * the DC link by its id and resolves the shared services once into locals. Three factories then
 * create a power-grouping controller, an additional-power controller and a power-group service
 * controller, each for that DC link. These controllers, together with the same observer and
 * project, go into a DCLinkConfigurationViewModel, which is initialized before it is returned.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Desktop.DCLink.UI.Backend.DCLinkPower;
using Desktop.DCLink.UI.Frontend.ViewModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.UI.Backend.Suitability;
using Shared.DCLink.ApplicationServices.SS_GetPowerGroupData;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Plugin.Modules.DCLink;

[SuppressMessage("Minor Code Smell", "S101: Type names should comply with a naming convention", Justification = "Compatibility")]
public class DcLinkConfigurationModule : PluginGroupModule
{
    public IInstanceProvider Resolver { get; set; }

    public ISizerGlobalization Globalization { get; set; }

    public override string Category => Desktop.Common.PlugIn.Types.DeviceModuleTypes.DimensioningType;

    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_DcLink_DcLinkPowerConfigurationTitle", true);
    }

    /// <summary>
    /// Empty, so graph changes are not forwarded to the view model from this module.
    /// </summary>
    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        // Unlike the other DC link modules, which let a null id flow into the lookup, this module
        // throws on a null group.
        if (group == null)
        {
            throw new ArgumentNullException(nameof(group));
        }
        var project = Resolver.Resolve<IProject>();

        var dcLink = project.GetDCLinkById(group.Id)!;
        var unitConverter = Resolver.Resolve<IUnitConverter>();
        var powerGroupDataService = Resolver.Resolve<ISS_GetPowerGroupData>();
        var axisDataForDcLinkFactory = Resolver.Resolve<IAxisDataForDcLinkFactory>();
        var converterForDcLinkFactory = Resolver.Resolve<IConverterForDcLinkFactory>();
        var observer = Resolver.Resolve<IChangeObserver>();
        // The logger may be null, because the null-conditional call skips GetLogger when no
        // logging service is resolved. That null is passed on to the service-controller factory.
        var logger = Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller");

        // Each factory is created for a single CreateController call. The same observer instance
        // goes to all three controllers and to the view model.
        var powerGroupingController = new PowerGroupingControllerFactory(observer, unitConverter)
            .CreateController(dcLink);

        var additionalPowerController = new AdditionalPowerControllerFactory(observer, unitConverter)
            .CreateController(dcLink);

        // Only this factory also takes the project, the power-group data service, the per-DC-link
        // axis and converter factories, and the logger.
        var powerGroupServiceController = new PowerGroupServiceControllerFactory(
                observer,
                project,
                unitConverter,
                powerGroupDataService,
                axisDataForDcLinkFactory,
                converterForDcLinkFactory,
                logger)
            .CreateController(dcLink);

        // The view model receives the group id rather than the DC link object, alongside the three
        // controllers built for that DC link.
        var viewModel = new DCLinkConfigurationViewModel(
            observer,
            project,
            group.Id,
            Resolver.Resolve<ISizerDesktopGlobalization>(),
            Resolver.Resolve<ISizerNavigator>(),
            powerGroupingController,
            additionalPowerController,
            powerGroupServiceController
        );

        // Initialization happens only after all three controllers have been injected.
        viewModel.Initialize();

        return viewModel;
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }
}
