/*
 * Builds the 24 V consumer view for a device inside a DC link group. The DC link is found from the
 * device's group, not from the device itself. One Tst24VControllerStrategy instance is passed both
 * to a ControllerStateMachine over the 24 V consumer-group service and to the Tst24VController
 * that owns that state machine. The controller is wrapped by a DcLink24VTstViewModel, which is
 * initialized before it is returned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.DCLink.UI.Backend.DcLink24V;
using Desktop.DCLink.UI.Frontend.ViewModels.DcLink24V;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Cyravex.Plugin;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.DcLink24V
{
    /// <summary>
    /// Module implementation for the 24V consumers in DcLink TST.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101: Type names should comply with a naming convention", Justification = "Compatibility")]
    public sealed class DcLinkTst24VModule : DeviceModuleBase
    {
        #region <DeviceModuleBase>

        public override string GetTitle(CultureInfo culture)
        {
            // The title comes from a fixed resource key; the culture argument is not used.
            return Resolver.Resolve<Desktop.Common.Infrastructure.Globalization.ISizerDesktopGlobalization>().GetTranslatedText("ID_S120_24V_consumers", true);
        }

        protected override void OnHideViewModel(System.ComponentModel.INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        protected override System.ComponentModel.INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            var project = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>();

            // The lookup uses the id of the device's group. The ! only silences the compiler and
            // adds no runtime check.
            var dcLink = project.GetDCLinkById(device.GetGroup().Id)!;

            // This strategy instance is shared by the state machine and the controller below, so
            // both work with the same project, DC link and observer.
            var stateMachineControllerStrategy = new Tst24VControllerStrategy(
                project,
                dcLink,
                Resolver.Resolve<Desktop.DCLink.Infrastructure.Factories.IDcLink24VConsumerGroupDataCollector>(),
                Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver>()
            );

            // Construction runs from the inside out: the state machine is built first, then the
            // controller that receives it together with the same strategy, and finally the view
            // model that wraps the controller.
            var viewModel = new DcLink24VTstViewModel(
                new Tst24VController(
                    new Desktop.Common.UI.Backend.Controller.ControllerStateMachine<
                        Shared.Common.ApplicationServices.Commons.IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>,
                        Get24VConsumerGroupsInput,
                        Get24VConsumerGroupsResult>(
                        Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>>(),
                        stateMachineControllerStrategy,
                        Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogger>()),
                    stateMachineControllerStrategy,
                    dcLink,
                    Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>(),
                    Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver>(),
                    Resolver.Resolve<Shared.Common.Infrastructure.Globalization.ISizerGlobalization>()
                )
            );

            // Initialization runs once every object in the chain exists.
            viewModel.Initialize();

            return viewModel;
        }

        #endregion
    }
}
