/*
 * Supplies the cable-connection page for a single axis. GetTitle translates a fixed resource key.
 * OnShow treats the group's id as an axis id and builds one axis cable controller, one power
 * selection controller and five signal selection controllers for that axis. It then nests the
 * resulting view model in a scroll viewer and a navigation container. Every service comes through
 * Resolver, so that property has to be set before GetTitle or OnShow runs.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Cable.UI.Frontend.Common;
using Desktop.Cable.UI.Frontend.ViewModels;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Plugin.Modules.Axis
{
    public class AxisCableConnectionModule : PluginGroupModule
    {
        public IInstanceProvider Resolver { get; set; }
        public ISizerNavigationService NavigationService { get; set; }
        public IReadOnlyGraph Graph { get; set; }
        public ISizerPluginPopUpService PopupService { get; set; }
        public ISizerGlobalization Globalization { get; set; }
        public override string Category => DeviceModuleTypes.AxisCableConnectionType;

        public override string GetTitle(CultureInfo culture)
        {
            // The globalization service is resolved again on every call, and the fixed key is
            // translated through it.
            const string sizerResourceStringKey = "ID_AxisCableOverview";
            var translatedValue =
                Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText(sizerResourceStringKey);
            return translatedValue;
        }

        /// <summary>
        /// Graph change sets get no handling, so nothing here rebuilds or updates the page when the
        /// graph changes.
        /// </summary>
        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        /// <summary>
        /// Cleanup on hide is delegated to SizerModuleHelper.HandleOnHide, the same helper every
        /// module in this set calls.
        /// </summary>
        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            // A null group throws ArgumentNullException before any service is resolved, whereas
            // AxisMotionControlModule returns null in that case.
            ArgumentNullException.ThrowIfNull(group);

            // The group's Id is used as the axis id, and the axis found is handed to every
            // controller and to the view model, so all of them work on one axis.
            var axis = Resolver.Resolve<IProject>().GetAxis(group.Id);
            var factory = Resolver.Resolve<IAxisCableConnectionControllerFactory>();
            var axisCableConnectionController = factory.Create(axis);

            var powerConnectionSelectionControllerFactory =
                Resolver.Resolve<IPowerConnectionSelectionDialogControllerFactory>();
            // The power selection controller is given the axis together with the cable that
            // axis.GetCable() returns at this moment.
            var powerConnectionSelectionController = powerConnectionSelectionControllerFactory.Create(axis, axis.GetCable());

            var signalConnectionSelectionControllerFactory =
                Resolver.Resolve<ISignalConnectionSelectionDialogControllerFactory>();
            // One signal selection controller per connection type, all for the same axis and
            // cable; their order matches the view model's parameter order (signal, brake,
            // temperature, DMS 1, DMS 2, as 107's ProjectCableConnectionController creates them).
            // The other release's connection types named here have no member in 204's enum.
            var liquidCoolingPower = signalConnectionSelectionControllerFactory.Create(axis, axis.GetCable(),
                CableConnectionType.Signal);
            var phaseSwap = signalConnectionSelectionControllerFactory.Create(axis, axis.GetCable(),
                CableConnectionType.Brake);
            var liquidCoolingMonitor = signalConnectionSelectionControllerFactory.Create(axis, axis.GetCable(),
                CableConnectionType.Temperature);
            var motorTempAndOptionalFan = signalConnectionSelectionControllerFactory.Create(axis, axis.GetCable(),
                CableConnectionType.DirectMeasurementSystem1);
            var motorTemp = signalConnectionSelectionControllerFactory.Create(axis, axis.GetCable(),
                CableConnectionType.DirectMeasurementSystem2);

            var cableProductMigratorFactory = Resolver.Resolve<ICableProductMigratorFactory>();

            // The inner view model takes its controllers by position, so the five signal
            // controllers land in the parameters in the order they were created above. Swapping
            // two Create calls would swap which connection type each parameter receives.
            var viewModel = new ContainerForNavigatableViewModel(new ScrollViewerViewModel(new AxisCableConnectionViewModel(axisCableConnectionController,
                powerConnectionSelectionController,
                liquidCoolingPower, phaseSwap, liquidCoolingMonitor, motorTempAndOptionalFan, motorTemp,
                Resolver.Resolve<ISizerDesktopGlobalization>(),
                Resolver.Resolve<ISizerPluginPopUpService>(),
                Resolver.Resolve<ISizerNavigationService>(),
                Resolver.Resolve<ISizerNavigator>(),
                Resolver.Resolve<ISizerModuleNameResolver>(),
                Resolver.Resolve<IProject>(),
                axis,
                cableProductMigratorFactory), CableLayoutSettings.OverviewBackground), axis,
                Resolver.Resolve<ISizerNavigator>(), SizerModule.AxisCableConnection);

            // Initialize is called on the outer container only after the whole chain is built, and
            // that container is what the host receives.
            viewModel.Initialize();
            return viewModel;
        }

        /// <summary>
        /// Every group is offered this page, so visibility never depends on the axis or its cable.
        /// </summary>
        public override bool IsVisible(IReadOnlyExtensibleGroup group) => true;
    }
}
