/*
 * Adapts a control unit to the generic get-configuration workflow. It supplies the configuration
 * input for the control unit and stores the result and state the search service pushes back. Each
 * stored result or state raises its own event. After RegisterForEvents, changes to the control
 * unit list, control unit selection or series, or the project's read-only switch raise
 * InputChanged. Listeners can then fetch fresh input via GetInputData. UnregisterFromEvents drops
 * all of this instance's registrations at once.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public class GetControlUnitConfigurationControllerStrategy : IGetConfigurationControllerStrategy, IChangeNotifiable
    {
        private readonly IControlElectronicsGroup _ceGroupAdapter;
        private readonly IControlElectronicsAdapter _ceAdapter;
        private readonly IReadOnlyProject _projectAdapter;
        private readonly IReadonlyControlUnitAdapter _controlUnit;
        private readonly IControlUnitConfigFactory _controlUnitConfigFactory;
        private readonly IControlUnitConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IChangeObserver _changeObserver;
        private readonly System.Globalization.CultureInfo _culture;

        /// <summary>
        /// Selection and series changes on the control unit both change the input the builder would
        /// produce.
        /// </summary>
        private readonly HashSet<int> _controlUnitNotifications = new()
        {
            (int)Shared.CE.DomainModel.Notification.ControlUnitNotificationId.ControlUnitSelectionChanged,
            (int)Shared.CE.DomainModel.Notification.ControlUnitNotificationId.DmSeriesChanged
        };
        private readonly HashSet<int> _controlElectronicsGroupNotifications = new() { (int)Shared.CE.DomainModel.Notification.ControlElectronicsGroupNotificationId.ControlUnitListChanged };
        /// <summary>
        /// Watched on the project group id, not the project itself.
        /// </summary>
        private readonly HashSet<int> _projectNotifications = new() { (int)Shared.CE.DomainModel.Notification.ProjectNotificationId.ReadOnlySwitched };

        public event EventHandler? InputChanged;
        public event EventHandler? ResultChanged;
        public event EventHandler? StateChanged;


        private GetConfigurationResult _result;

        /// <summary>
        /// Each assignment raises ResultChanged, even when the same result is set again.
        /// </summary>
        public GetConfigurationResult Result
        {
            get { return _result; }
            set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private SearchServiceState _state;

        /// <summary>
        /// Only SetSearchServiceState changes the state, and every change raises StateChanged.
        /// </summary>
        public SearchServiceState State
        {
            get => _state;
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public GetControlUnitConfigurationControllerStrategy(
            IControlElectronicsGroup ceGroupAdapter,
            IControlElectronicsAdapter ceAdapter,
            IReadOnlyProject projectAdapter,
            IReadonlyControlUnitAdapter controlUnit,
            IControlUnitConfigFactory controlUnitConfigFactory,
            IControlUnitConfigInputBuilderFactory configInputBuilderFactory,
            IChangeObserver changeObserver,
            System.Globalization.CultureInfo culture)
        {
            _ceGroupAdapter = ceGroupAdapter;
            _ceAdapter = ceAdapter;
            _projectAdapter = projectAdapter;
            _controlUnit = controlUnit;
            _controlUnitConfigFactory = controlUnitConfigFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _changeObserver = changeObserver;
            _culture = culture;
        }

        public GetConfigurationInput GetInputData()
        {
            // A new builder is created on every call for the control unit's id with an empty
            // config input and the injected culture, so repeated calls reflect the current data.
            var controlUnitInputBuilder = _configInputBuilderFactory.GetControlUnitInputBuilder(_controlUnit.Id, new ConfigInput4NoInput(), _culture);
            return new GetConfigurationInput(
                controlUnitInputBuilder,
                Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.ConfigurationUseCase.Other
            );
        }

        /// <summary>
        /// There is no user input to check here, so inputs always count as valid.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            return ValidationState.Valid;
        }

        public void RegisterForEvents()
        {
            _changeObserver.Register(this, _ceGroupAdapter.Id, _controlElectronicsGroupNotifications);
            _changeObserver.Register(this, _controlUnit.Id, _controlUnitNotifications);
            // The order of the three registrations does not matter; each source is unregistered
            // together in UnregisterFromEvents.
            _changeObserver.Register(this, _projectAdapter.GetProjectGroupId(), _projectNotifications);
        }

        public void UnregisterFromEvents()
        {
            // UnRegisterAll removes every source at once, so the three ids need not be listed
            // again.
            _changeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// Progress is ignored; only result and state are forwarded to listeners.
        /// </summary>
        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceResult(GetConfigurationResult result)
        {
            Result = result;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Any of the subscribed notifications only marks the input as changed; the result is
            // not recomputed here.
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The explicit interface member returns the runtime type of this strategy.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
