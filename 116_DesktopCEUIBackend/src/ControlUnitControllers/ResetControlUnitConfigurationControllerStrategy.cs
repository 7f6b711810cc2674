/*
 * Drives a reset of a control unit's configuration through the controller-strategy methods
 * GetInputData, GetStateOfInputs and the SetSearchService methods. GetInputData loads the selected
 * control unit's database record and clears the start flag. Inputs therefore read as NotValid
 * until ResetOptions sets the flag and raises InputChanged. When a result arrives, it is published
 * through ResultChanged and written back to the control unit, with the save method chosen by the
 * loaded control unit type. State changes are only stored and re-raised as StateChanged.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Desktop.Common.UI.Backend.Controller;
using System.Globalization;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public class ResetControlUnitConfigurationControllerStrategy : IResetOptionsControllerStrategy, IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
    {
        private readonly IControlElectronicsGroup _ceGroupAdapter;
        private readonly IControlElectronicsAdapter _ceAdapter;
        private readonly IControlUnitAdapter _controlUnit;
        private readonly IDBAdapterForControlElectronics _dbAdapter;
        private readonly IControlUnitConfigFactory _controlUnitConfigFactory;
        private readonly IControlUnitConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly CultureInfo _culture;

        /// <summary>
        /// Set only by ResetOptions and cleared by GetInputData; it alone decides whether
        /// GetStateOfInputs reports Valid.
        /// </summary>
        private bool _isStartedOnPurpose;
        /// <summary>
        /// Database record loaded in GetInputData. It stays null until then, and in that case
        /// SetSearchServiceResult uses the normal SaveConfiguration path.
        /// </summary>
        private ControlUnitData _controlUnitData;
        private StartConfigurationResult _result;
        private SearchServiceState _state;

        public StartConfigurationResult Result
        {
            get { return _result; }
            private set
            {
                _result = value;
                // The event fires on every assignment, including a null result or a value equal to
                // the old one.
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public SearchServiceState State
        {
            get { return _state; }
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler InputChanged;
        public event EventHandler ResultChanged;
        public event EventHandler StateChanged;

        [ExcludeFromCodeCoverage]
        public ResetControlUnitConfigurationControllerStrategy(IControlElectronicsGroup ceGroupAdapter, IControlElectronicsAdapter ceAdapter,
            IControlUnitAdapter controlUnit, IDBAdapterForControlElectronics dbAdapter,
            IControlUnitConfigFactory controlUnitConfigFactory, IControlUnitConfigInputBuilderFactory configInputBuilderFactory, CultureInfo culture)
        {
            _ceGroupAdapter = ceGroupAdapter;
            _ceAdapter = ceAdapter;
            _controlUnit = controlUnit;
            _dbAdapter = dbAdapter;
            _controlUnitConfigFactory = controlUnitConfigFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _culture = culture;
        }

        [ExcludeFromCodeCoverage]
        public StartConfigurationInput GetInputData()
        {
            // Clearing the flag first means each new input request starts as NotValid until
            // ResetOptions is called again.
            _isStartedOnPurpose = false;
            _controlUnitData = _dbAdapter.GetControlUnitDataById(_controlUnit.GetSelectedControlUnitId());
            // The builder gets the control unit's Id and an empty config input, and the input is
            // tagged with the Reset use case.
            return new StartConfigurationInput(_configInputBuilderFactory.GetControlUnitInputBuilder(_controlUnit.Id,
                new ConfigInput4NoInput(), _culture), ConfigurationUseCase.Reset);
        }

        [ExcludeFromCodeCoverage]
        public ValidationState GetStateOfInputs()
        {
            return _isStartedOnPurpose ? ValidationState.Valid : ValidationState.NotValid;
        }

        [ExcludeFromCodeCoverage]
        public void SetSearchServiceResult(StartConfigurationResult result)
        {
            // Result is published before the save, so ResultChanged listeners run before the
            // configuration is written back.
            Result = result;
            //CU 611D: During configuring CU611D the SatisfyingCu, SatisfyingCu_2 and Connection Terminal properties have to be skipped,
            //otherwise Significance will be broken
            if (_controlUnit != null && result != null)
            {
                // CU3x0 units are saved through SaveConfigurationWithoutPrimary; any other type,
                // or no loaded record, goes through SaveConfiguration. Example: a loaded type of
                // CU3x0 with a non-null result makes one SaveConfigurationWithoutPrimary call and
                // no other save.
                if (_controlUnitData?.ControlUnitType == ControlUnitType.CU3x0)
                {
                    _controlUnit.SaveConfigurationWithoutPrimary(result.Configuration);
                }
                else
                {
                    _controlUnit.SaveConfiguration(result.Configuration);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public void ResetOptions()
        {
            // The flag is set before InputChanged is raised, so a listener that checks
            // GetStateOfInputs from the event already sees Valid.
            _isStartedOnPurpose = true;
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        [ExcludeFromCodeCoverage]
        public void RegisterForEvents()
        {
            // Nothing to do
        }

        [ExcludeFromCodeCoverage]
        public void SetSearchServiceProgress(int progress)
        {
            // Nothing to do
        }

        [ExcludeFromCodeCoverage]
        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        [ExcludeFromCodeCoverage]
        public void UnregisterFromEvents()
        {
            // Nothing to do
        }
    }
}
