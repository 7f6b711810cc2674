/*
 * Supplies the load-cycle dimensioning search service with its input for one axis and stores the
 * state and result that service reports. The axis and change observer go to
 * AbstractLoadBrokerStrategy; this class replaces only the set of motion profile notification ids.
 * GetInputData hands out calculators only when the load group exists and does not have the
 * load-characteristics load type.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Load.DomainServices.Interfaces;
using System;
using System.Collections.Generic;

namespace Desktop.Load.UI.Backend.Controller
{
    /// <summary>
    /// Adds StateChanged and State to the generic strategy contract, so callers that hold only this
    /// interface can watch the search service's state.
    /// </summary>
    public interface ICreateLoadCycle4DimensioningControllerStrategy : IControllerStrategyWithResult<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult>
    {
        event EventHandler StateChanged;

        SearchServiceState State { get; }
    }

    public class CreateLoadCycle4DimensioningControllerStrategy : AbstractLoadBrokerStrategy, ICreateLoadCycle4DimensioningControllerStrategy
    {
        private readonly ILoadCycle4DimensioningCalculatorFactory _loadCycle4DimensioningCalculatorFactory;
        private readonly IElectricalBrakingRampCalculatorFactory _electricalBrakingRampCalculatorFactory;

        public event EventHandler? StateChanged;
        public event EventHandler? ResultChanged;

        private SearchServiceState _state;

        public SearchServiceState State
        {
            get => _state;
            // StateChanged is raised on every assignment, even when the value is unchanged.
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private CreateLoadCycle4DimensioningResult? _result;

        public CreateLoadCycle4DimensioningResult? Result
        {
            get => _result;
            // ResultChanged is raised on every assignment, including a null result.
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Overrides the base class's set of motion profile notification ids with these two ids.
        /// </summary>
        protected override HashSet<int> MotionProfileNotifications { get; } = new()
        {
            60409,

            60405,
        };

        public CreateLoadCycle4DimensioningControllerStrategy(
            IAxis axis,
            IChangeObserver changeObserver,
            ILoadCycle4DimensioningCalculatorFactory loadCycle4DimensioningCalculatorFactory,
            IElectricalBrakingRampCalculatorFactory electricalBrakingRampCalculatorFactory) : base(axis, changeObserver)
        {
            _loadCycle4DimensioningCalculatorFactory = loadCycle4DimensioningCalculatorFactory;
            _electricalBrakingRampCalculatorFactory = electricalBrakingRampCalculatorFactory;
        }

        /// <summary>
        /// If the load group is null, or HasLoadCharacteristicsLoadType returns true, both
        /// calculators stay null and the input is built with two nulls. Otherwise each factory
        /// creates a new calculator keyed by Axis.Id on every call.
        /// </summary>
        public CreateLoadCycle4DimensioningInput GetInputData()
        {
            ILoadCycle4DimensioningCalculator? loadCycleCalculator = null;
            IElectricalBrakingRampCalculator? electricalBrakingRampCalculator = null;
            if (Axis.GetLoadAdapter().GetLoadGroup() != null && !Axis.GetLoadAdapter().GetLoadGroup().HasLoadCharacteristicsLoadType())
            {
                loadCycleCalculator = _loadCycle4DimensioningCalculatorFactory.Create(Axis.Id);
                electricalBrakingRampCalculator = _electricalBrakingRampCalculatorFactory.Create(Axis.Id);
            }
            return new CreateLoadCycle4DimensioningInput(loadCycleCalculator, electricalBrakingRampCalculator);
        }

        /// <summary>
        /// The progress value is dropped and raises no event.
        /// </summary>
        public void SetSearchServiceProgress(int progress)
        {
        }

        /// <summary>
        /// Always reports Done; no input is checked here.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            return ValidationState.Done;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public void SetSearchServiceResult(CreateLoadCycle4DimensioningResult result)
        {
            Result = result;
        }
    }
}
