/*
 * Base strategy for a configuration search. It stores the latest Result and State and raises
 * ResultChanged or StateChanged on every assignment, with no equality check. StartCalc only raises
 * InputChanged. Derived classes supply the input data and its validation state.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using System;
using System.Globalization;

namespace Desktop.Motor.UI.Backend.Common
{
    public abstract class AbstractConfigurationControllerStrategy<TInput, TResult> : IConfigurationControllerStrategy<TInput, TResult>
    {
        private TResult _result;
        private SearchServiceState _state;

        public event EventHandler ResultChanged;
        public event EventHandler StateChanged;
        public event EventHandler InputChanged;

        protected IAxis Axis { get; }
        protected CultureInfo CultureInfo { get; }
        protected IMotor Motor { get; }

        /// <summary>
        /// Needs a non-null axis, because the motor is read from it immediately.
        /// </summary>
        protected AbstractConfigurationControllerStrategy(
            IAxis axis,
            CultureInfo cultureInfo)
        {
            Axis = axis;
            CultureInfo = cultureInfo;
            Motor = Axis.GetMotor();
        }

        public TResult Result
        {
            get { return _result; }
            // No change check: assigning the same result again still raises ResultChanged.
            set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public SearchServiceState State
        {
            get { return _state; }
            set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void RegisterForEvents() { }

        public void UnregisterFromEvents() { }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public void SetSearchServiceProgress(int progress) { }

        public void SetSearchServiceResult(TResult result)
        {
            Result = result;
        }

        /// <summary>
        /// The base version ignores args and only raises InputChanged.
        /// </summary>
        public virtual void StartCalc(params object[] args)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        public abstract TInput GetInputData();
        public abstract ValidationState GetStateOfInputs();
    }
}
