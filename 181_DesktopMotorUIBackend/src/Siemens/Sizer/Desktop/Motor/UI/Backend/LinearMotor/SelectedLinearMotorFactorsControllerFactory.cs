/*
 * Keeps the change observer, the force-factor service and the two provider factories, and hands
 * the same instances to a new SelectedLinearMotorFactorsController on each Create call. Only the
 * axis differs between the controllers it builds.
 */
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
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
            // The observer and service go to the base-class constructor, and the two provider
            // factories are used for building the service input.
            return new SelectedLinearMotorFactorsController(axis, ChangeObserver, GetForceFactorForSimpleSelection,
                ConverterDataProviderFactory, ConfigurationResultsProviderFactory);
        }
    }
}
