/*
 * Builds the special properties page that lists what a motor module supplies to its consumers. A
 * strategy bound to the device's group id feeds a state machine that runs the get-consumers
 * service. A controller joins the strategy and the state machine, and the view model uses that
 * controller with the device name and a translated header. This module keeps no state between show
 * and hide; hide only passes the view model to the shared helper.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
using Desktop.Converter.UI.Frontend.MotorModule.ViewModels;
using Cyravex.Plugin;
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleConsumers;
using Shared.Common.Infrastructure.Globalization;
using System.ComponentModel;
using System.Globalization;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Plugin.Modules.MotorModule
{
    public sealed class MotorModuleConsumptionPropertiesModule : DeviceModuleBase
    {
        /// <inheritdoc />
        public override string GetTitle(CultureInfo culture)
        {
            // The title comes from the desktop globalization service, while the header below uses
            // the shared globalization service.
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("Sizer_ID_SpecialMomoProperties");
        }

        /// <inheritdoc />
        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            Plugin.SizerModuleHelper.HandleOnHide(viewModel);
        }

        /// <inheritdoc />
        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            // The group id is read through device?, so a null device gives a null id and a null
            // name below; the strategy also gets the 24 V data factories it needs to build the
            // consumer data.
            var controllerStrategy = new MotorModuleConsumptionPropertiesControllerStrategy
            (Resolver.Resolve<IChangeObserver>(),
                device?.GetGroup().Id, Resolver.Resolve<IProject>(),
                Resolver.Resolve<IMotorModule24VDataFactory>(),  Resolver.Resolve<ICable24VForMomoDataFactory>(),
                Resolver.Resolve<ISizerGlobalization>());

            // The same strategy instance is passed to both the state machine and the controller,
            // so results from the consumers service reach the strategy that the controller works
            // with.
            var _stateMachine = new ControllerStateMachine
                <IServiceBase<GetMotorModuleConsumersInput, GetMotorModuleConsumersResult>,
                    GetMotorModuleConsumersInput, GetMotorModuleConsumersResult>
            (Resolver.Resolve<IServiceBase<GetMotorModuleConsumersInput, GetMotorModuleConsumersResult>>(), controllerStrategy,
                Resolver.Resolve<ISizerLogger>());

            // Despite the underscore names, these are locals created for each show; the module
            // keeps no fields.
            var _controller =
                new MotorModuleConsumptionPropertiesController(controllerStrategy, _stateMachine);
            var header = Resolver.Resolve<ISizerGlobalization>()
                .GetTranslatedText("Sizer_ID_SpecialMomoProperties_MotorModule");
            // The header is the translated module label, and the device name becomes the page's
            // subject.
            var viewModel = new MotorModuleConsumptionPropertiesViewModel(_controller, device?.GetName(), header);

            viewModel.Initialize();
            return viewModel;
        }
    }
}
