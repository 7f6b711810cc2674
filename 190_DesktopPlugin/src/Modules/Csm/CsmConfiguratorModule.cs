/*
 * Builds the view model for a single CSM device. The device id selects the CSM, and the CSM's id
 * selects the DC link it belongs to. Both ids feed two controller strategies, which are combined
 * with services from Resolver into one CsmConfiguratorController. The returned view model wraps
 * that controller and is initialized before it is handed back; on hide, it is passed to the shared
 * SizerModuleHelper routine.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.DCLink.UI.Backend.ControlSupplyModule;
using Desktop.DCLink.UI.Frontend.ViewModels.ControlSupplyModule;
using Desktop.Common.UI.Frontend;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.Csm;

[SuppressMessage("Minor Code Smell", "S101: Type names should comply with a naming convention", Justification = "Compatibility")]
public sealed class CsmConfiguratorModule : DeviceModuleBase
{
    public override string GetTitle(CultureInfo culture)
    {
        // The title is the translated text for a fixed resource key; the culture argument is not
        // consulted.
        return Resolver.Resolve<Desktop.Common.Infrastructure.Globalization.ISizerDesktopGlobalization>().GetTranslatedText("Sizer_ID_SpecialCsmProperties", true);
    }

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        // A null device fails here, before any project lookup reads its id.
        ArgumentNullException.ThrowIfNull(device, nameof(device));
        var project = Resolver.Resolve<IProject>();

        var csm = project.GetCsmById(device.Id);
        // The DC link is looked up by the CSM's own id, so this step depends on the CSM lookup
        // above having returned an instance.
        var dcLink = project.GetDCLinkByCsmId(csm.Id);
        var csmDataController = new CsmDataControllerStrategy(
            dcLink,
            device.Id,
            Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver>(),
            Resolver.Resolve<Desktop.DCLink.Infrastructure.Factories.ICsmDataProviderInputFactory>()
        );
        // The consumer-groups strategy takes only ids, the device id and the DC link id. The data
        // strategy above takes the DC link instance itself.
        var csmConsumerGroupsController = new CsmConsumerGroupsControllerStrategy(
            device.Id,
            dcLink.Id,
            Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver>(),
            Resolver.Resolve<Desktop.DCLink.Infrastructure.Factories.ICsm24VConsumerGroupDataCollector>()
        );
        var csmConfiguratorController = new CsmConfiguratorController(
            csm,
            Resolver.Resolve<Shared.DCLink.ApplicationServices.SS_GetCsmData.ISS_GetCsmData>(),
            csmDataController,
            Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>>(),
            csmConsumerGroupsController,
            Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>()
        );

        var viewModel = new CsmConfiguratorViewModel(csmConfiguratorController);
        // Initialize runs before the view model is returned, so the caller receives it already set
        // up.
        viewModel.Initialize();
        return viewModel;
    }
}
