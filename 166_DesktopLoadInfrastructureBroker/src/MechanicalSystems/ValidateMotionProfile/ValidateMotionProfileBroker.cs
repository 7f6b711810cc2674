/*
 * Creates, for each axis, the state machine that runs the motion-profile validation service.
 * Following or sub axes get an EmptyBrokerStrategy. Other axes get a
 * ValidateMotionProfileBrokerStrategy that receives the whole axis instead of only its load
 * adapter, because it reads the axis id and fetches the load adapter again each time it looks up
 * the motion profile and the mechanical system.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateMotionProfile;

public class ValidateMotionProfileBroker : BrokerBaseNewGeneration, IValidateMotionProfileBroker
{
    private readonly IMotionProfileCalculatorFactory _motionProfileCalculatorFactory;
    private readonly IServiceBase<ValidateMotionProfileInput, ValidateMotionProfileResult> _validationService;

    public ValidateMotionProfileBroker(
        IServiceBase<ValidateMotionProfileInput, ValidateMotionProfileResult> validationService, IMotionProfileCalculatorFactory motionProfileCalculatorFactory, IProject project,
        IChangeObserver changeObserver, ISizerLogging logging) : base(project, changeObserver, logging)
    {
        _validationService = validationService;
        _motionProfileCalculatorFactory = motionProfileCalculatorFactory;
    }

    protected override IBrokerStateMachine CreateVSController(Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis axis)
    {
        // The cast to the strategy interface gives both branches of the conditional one type; the
        // logger and the change observer come from the base class.
        var strategy = axis.GetLoadDistributionSettings().IsFollowingOrSubAxis()
            ? (IBrokerStrategy<ValidateMotionProfileInput, ValidateMotionProfileResult>)new EmptyBrokerStrategy<ValidateMotionProfileInput, ValidateMotionProfileResult>()
            : new ValidateMotionProfileBrokerStrategy(axis, ChangeObserver, _motionProfileCalculatorFactory);
        return new BrokerStateMachine<IServiceBase<ValidateMotionProfileInput, ValidateMotionProfileResult>, ValidateMotionProfileInput, ValidateMotionProfileResult>(_validationService, strategy, Logger);
    }
}
