// Discretized-load strategy of the load-cycle controllers (missing from the tree): written like its siblings, change tracking from the load broker base.
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;

namespace Desktop.Load.UI.Backend.Controller
{
    /// <summary>
    /// Discretizes the load of one axis: a fresh discretizer for the axis and its current load distribution on every run,
    /// recalculated when the load cycle, mechanical system or motion profile of the axis changes.
    /// </summary>
    public class CalculateDiscretizedLoadControllerStrategy : AbstractLoadBrokerStrategy, ICalculateDiscretizedLoadControllerStrategy
    {
        private readonly ILoadDiscretizerFactory _loadDiscretizerFactory;

        public event EventHandler? StateChanged;
        public event EventHandler? ResultChanged;

        private SearchServiceState _state;

        public SearchServiceState State
        {
            get => _state;
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private CalculateDiscretizedLoadResult? _result;

        public CalculateDiscretizedLoadResult? Result
        {
            get => _result;
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public CalculateDiscretizedLoadControllerStrategy(IAxis axis, IChangeObserver changeObserver, ILoadDiscretizerFactory loadDiscretizerFactory)
            : base(axis, changeObserver)
        {
            _loadDiscretizerFactory = loadDiscretizerFactory;
        }

        public CalculateDiscretizedLoadInput GetInputData()
        {
            return new CalculateDiscretizedLoadInput(_loadDiscretizerFactory.Create(Axis.Id, Axis.GetLoadDistributionSettings().GetLoadDistribution()));
        }

        public ValidationState GetStateOfInputs()
        {
            return ValidationState.Done;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceResult(CalculateDiscretizedLoadResult result)
        {
            Result = result;
        }
    }
}
