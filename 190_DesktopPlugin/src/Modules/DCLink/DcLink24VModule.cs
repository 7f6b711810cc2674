/*
 * Supplies the 24 V page for a DC link group, visible only when the group reports itself as a
 * multi-axis DC link. OnShow looks up the DC link by the group id and builds two child view models
 * from it, a sidebar and a dimension view, each on its own controller. It then combines them with
 * a navigator into one DcLink24VViewModel, which is initialized before it is returned. Every
 * dependency comes from the Resolver property, so that property must be set before GetTitle or
 * OnShow is called.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Desktop.DCLink.UI.Backend.DcLink24V;
using Desktop.DCLink.UI.Frontend.ViewModels.DcLink24V;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Frontend;

namespace Desktop.Plugin.Modules.DCLink;

[SuppressMessage("Minor Code Smell", "S101: Type names should comply with a naming convention", Justification = "Compatibility")]
public sealed class DcLink24VModule : PluginGroupModule
{
    /// <summary>
    /// Assigned from outside; GetTitle, OnShow and both factory helpers dereference it without a
    /// null check.
    /// </summary>
    public IInstanceProvider Resolver { get; set; }

    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("Sizer_ID_DcLink_DcLink24VTitle", true);
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return group.IsMultiAxisDcLink();
    }

    /// <summary>
    /// Left empty, so changes in the graph are not forwarded to the view model by this module and
    /// the page is not rebuilt on change.
    /// </summary>
    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        var project = Resolver.Resolve<IProject>();
        // A null group yields a null id through the null-conditional cast, and that null id is
        // passed on to the lookup. The null-forgiving operator only silences the compiler and adds
        // no runtime check.
        var dcLink = project.GetDCLinkById((string)group?.Id)!;

        // Sidebar and dimension view models are built first because the combined view model takes
        // them as constructor arguments.
        var sidebarViewModel = CreateSidebarViewModel(dcLink!);
        var dimensionViewModel = CreateDimensionViewModel(dcLink!);

        var viewModel = new DcLink24VViewModel(dcLink, Resolver.Resolve<ISizerNavigator>(), sidebarViewModel, dimensionViewModel);
        viewModel.Initialize();
        return viewModel;
    }

    private DimensionViewModel CreateDimensionViewModel(Shared.DCLink.Infrastructure.Adapter.Interfaces.IDCLink dcLink)
    {
        // This data-controller strategy is shared. It is passed to the state machine below as its
        // strategy and again directly to DcLink24VController, so both work with the same instance.
        var dataController = new GetDcLink24VViewDataControllerStrategy(
            Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver>(),
            Resolver.Resolve<Desktop.DCLink.Infrastructure.Factories.IArrangementInputCollector>(),
            dcLink);
        // The state machine is typed on the view-data service interface together with its input
        // and result types, and it receives the resolved service of exactly that interface plus a
        // logger.
        var stateMachine = new Desktop.Common.UI.Backend.Controller.ControllerStateMachine<
            Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataResult>,
            Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataInput,
            Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataResult>(
            Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataResult>>(),
            dataController,
            Resolver.Resolve<ISizerLogger>());
        // Besides the shared strategy and the state machine, this controller receives two more
        // services, one that creates 24 V groups and one that creates consumer groups for 24 V
        // bridges.
        var getDcLink24VViewDataController = new DcLink24VController(
            dcLink,
            dataController,
            stateMachine,
            Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups.Create24VGroupsInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups.Create24VGroupsResult>>(),
            Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges.CreateConsumerGroupsFor24VBridgesInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges.CreateConsumerGroupsFor24VBridgesResult>>()
        );

        // The dimension view model gets only the controller plus globalization and pop-up
        // services. It does not get the DC link directly.
        return new DimensionViewModel(
            Resolver.Resolve<ISizerGlobalization>(),
            getDcLink24VViewDataController,
            Resolver.Resolve<Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService>()
        );
    }

    private SidebarViewModel CreateSidebarViewModel(Shared.DCLink.Infrastructure.Adapter.Interfaces.IDCLink dcLink)
    {
        // The sidebar controller resolves both consumer-group data collectors, the DC link one and
        // the CSM one, alongside a device-details service and the suitability detail factory.
        var sidebarController = new SidebarController(
            dcLink,
            Resolver.Resolve<Shared.Common.UI.Backend.Suitability.ISuitabilityDetailFactory>(),
            Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver>(),
            Resolver.Resolve<ISizerGlobalization>(),
            Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails.GetDeviceDetailsInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails.GetDeviceDetailsResult>>(),
            Resolver.Resolve<Desktop.DCLink.Infrastructure.Factories.IDcLink24VConsumerGroupDataCollector>(),
            Resolver.Resolve<Desktop.DCLink.Infrastructure.Factories.ICsm24VConsumerGroupDataCollector>());

        // The sidebar view model adds the downloadable-datasheet service to the controller built
        // above.
        return new SidebarViewModel(
            sidebarController,
            Resolver.Resolve<Desktop.Common.Infrastructure.Commons.DownloadableDatasheet.IDownloadableDatasheet>()
        );
    }
}
