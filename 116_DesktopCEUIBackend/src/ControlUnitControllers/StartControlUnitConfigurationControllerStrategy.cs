/*
 * Holds the inputs for starting a control unit configuration and serves them as a
 * StartConfigurationInput with the Other use case. RaiseStartConfiguration stores the order
 * numbers, device and CPU ids, configuration consequences and property containers, then raises
 * InputChanged. Before that call GetStateOfInputs reports NotValid, because the order numbers are
 * still null. GetInputData reads only the device id, CPU id, consequences and culture from the
 * stored values. Results and service states from the search service are stored and re-raised as
 * ResultChanged and StateChanged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.CE.DomainModel;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Common.Infrastructure.Commons;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public class StartControlUnitConfigurationControllerStrategy :
        IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
    {
        private readonly IControlUnitConfigFactory _controlUnitConfigFactory;
        private readonly IControlUnitConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly CultureInfo _culture;

        private SearchServiceState _state;
        private StartConfigurationResult _result;
        /// <summary>
        /// Passed unchanged to the start-config input builder; null until RaiseStartConfiguration
        /// runs.
        /// </summary>
        private IDictionary<string, object> _configConsequences;
        private LineModulePropertyContainer _lineModuleProperty;
        private IEnumerable<AxisPropertyContainer> _axisPropertyContainers;
        /// <summary>
        /// Whether this is present, not what it contains, is what makes the inputs Valid.
        /// </summary>
        private IOrderNumbers _orderNumbers;
        private int _controlUnitId;
        private string _cpuOrderNumber;
        private string _cpuCncSoftware;
        private string _controlUnitDeviceId;
        private string _cpuId;

        [ExcludeFromCodeCoverage]
        public event EventHandler StateChanged;

        [ExcludeFromCodeCoverage]
        public event EventHandler ResultChanged;

        public event EventHandler InputChanged;

        public SearchServiceState ServiceState
        {
            get { return _state; }
            private set
            {
                _state = value;
                // Raised on every assignment, even when the state is unchanged.
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [ExcludeFromCodeCoverage]
        public StartConfigurationResult Result
        {
            get { return _result; }
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [ExcludeFromCodeCoverage]
        public StartControlUnitConfigurationControllerStrategy(IControlUnitConfigFactory controlUnitConfigFactory,
            IControlUnitConfigInputBuilderFactory configInputBuilderFactory, CultureInfo culture)
        {
            _controlUnitConfigFactory = controlUnitConfigFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _culture = culture;
        }

        [ExcludeFromCodeCoverage]
        public ValidationState GetStateOfInputs()
        {
            // Only the null check counts: passing null order numbers to RaiseStartConfiguration
            // returns the inputs to NotValid.
            return _orderNumbers == null ? ValidationState.NotValid : ValidationState.Valid;
        }

        [ExcludeFromCodeCoverage]
        public StartConfigurationInput GetInputData()
        {
            // A fresh input is built from the current fields on each call, so values from a later
            // RaiseStartConfiguration are picked up on the next call. If this is called before
            // RaiseStartConfiguration, the device id, CPU id and consequences are all null.
            return new StartConfigurationInput(
                _configInputBuilderFactory.GetControlUnitInputBuilder4StartConfig(_controlUnitDeviceId, new ConfigInput4NoInput(), _cpuId, _configConsequences, _culture), ConfigurationUseCase.Other);
        }

        [ExcludeFromCodeCoverage]
        public void RegisterForEvents()
        {
            // Nothing to do
        }

        [ExcludeFromCodeCoverage]
        public void UnregisterFromEvents()
        {
            // Nothing to do
        }

        [ExcludeFromCodeCoverage]
        public void SetSearchServiceProgress(int progress)
        {
            // Nothing to do
        }

        [ExcludeFromCodeCoverage]
        public void SetSearchServiceResult(StartConfigurationResult result)
        {
            // Assigning through the property raises ResultChanged; nothing else is done with the
            // result here.
            Result = result;
        }

        [ExcludeFromCodeCoverage]
        public void SetSearchServiceState(SearchServiceState state)
        {
            ServiceState = state;
        }

        [ExcludeFromCodeCoverage]
        public void RaiseStartConfiguration(IOrderNumbers orderNumbers, string controlUnitDeviceId, int controlUnitId, string cpuOrderNumber, string cpuCncSoftware, IDictionary<string, object> configConsequences,
            LineModulePropertyContainer lineModuleProperty, IEnumerable<AxisPropertyContainer> axisPropertyContainers, string cpuId)
        {
            // All fields are overwritten together before InputChanged fires. Listeners that read
            // GetInputData or GetStateOfInputs from the event therefore see the complete new set.
            _orderNumbers = orderNumbers;
            _controlUnitId = controlUnitId;
            _cpuOrderNumber = cpuOrderNumber;
            _controlUnitDeviceId = controlUnitDeviceId;
            _cpuId = cpuId;
            _cpuCncSoftware = cpuCncSoftware;
            _configConsequences = configConsequences;
            _lineModuleProperty = lineModuleProperty;
            _axisPropertyContainers = axisPropertyContainers;
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
