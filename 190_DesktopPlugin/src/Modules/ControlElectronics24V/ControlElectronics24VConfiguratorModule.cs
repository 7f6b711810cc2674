/*
 * Builds the 24 V control electronics consumer page for a device. A consumer-group strategy is
 * created once and shared by a ControllerStateMachine, which runs the consumer group consumptions
 * service. The same strategy also goes to a ConsumerGroupsForCe24VController, which additionally
 * gets the device's 24 V control electronics from the project. That controller is wrapped in a
 * ConsumerGroupForCe24VViewModel, which is initialized before it is returned.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.CE.UI.Backend.ControlElectronicsControllers;
using Desktop.CE.UI.Frontend.ViewModels.ControlElectronics;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;
using Siemens.Sizer.Logging.Interfaces;
using Cyravex.Plugin;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using PlugInModuleTypes = Desktop.Common.PlugIn.Types.DeviceModuleTypes;

namespace Desktop.Plugin.Modules.ControlElectronics24V
{
    public sealed class ControlElectronics24VConfiguratorModule : DeviceModuleBase
    {
        public override string GetTitle(CultureInfo culture)
        {
            // The local sizerResourceStringKey holds the translated text of the inline key, and
            // that text is the title.
            var sizerResourceStringKey = Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("Sizer_ID_CE_24V_consumers");
            return sizerResourceStringKey;
        }

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            // A null device is not rejected here: device?.Id passes a null id both to the strategy
            // and, below, to GetControlElectronics24V.
            IConsumerGroupsForCe24VControllerStrategy consumerGroupsForCe24VControllerStrategy = new ConsumerGroupsForCe24VControllerStrategy(
                Resolver.Resolve<IChangeObserver>(),
                Resolver.Resolve<IProject>(),
                device?.Id,
                Resolver.Resolve<ICe24VDataFactory>(),
                Resolver.Resolve<ICable24VForCeDataFactory>());
            // The state machine is typed by service, input and result. It receives the same
            // strategy instance as the controller below, so both work through one strategy object.
            var controllerState = new ControllerStateMachine<IServiceBase<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>, ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>(
                Resolver.Resolve<IServiceBase<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>>(),
                consumerGroupsForCe24VControllerStrategy,
                Resolver.Resolve<ISizerLogger>());
            // The null-forgiving ! after GetControlElectronics24V only silences the nullable
            // warning and does not check the returned value.
            var consumerGroupsForCe24VController =
                new ConsumerGroupsForCe24VController(
                    consumerGroupsForCe24VControllerStrategy,
                    controllerState,
                    Resolver.Resolve<IProject>().ControlElectronics.GetControlElectronics24V(device?.Id)!,
                    Resolver.Resolve<IProject>(),
                    Resolver.Resolve<IChangeObserver>());

            var consumerGroupForCe24VViewModel = new ConsumerGroupForCe24VViewModel(consumerGroupsForCe24VController);
            consumerGroupForCe24VViewModel.Initialize();
            return consumerGroupForCe24VViewModel;
        }
    }
}
