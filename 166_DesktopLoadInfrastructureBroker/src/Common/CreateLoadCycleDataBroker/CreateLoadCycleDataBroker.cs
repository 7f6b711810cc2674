/*
 * Broker that builds, for each axis, the state machine that validates load-cycle data. It pairs
 * the injected validation service with a strategy chosen from the axis's load distribution
 * settings. The project, change observer and logging go to the base class.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.Common.VS_ValidateLoadCycleData;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.Common.CreateLoadCycleDataBroker
{
    public class CreateLoadCycleDataBroker : BrokerBaseNewGeneration, ICreateLoadCycleDataBroker, IBrokerBaseNewGeneration
    {
        private readonly IServiceBase<ValidateLoadCycleDataInput, ValidateLoadCycleDataResult> _validationService;
        private readonly ILoadDiscretizerFactory _loadDiscretizerFactory;

        public CreateLoadCycleDataBroker(IServiceBase<ValidateLoadCycleDataInput, ValidateLoadCycleDataResult> validationService, ILoadDiscretizerFactory loadDiscretizerFactory, IProject project, IChangeObserver changeObserver, ISizerLogging sizerLogging) : base(project, changeObserver, sizerLogging)
        {
            _validationService = validationService;
            _loadDiscretizerFactory = loadDiscretizerFactory;
        }

        /// <summary>
        /// A following or sub axis gets an EmptyBrokerStrategy, whose IsCalculationNecessary
        /// returns false, so it gets no load-cycle input. Any other axis gets a
        /// CreateLoadCycleDataBrokerStrategy that shares this broker's ChangeObserver and
        /// discretizer factory. In both cases the result is a BrokerStateMachine around the same
        /// validation service and Logger.
        /// </summary>
        protected override IBrokerStateMachine CreateVSController(IAxis axis)
        {
            IBrokerStrategy<ValidateLoadCycleDataInput, ValidateLoadCycleDataResult> strategy;
            if (axis.GetLoadDistributionSettings().IsFollowingOrSubAxis())
            {
                strategy = new EmptyBrokerStrategy<ValidateLoadCycleDataInput, ValidateLoadCycleDataResult>();
            }
            else
            {
                strategy = new CreateLoadCycleDataBrokerStrategy(axis, ChangeObserver, _loadDiscretizerFactory);
            }
            return new BrokerStateMachine<IServiceBase<ValidateLoadCycleDataInput, ValidateLoadCycleDataResult>, ValidateLoadCycleDataInput, ValidateLoadCycleDataResult>(_validationService, strategy, Logger);
        }
    }
}
