/*
 * Base for drive-system configuration controllers. It holds the search state and separate motor
 * and converter configurations, and each raises its own event only when its value actually
 * changes. Derived classes implement Initialize and Deinitialize and may override
 * RaiseInputChanged.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;

namespace Desktop.Motor.UI.Backend.Common
{
    public abstract class AbstractDriveSystemConfigurationController : IDriveSystemConfigurationController
    {
        private SearchServiceState _state;
        private IConfiguration _converterConfiguration;

        private IConfiguration _motorConfiguration;

        public event EventHandler MotorConfigurationResultChanged;
        public event EventHandler ConverterConfigurationResultChanged;
        public event EventHandler StateChanged;


        public SearchServiceState State
        {
            get { return _state; }
            set
            {
                // Guarded, so assigning the same state repeatedly raises StateChanged only for the
                // first change.
                if (value != _state)
                {
                    _state = value;
                    StateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        
        public IConfiguration MotorConfiguration
        {
            get { return _motorConfiguration; }
            set
            {
                // Reference comparison: a distinct instance always notifies and the same instance
                // never does. The setter is public, whereas ConverterConfiguration can only be set
                // by derived classes.
                if (!ReferenceEquals(value, _motorConfiguration))
                {
                    _motorConfiguration = value;
                    MotorConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        
        public IConfiguration ConverterConfiguration
        {
            get { return _converterConfiguration; }
            protected set
            {
                if (!ReferenceEquals(_converterConfiguration, value))
                {
                    _converterConfiguration = value;
                    ConverterConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public virtual void RaiseInputChanged(params object[] args)
        {
            //do nothing in this basetype because derived classes do not always use input/result business logic
        }

        public abstract void Initialize();
        public abstract void Deinitialize();
    }
}
