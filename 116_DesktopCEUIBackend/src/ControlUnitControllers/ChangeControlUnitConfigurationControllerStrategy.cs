/*
 * Implements the change-configuration strategy for one control unit. GetInputData builds the
 * search input from the selected control unit, its assigned CPU, the CNC software and the option
 * the user last picked. GetStateOfInputs reports whether that input is complete.
 * SetSearchServiceResult stores the returned configuration and writes it back to the control unit.
 * RaiseSelectionChanged fills Option and OptionValue, which the two input methods then read.
 * GetInputData also caches _controlUnitData, and SetSearchServiceResult uses that cache to pick
 * the save method, so a result that arrives before any GetInputData call is saved in full.
 */
using System;
using System.Globalization;
using System.Linq;

using Desktop.Common.UI.Backend.Controller;

using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Project.Infrastructure.Adapter.Interfaces;

using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public class ChangeControlUnitConfigurationControllerStrategy : IChangeConfigurationControllerStrategy
    {
        private readonly IControlElectronicsGroup _ceGroupAdapter;
        private readonly IControlElectronicsAdapter _ceAdapter;
        private readonly IControlUnitAdapter _controlUnit;
        private readonly IDBAdapterForControlElectronics _dbAdapter;
        private readonly IControlUnitConfigFactory _controlUnitConfigFactory;
        private readonly CultureInfo _culture;

        /// <summary>
        /// Loaded from the database by GetInputData for the selected control unit id. It is null
        /// before that call, or when the database has no entry for that id.
        /// </summary>
        private ControlUnitData _controlUnitData;

        /// <summary>
        /// Both start null, so GetStateOfInputs returns NotValid until RaiseSelectionChanged has
        /// been called. Being internal, they can also be set directly from code in the same
        /// assembly.
        /// </summary>
        internal IOption Option = null;
        internal IOptionValue OptionValue = null;

        private ChangeConfigurationResult _result;
        private SearchServiceState _state;

        public ChangeConfigurationResult Result
        {
            get => _result;
            // Every assignment raises ResultChanged, even when the new value is null or equal to
            // the old one.
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public SearchServiceState State
        {
            get => _state;
            // Raises StateChanged on every assignment, like the Result setter.
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ResultChanged;

        /// <summary>
        /// Raised only by RaiseSelectionChanged; the other two events come from the property
        /// setters.
        /// </summary>
        public event EventHandler InputChanged;
        
        public event EventHandler StateChanged;

        public ChangeControlUnitConfigurationControllerStrategy(IControlElectronicsGroup ceGroupAdapter, 
            IControlElectronicsAdapter ceAdapter,
            IControlUnitAdapter controlUnit,
            IDBAdapterForControlElectronics dbAdapter,
            IControlUnitConfigFactory controlUnitConfigFactory,
            CultureInfo culture)
        {
            _ceGroupAdapter = ceGroupAdapter;
            _ceAdapter = ceAdapter;
            _controlUnit = controlUnit;
            _dbAdapter = dbAdapter;
            _controlUnitConfigFactory = controlUnitConfigFactory;
            _culture = culture;
        }

        /// <summary>
        /// No subscriptions are made, so this method and UnregisterFromEvents can be called in any
        /// order.
        /// </summary>
        public void RegisterForEvents() { }

        public void UnregisterFromEvents() { }

        public ChangeConfigurationInput GetInputData()
        {
            // Yields null when no line module is flagged as first on the control unit; that null
            // goes to the factory unchanged.
            var firstLineModulePropertyContainer = _controlUnit.GetLineModulePropertyContainers()
                                                               .FirstOrDefault(x => x.IsFirstLineModuleOnCu);
            var axisPropertyContainers = _controlUnit?.GetAxisPropertyContainers();

            var contextParameters = _controlUnitConfigFactory.GetConfigContextParameters(
                                     _controlUnit.GetSelectedControlUnitId(),
                                     _ceGroupAdapter.GetAssignedCPUOrderNumber(),
                                     _ceAdapter.GetCncSoftware(_ceGroupAdapter.GetAssignedCPUId()),
                                     firstLineModulePropertyContainer,
                                     axisPropertyContainers
                                    );
            
            // The order numbers come from the control unit; an empty primary number is filled in
            // below.
            var orderNumbers = _controlUnit.GetOrderNumbersForConfiguration();
            _controlUnitData = _dbAdapter.GetControlUnitDataById(_controlUnit.GetSelectedControlUnitId());
            // When the primary number is null or "", a new OrderNumbers is built. The assigned
            // CPU's controller order number goes first, the existing secondary numbers are kept,
            // and the database order number goes last. That last value is null when no control
            // unit data was found.
            if (string.IsNullOrEmpty(orderNumbers.PrimaryOrderNumber))
            {
                var orderNumber = _controlUnitData?.OrderNumber;
                orderNumbers = new OrderNumbers(_ceAdapter.GetControllerOrderNumber(_ceGroupAdapter.GetAssignedCPUId()),
                                                orderNumbers.SecondaryOrderNumbers, orderNumber); 
            }

            // Passes the current Option and OptionValue, which may still be null.
            return new ChangeConfigurationInput(contextParameters, orderNumbers, _culture, Option, OptionValue);
        }

        /// <summary>
        /// Provides the current <see cref="ValidationState"/> of all input parameters.
        /// </summary>
        /// <returns>The current <see cref="ValidationState"/> of all input parameters.</returns>
        public ValidationState GetStateOfInputs()
        {
            // && binds tighter than ||, so a combobox option with a null OptionValue still counts
            // as Valid. Any other render type needs a value, and a missing control unit or option
            // always gives NotValid.
            if (_controlUnit == null || Option == null ||
                Option.RenderType != RenderTypes.Combobox && OptionValue == null)
                return ValidationState.NotValid;

            return ValidationState.Valid;
        }

        /// <summary>
        /// Goes through the State setter, so StateChanged is raised.
        /// </summary>
        public void SetSearchServiceState(SearchServiceState state) { State = state; }

        /// <summary>
        /// Progress is ignored; no state or event changes.
        /// </summary>
        public void SetSearchServiceProgress(int progress) { }

        public void SetSearchServiceResult(ChangeConfigurationResult result)
        {
            // Result is assigned and ResultChanged raised before saving, including for a null
            // result.
            Result = result;
            // Nothing is saved unless both the control unit and the result are present.
            if (_controlUnit != null && result != null)
            {
                // CU3x0 control units save the configuration without the primary order number; all
                // other types, including the case where no data was loaded, save it in full.
                if (_controlUnitData?.ControlUnitType == Shared.Common.DomainModel.Commons.Enums.ControlUnitType.CU3x0)
                    _controlUnit.SaveConfigurationWithoutPrimary(result.Configuration);
                else
                    _controlUnit.SaveConfiguration(result.Configuration);
            }
        }

        /// <summary>
        /// Method to raise event for options when selected option changes
        /// </summary>
        /// <param name="affectedOption">Represents a property belongig to an option</param>
        /// <param name="changedOption">Represents the selected property value belonging to an option</param>
        public void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption)
        {
            // Both fields are stored before InputChanged fires, so handlers that call GetInputData
            // or GetStateOfInputs see the new selection.
            Option = affectedOption;
            OptionValue = changedOption;
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
