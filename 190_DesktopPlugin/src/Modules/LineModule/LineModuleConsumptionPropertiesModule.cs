/*
 * Creates the view model for a device's special line module consumption properties. A
 * consumption-properties controller strategy is built from the device Id, the project,
 * globalization and a line module adapter. It is then driven by a ControllerStateMachine together
 * with the resolved consumers service and logger. Both the strategy and the state machine go to
 * the controller, which the view model receives. Here the device may be null, in which case a null
 * Id is passed on.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Frontend.LineModule.ViewModels;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleConsumers;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.LineModule;

public sealed class LineModuleConsumptionPropertiesModule : DeviceModuleBase
{
    public override string GetTitle(CultureInfo culture)
    {
        // Title text comes from the Sizer_ID_SpecialLinemoduleProperties key; the culture argument
        // is not used.
        return ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>()).GetTranslatedText("Sizer_ID_SpecialLinemoduleProperties", true)!;
    }

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        // No instance state is kept, so hiding only runs the shared helper.
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice? device)
    {
        var controllerStrategy = new LineModuleConsumptionPropertiesControllerStrategy(
            Resolver.Resolve<IChangeObserver>(),
            device?.Id,
            Resolver.Resolve<IProject>(),
            Resolver.Resolve<ISizerGlobalization>(),
            Resolver.Resolve<ILineModule24VAdapter>()
        );

        // The same strategy instance is given to both the state machine and the controller, so the
        // two share one strategy.
        var stateMachine = new ControllerStateMachine<ISS_GetLineModuleConsumers, GetLineModuleConsumersInput, GetLineModuleConsumersResult>(
            Resolver.Resolve<ISS_GetLineModuleConsumers>(),
            controllerStrategy,
            Resolver.Resolve<ISizerLogger>()
        );

        var controller = new LineModuleConsumptionPropertiesController(
            controllerStrategy,
            stateMachine
        );

        Resolver.Resolve<ISizerGlobalization>().GetTranslatedText("Sizer_ID_SpecialLinemoduleProperties_Linemodule", true);
        var vm = new LineModuleConsumptionPropertiesViewModel(
            controller,
            Resolver.Resolve<ISizerGlobalization>()
        );

        // Initialized before the host gets the view model.
        vm.Initialize();
        return vm;
    }
}
