/*
 * Holds the current line module's configuration-change input and relays search-service progress to
 * listeners through events. RaiseSelectionChanged stores the affected option and value and raises
 * InputChanged. GetStateOfInputs checks those stored values, and GetInputData combines them with a
 * freshly built config input. SetSearchServiceState and SetSearchServiceResult publish through
 * property setters that raise their events, and a non-null result is also saved back to the line
 * module.
 */
using System;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies
{
    public class ChangeConfigurationLineModuleControllerStrategy : IChangeConfigurationControllerStrategy
    {
        private readonly CultureInfo _culture;
        private readonly ILineModule _lineModule;
        private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;
        private ChangeConfigurationResult _result;

        private SearchServiceState _state;

        /// <summary>
        /// Both stay null until RaiseSelectionChanged is first called, so the inputs count as not
        /// valid until then.
        /// </summary>
        private IOption _option;
        private IOptionValue _optionValue;

        #region IControllerStrategy implementation

        public event EventHandler StateChanged;
        public event EventHandler ResultChanged;
        public event EventHandler InputChanged;


        public SearchServiceState State
        {
            get => _state;
            // Raises StateChanged on every assignment, even when the new state equals the old one.
            private set 
            { 
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ChangeConfigurationResult Result
        {
            get => _result;
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ChangeConfigurationLineModuleControllerStrategy(ILineModule lineModule, ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory, CultureInfo cultureInfo)
        {
            _lineModule = lineModule;
            _lineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
            _culture = cultureInfo;
        }

        public void RegisterForEvents()
        {
           
        }

        public void UnregisterFromEvents()
        {
          
        }

        
        public ChangeConfigurationInput GetInputData()
        {
            // A new builder is requested on each call, passing null as the second argument, so the
            // input reflects the module's configuration at call time.
            var lineModuleConfigInputBuilder = _lineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(_lineModule.Id, null, _culture);
            var configInput = lineModuleConfigInputBuilder.CreateConfigInput();
            // If the builder yields no config input, the context and order numbers are passed as
            // null instead of throwing.
            return new ChangeConfigurationInput(configInput?.ConfigContext, configInput?.OrderNumbers, _culture, _option, _optionValue);
        }

        public ValidationState GetStateOfInputs()
        {
            // An edit box option needs no selected value. For example, an EditBox option with a
            // null value gives Valid, while any other render type with a null value gives
            // NotValid.
            if (_lineModule == null || _option == null || (_option.RenderType != RenderTypes.EditBox && _optionValue == null))
                return ValidationState.NotValid; 
            
            return ValidationState.Valid;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public void SetSearchServiceProgress(int progress)
        {
            
        }

        public void SetSearchServiceResult(ChangeConfigurationResult result)
        {
            // The result is published and ResultChanged raised before saving. A null result is
            // still announced, but nothing is saved.
            Result = result;
            if(_lineModule != null && result != null)
                _lineModule.SaveConfiguration(result.Configuration);
        }

        public void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption)
        {
            // Both values are stored before InputChanged is raised, so handlers reading
            // GetInputData see the new selection.
            _option = affectedOption;
            _optionValue = changedOption;
            
            InputChanged?.Invoke(this, EventArgs.Empty);
            
        }

        #endregion
    }
}
