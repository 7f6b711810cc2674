/*
 * Feeds the consumer group consumption service and receives its result and state for a controller
 * state machine. Input is built from the extended consumer group data of one device plus a 24V
 * cable consumption provider, and every input counts as valid. Change detection is left to an
 * event manager whose InputChanged is relayed outward unchanged. Result and State raise their
 * events on every assignment, even when the value is the same, so listeners such as the consumer
 * groups controller refresh after each service run.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Linq;
using Shared.CE.DomainServices.Interfaces;

namespace Desktop.CE.UI.Backend.ControlElectronicsControllers
{
    public sealed class ConsumerGroupsForCe24VControllerStrategy
        : IConsumerGroupsForCe24VControllerStrategy
    {
        private readonly string _deviceId;
        private readonly ICe24VDataFactory _ce24VDataFactory;
        private readonly ICable24VForCeDataFactory _cable24VForCuDataFactory;
        /// <summary>
        /// Built with the same device id, project and observer; it decides which changes count as
        /// input changes.
        /// </summary>
        private readonly ConsumerGroupsForCe24VEventManager _eventManager;

        private SearchServiceState _state;
        private ConsumerGroupConsumptionsResult _result;

        public SearchServiceState State
        {
            get => _state;
            // No equality check: every assignment raises StateChanged.
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ConsumerGroupConsumptionsResult Result
        {
            get => _result;
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ResultChanged;
        public event EventHandler StateChanged;
        public event EventHandler InputChanged;

        public ConsumerGroupsForCe24VControllerStrategy(IChangeObserver changeObserver,
                                                        IReadOnlyProject project,
                                                        string deviceId,
                                                        ICe24VDataFactory ce24VDataFactory,
                                                        ICable24VForCeDataFactory cable24VForCuDataFactory)
        {
            _deviceId = deviceId;
            _ce24VDataFactory = ce24VDataFactory;
            _cable24VForCuDataFactory = cable24VForCuDataFactory;
            _eventManager = new ConsumerGroupsForCe24VEventManager(deviceId, project, changeObserver);
        }

        /// <summary>
        /// Builds the input data for the service.
        /// </summary>
        public ConsumerGroupConsumptionsInput GetInputData()
        {
            // ToArray materializes the factory's groups so the input holds a fixed snapshot.
            var gropus = _ce24VDataFactory.CreateExtendedConsumerGroupData(_deviceId).ToArray();
            var cable24VConsumptionProviderForCe = _cable24VForCuDataFactory.CreateConsumptionProviderForCe();
            return new ConsumerGroupConsumptionsInput()
            {
                ConsumerGroupsForCe24V = gropus,
                Cable24VConsumptionProvider = cable24VConsumptionProviderForCe
            };
        }

        /// <summary>
        /// Returns the state of the service input.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            // No check is done; every input counts as valid.
            return ValidationState.Valid;
        }

        /// <summary>
        /// The handler is attached before Register, so a change raised during registration is still
        /// relayed.
        /// </summary>
        public void RegisterForEvents()
        {
            _eventManager.InputChanged += OnRelevantInputChanged;
            _eventManager.Register();
        }

        public void UnregisterFromEvents()
        {
            _eventManager.InputChanged -= OnRelevantInputChanged;
            _eventManager.Unregister();
        }

        /// <summary>
        /// Progress values are discarded; only result and state are kept.
        /// </summary>
        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceResult(ConsumerGroupConsumptionsResult result)
        {
            Result = result;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        private void OnRelevantInputChanged(object sender, EventArgs e)
        {
            // Forwards the event manager's original sender and args, not this strategy.
            InputChanged?.Invoke(sender, e);
        }
    }
}
