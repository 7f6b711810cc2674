/*
 * Builds the per-axis controller for the radial force calculation, a BrokerStateMachine that pairs
 * the IVS_CalculateRadialForce service with a strategy chosen from the axis's load distribution
 * settings. A following or sub axis gets an EmptyBrokerStrategy. Any other axis gets a
 * CalculateRadialForceBrokerStrategy built from the axis's load adapter, the ChangeObserver and
 * the calculator factory.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.ApplicationServices.MechanicalSystems.VS_CalculateRadialForce;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.CalculateRadialForceBroker;

public class CalculateRadialForceBroker : BrokerBaseNewGeneration, ICalculateRadialForceBroker
{
    private readonly IVS_CalculateRadialForce _validationService;
    private readonly IRadialForceCalculatorFactory _radialForceCalculatorFactory;

    /// <summary>
    /// Only the validation service and the factory are kept here; project, observer and logging go
    /// to the base class, which supplies the ChangeObserver and Logger used in CreateVSController.
    /// </summary>
    public CalculateRadialForceBroker(IVS_CalculateRadialForce validationService, IRadialForceCalculatorFactory radialForceCalculatorFactory, IProject project, IChangeObserver changeObserver, ISizerLogging sizerLogging) : base(project, changeObserver, sizerLogging)
    {
        _validationService = validationService;
        _radialForceCalculatorFactory = radialForceCalculatorFactory;
    }

    protected override IBrokerStateMachine CreateVSController(IAxis axis)
    {
        IBrokerStrategy<CalculateRadialForceInput, CalculateRadialForceResult> strategy;

        // Only the axis's own settings decide the strategy; the validation service handed to the
        // state machine is the same in both branches.
        if (axis.GetLoadDistributionSettings().IsFollowingOrSubAxis())
        {
            strategy = new EmptyBrokerStrategy<CalculateRadialForceInput, CalculateRadialForceResult>();
        }
        else
        {
            strategy = new CalculateRadialForceBrokerStrategy(axis.GetLoadAdapter(), ChangeObserver, _radialForceCalculatorFactory);    
        }

        return new BrokerStateMachine<IVS_CalculateRadialForce, CalculateRadialForceInput, CalculateRadialForceResult>(_validationService, strategy, Logger);
    }
}
