using System;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Desktop.Common.Infrastructure.Broker
{
    public interface IBrokerStrategy<out TInputData, in TResult>
    {
        event EventHandler InputChanged;
        void RegisterForEvents();
        void UnregisterFromEvents();
        bool IsCalculationNecessary();
        TInputData GetInputData();
        ValidationState GetStateOfInputs();


        void SetValidationState(ValidationState validationState);

        void SetValidationResult(TResult result);
        void DeleteValidationResult();
        void DeleteValidationState();
    }

    /// <summary>
    /// Base class for broker strategies that handles validation state and result management.
    /// </summary>
    /// <typeparam name="TInput">The type of input data for the validation service.</typeparam>
    /// <typeparam name="TResult">The type of validation result.</typeparam>
    public abstract class BrokerStrategyBase<TInput, TResult> : IBrokerStrategy<TInput, TResult>, IInputChanged
    {
        /// <summary>
        /// Holds the stored validation state and result; every Set and Delete call is forwarded to
        /// it unchanged.
        /// </summary>
        private readonly IBrokerStateManager<TResult> _brokerStateManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="BrokerStrategyBase{TInput, TResult}"/> class.
        /// </summary>
        /// <param name="brokerStateManager">The broker state manager for validation state management.</param>
        protected BrokerStrategyBase(IBrokerStateManager<TResult> brokerStateManager)
        {
            _brokerStateManager = brokerStateManager;
        }

        /// <inheritdoc />
        public abstract TInput GetInputData();

        /// <inheritdoc />
        public abstract ValidationState GetStateOfInputs();

        /// <inheritdoc />
        public event EventHandler InputChanged;

        /// <inheritdoc />
        public virtual void DeleteValidationResult()
        {
            _brokerStateManager.DeleteResult();
        }

        /// <inheritdoc />
        public virtual void DeleteValidationState()
        {
            _brokerStateManager.DeleteState();
        }

        /// <inheritdoc />
        public virtual void SetValidationResult(TResult result)
        {
            _brokerStateManager.SetResult(result);
        }

        /// <inheritdoc />
        public virtual void SetValidationState(ValidationState validationState)
        {
            _brokerStateManager.SetState(validationState);
        }

        /// <summary>
        /// When implementing this interface make sure you subscribe for the all relevant input changes. As soon for one of the relevant input change <see cref="OnRelevantInputChanged(object, EventArgs)"/> must be executed.
        /// </summary>
        /// <param name="sender">Object which caused the event.</param>
        /// <param name="e">Is either never null, or a specialized EventArgs object specific to the event type.</param>
        public void OnRelevantInputChanged(object sender, EventArgs e)
        {
            // Subclasses attach this to every relevant input event. Each raise leads a subscribed
            // state machine to re-check and possibly restart validation.
            InputChanged?.Invoke(sender, e);
        }

        /// <inheritdoc />
        public abstract bool IsCalculationNecessary();

        /// <inheritdoc />
        public abstract void RegisterForEvents();

        /// <inheritdoc />
        public abstract void UnregisterFromEvents();
    }
}
