/*
 * Starts a line module configuration for a chosen base type and feeds the outcome back into the
 * line module. SetBaseTypeSolution stores the base type data and asks a start configuration
 * strategy to raise a start with the base type's order number. That strategy is built in the
 * constructor over the line module and a config input builder factory. Initialize wires the
 * strategy to a ControllerStateMachine around the start configuration service. When the strategy
 * reports a new result, the selected base type and the result's configuration are handed to the
 * line module, and when it reports a new state, that state is mirrored into
 * LineModuleConfigurationState.
 */
namespace Desktop.Converter.UI.Backend.LineModule.Controllers
{
    using LineModule.ControllerStrategies;
    using Desktop.Common.UI.Backend.Controller;
    using Shared.Common.ApplicationServices.Commons;
    using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
    using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
    using Shared.Converter.DomainModel.Common;
    using Shared.Converter.DomainModel.LineModule;
    using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
    using Shared.Converter.Infrastructure.Factories.Interfaces;
    using System.Globalization;
    using Siemens.Sizer.Logging.Interfaces;
    using System;

    /// <summary>Controller for setting the base type of a converter.</summary>
    public class SetBaseTypeController : IController, IDisposable
    {
        private ISizerLogger Logger { get; }
        /// <summary>
        /// Stays null until SetBaseTypeSolution runs, and the result handler does nothing while it
        /// is null.
        /// </summary>
        private BaseBaseTypeData _baseTypeData;
        private readonly ILineModule _lineModule;
        private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
        private readonly StartConfigurationLineModuleControllerStrategy _startConfigurationControllerStrategy;
        /// <summary>
        /// Created only in Initialize, so Deinitialize expects Initialize to have run first, while
        /// Dispose tolerates its absence.
        /// </summary>
        private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> _startConfigControllerStateMachine;
        private CultureInfo _cultureInfo;

        /// <summary>Defines the search service state property and notifies Events</summary>
        public SearchServiceState LineModuleConfigurationState
        {
            get => this._lineModuleConfigurationState;
            set
            {
                // Setting the same state again raises no event.
                if (value != this._lineModuleConfigurationState)
                {
                    this._lineModuleConfigurationState = value;
                    this.LineModuleConfigurationStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        
        /// <summary>Public event to inform other objects the line module configuration state has changed</summary>
        public event EventHandler LineModuleConfigurationStateChanged;
        
        /// <summary>
        /// Starts at __Uninitialized__, so the first mirrored state that differs from it raises
        /// LineModuleConfigurationStateChanged.
        /// </summary>
        private SearchServiceState _lineModuleConfigurationState = SearchServiceState.__Uninitialized__;

        /// <summary>Initializes a new instance of the SetBaseTypeController class.</summary>
        public SetBaseTypeController(ILineModule lineModule, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration, ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory, CultureInfo cultureInfo, ISizerLogger logger)
        {
            _lineModule = lineModule;
            _startConfiguration = startConfiguration;
            _cultureInfo = cultureInfo;
            Logger = logger;
            _startConfigurationControllerStrategy = new StartConfigurationLineModuleControllerStrategy(this._lineModule, lineModuleConfigInputBuilderFactory, this._cultureInfo);
        }

        /// <summary> Sets selected base type. </summary>
        public void SetBaseTypeSolution(BaseBaseTypeData baseTypeData)
        {
            this._baseTypeData = baseTypeData ?? throw new ArgumentNullException(nameof(baseTypeData));
            // Only the order number goes to the strategy, and the full data is kept for the result
            // handler.
            _startConfigurationControllerStrategy.RaiseStartConfiguration(this._baseTypeData.OrderNumber);
        }

        /// <summary> Initializes the set base type controller. </summary>
        public void Initialize()
        {
            // Subscribed before the state machine is built and initialized, so results raised from
            // then on reach the line module.
            this._startConfigurationControllerStrategy.ResultChanged += this.OnStartConfigurationControllerStrategyResultChanged;

            this._startConfigControllerStateMachine = new ControllerStateMachine
                <IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>(
                this._startConfiguration,
                this._startConfigurationControllerStrategy, Logger);
            this._startConfigControllerStateMachine.Initialize();
            
            // Attached after the state machine's Initialize returns, so state changes raised
            // during that call are not mirrored into LineModuleConfigurationState.
            this._startConfigurationControllerStrategy.StateChanged += this.OnStartConfigurationControllerStrategyStateChanged;
        }

        /// <summary> Deinitializes the set base type controller. </summary>
        public void Deinitialize()
        {
            // Both handlers are detached before the state machine is deinitialized, so strategy
            // events raised during its teardown do not reach this controller.
            this._startConfigurationControllerStrategy.StateChanged -= this.OnStartConfigurationControllerStrategyStateChanged;
            this._startConfigurationControllerStrategy.ResultChanged -= this.OnStartConfigurationControllerStrategyResultChanged;
            this._startConfigControllerStateMachine.Deinitialize();
        }

        private void OnStartConfigurationControllerStrategyStateChanged(object sender, EventArgs e)
        {
            if (this._startConfigurationControllerStrategy == null)
            {
                return; 
            }
            this.LineModuleConfigurationState = this._startConfigurationControllerStrategy.ServiceState;
        }

        private void OnStartConfigurationControllerStrategyResultChanged(object sender, EventArgs e)
        {
            if (this._lineModule != null && this._baseTypeData != null)
            {
                // The cast throws InvalidCastException if the stored data is another
                // BaseBaseTypeData subtype, and a missing result passes a null configuration.
                this._lineModule?.SetSelectedBaseTypeAndOptions(
                    (LineModuleBaseTypeData)this._baseTypeData, 
                    this._startConfigurationControllerStrategy.Result?.Configuration);
             }
        }

        public void Dispose()
        {
            // Disposes only the state machine, so event subscriptions stay attached unless
            // Deinitialize was called.
            this._startConfigControllerStateMachine?.Dispose();
        }
    }
}
