/*
 * Builds the per-axis controller for electrical braking ramp validation, a BrokerStateMachine that
 * pairs the IVS_ValidateElectricalBrakingRampData service with a strategy. Following or sub axes
 * get an EmptyBrokerStrategy, so the machine is still built, but around that strategy. Other axes
 * get a ValidateBrakeBrokerStrategy wired to the axis's load adapter, the base class's
 * ChangeObserver and the ramp calculator factory.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateBrake;

public class ValidateBrakeBroker : BrokerBaseNewGeneration, IValidateBrakeBroker
{
    private readonly IVS_ValidateElectricalBrakingRampData _validationService;
    private readonly IElectricalBrakingRampCalculatorFactory _electricalBrakingRampCalculatorFactory;

    /// <summary>
    /// Project, observer and logging are handed to the base class, which exposes ChangeObserver and
    /// Logger to CreateVSController.
    /// </summary>
    public ValidateBrakeBroker(IVS_ValidateElectricalBrakingRampData validationService, IElectricalBrakingRampCalculatorFactory electricalBrakingRampCalculatorFactory, IProject project, IChangeObserver changeObserver, ISizerLogging logging) : base(project, changeObserver, logging)
    {
        _validationService = validationService;
        _electricalBrakingRampCalculatorFactory = electricalBrakingRampCalculatorFactory;
    }

    protected override IBrokerStateMachine CreateVSController(IAxis axis)
    {
        IBrokerStrategy<ValidateElectricalBrakingRampDataInput, ValidateElectricalBrakingRampDataResult> strategy;

        if (axis.GetLoadDistributionSettings().IsFollowingOrSubAxis())
        {
            strategy = new EmptyBrokerStrategy<ValidateElectricalBrakingRampDataInput, ValidateElectricalBrakingRampDataResult>();
        }
        else
        {
            // The broker does not use the factory itself; it is passed on so the strategy can
            // create a calculator for this axis when input data is requested.
            strategy = new ValidateBrakeBrokerStrategy(axis.GetLoadAdapter(), ChangeObserver, _electricalBrakingRampCalculatorFactory);    
        }

        return new BrokerStateMachine<IVS_ValidateElectricalBrakingRampData, ValidateElectricalBrakingRampDataInput, ValidateElectricalBrakingRampDataResult>(_validationService, strategy, Logger);
    }
}
