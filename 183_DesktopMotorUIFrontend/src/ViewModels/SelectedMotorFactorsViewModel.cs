/*
 * Provides the factors panel for the selected motor. It builds a SelectedMotorFactorsController
 * from the axis, the change observer, the torque factor service and two data provider factories
 * taken from the auxiliary interfaces factory. All other behaviour comes from the base class,
 * which is constructed with false.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    public class SelectedMotorFactorsViewModel : AbstractSelectedMotorFactorsViewModel<IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult>>
    {
        public SelectedMotorFactorsViewModel(
            IAxis axis,
            IChangeObserver changeObserver,
            IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult> getTorqueFactorService,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(false)
        {
            // The controller is created in the constructor, so it already exists when
            // SelectedBaseTypeViewModel calls Initialize on this instance.
            FactorsController = new SelectedMotorFactorsController(axis, changeObserver, getTorqueFactorService, auxiliaryInterfacesFactory.ConverterDataProviderFactory, auxiliaryInterfacesFactory.AxisDataForMotorFactory);
        }
    }
}
