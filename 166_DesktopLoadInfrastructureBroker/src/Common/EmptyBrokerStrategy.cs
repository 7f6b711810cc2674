/*
 * No-op strategy for the broker state machine. It never needs a calculation, reports Done, returns
 * the default input and ignores every validation callback.
 */
using System;
using Desktop.Common.Infrastructure.Broker;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Load.Infrastructure.Broker.Common
{
    public class EmptyBrokerStrategy<TInputData, TResult> : IBrokerStrategy<TInputData, TResult>
    {
        /// <summary>
        /// Never raised, because this strategy has no inputs to watch.
        /// </summary>
        public event EventHandler InputChanged;
        public void RegisterForEvents()
        {
        }

        public void UnregisterFromEvents()
        {
        }

        public bool IsCalculationNecessary()
        {
            return false;
        }

        /// <summary>
        /// Gives null for reference types and the zero value for value types.
        /// </summary>
        public TInputData GetInputData()
        {
            return default(TInputData);
        }

        public ValidationState GetStateOfInputs()
        {
            return ValidationState.Done;
        }

        public void SetValidationState(ValidationState validationState)
        {
        }

        public void SetValidationResult(TResult result)
        {
        }

        public void DeleteValidationResult()
        {
        }

        public void DeleteValidationState()
        {
        }
    }
}
