/*
 * Supplies the auxiliary current consumption view for a frequency converter device. On show it
 * finds the axis for the device's group in the resolved project and builds an
 * AuxiliaryCurrentConsumptionViewModel from that axis plus resolver services. It initializes the
 * view model and then returns it. On hide it hands the view model to the shared hide helper and
 * drops the axis reference, so the field is only set between a show and the following hide.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;

using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetAuxiliaryCurrentConsumption;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.FrequencyConverter
{

    internal class FrequencyConverterAuxiliaryCurrentConsumptionModule : DeviceModuleBase
    {
        private IAxis? _axis;
        public override string GetTitle(CultureInfo culture)
        {
            var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            return globalization.GetTranslatedText("ID_AuxiliaryCurrentConsumption");
        }

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);

            if (_axis != null)
            {
                // Clearing the reference makes the next show read the axis from the project again
                // instead of reusing the old one.
                _axis = null;
            }
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            var project = Resolver.Resolve<IProject>();
            // If the device has no group, the null-conditional passes a null id to GetAxis rather
            // than failing here, and a missing axis is caught by the check below.
            _axis = project.GetAxis(device.GetGroup()?.Id);
            if (_axis == null)
            {
                // Here a device without an axis is an error, while the configuration and
                // dimensioning modules return no view model in that case.
                throw new InvalidOperationException("Could not find axis in project");
            }
            // The last argument is null when no ISizerLogging resolves, instead of throwing.
            var viewModel = new AuxiliaryCurrentConsumptionViewModel(
                Resolver.Resolve<IChangeObserver>(),
                Resolver.Resolve<IServiceBase<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult>>(),
                Resolver.Resolve<IMotorAuxCurrentProviderFactory>(),
                Resolver.Resolve<ICableAuxCurrentProviderFactory>(),
                _axis,
                Resolver.Resolve<ISizerNavigator>(),
                Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"));

            viewModel.Initialize();
            return viewModel;
        }
        
    }

}
