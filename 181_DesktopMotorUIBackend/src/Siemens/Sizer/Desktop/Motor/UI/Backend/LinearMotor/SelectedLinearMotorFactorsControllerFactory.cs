using Siemens.Sizer.Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Siemens.Sizer.Shared.Axis.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Shared.Common.ApplicationServices.Commons;
using Siemens.Sizer.Desktop.Common.Infrastructure.Commons.Observer;
using Siemens.Sizer.Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear;
using Siemens.Sizer.Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Siemens.Sizer.Desktop.Motor.UI.Backend.LinearMotor
{
    /// <summary>
    /// Builds one factors controller per axis around shared services and a shared change observer.
    /// </summary>
    public class SelectedLinearMotorFactorsControllerFactory : ISelectedLinearMotorFactorsControllerFactory
    {
        public IChangeObserver ChangeObserver { get; }

        public IServiceBase<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult>
            GetForceFactorForSimpleSelection { get; }

        public IConverterDataProviderFactory ConverterDataProviderFactory { get; }
        public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }

        public SelectedLinearMotorFactorsControllerFactory(IChangeObserver changeObserver,
            IServiceBase<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult>
                getForceFactorForSimpleSelection,
            IConverterDataProviderFactory converterDataProviderFactory,
            IConfigurationResultsProviderFactory configurationResultsProviderFactory)
        {
            ChangeObserver = changeObserver;
            GetForceFactorForSimpleSelection = getForceFactorForSimpleSelection;
            ConverterDataProviderFactory = converterDataProviderFactory;
            ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
        }

        public ISelectedLinearMotorFactorsController Create(IAxis axis)
        {
            return new SelectedLinearMotorFactorsController(axis, ChangeObserver, GetForceFactorForSimpleSelection,
                ConverterDataProviderFactory, ConfigurationResultsProviderFactory);
        }
    }
}
