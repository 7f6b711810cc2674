using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using System;
using System.Windows.Threading;

namespace Siemens.Dalrilin.CPD.SoftStarterSimulation.ViewModels
{
    /// <summary>
    /// Represent a soft starter configuration view model.
    /// </summary>
    /// <seealso cref="ConfigPageViewModel" />
    public class StsConfigurationViewModel : ConfigPageViewModel
    {
        #region fields

        private protected IReadOnlyDevice Device;
        private protected ICpdServiceContainer? Service;

        internal ICpdElectricalLoad ElectricalLoadModel;

        private protected Disabler SavingDisabler = new Disabler();

        private protected IParamterizedCpdPluginCommand? SaveCommand;
        private protected readonly ICpdService CpdService;

        protected internal readonly SimulationState? StsSimulationState;
        private protected readonly Dispatcher Dispatcher;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="StsConfigurationViewModel" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="service">The CPD service container.</param>
        /// <param name="electricalLoadIecModel">The electrical load model.</param>
        /// <param name="saveCommand">The plugin save command.</param>
        /// <param name="cpdService">The CPD service.</param>
        public StsConfigurationViewModel(IReadOnlyDevice device, ICpdServiceContainer? service, ICpdElectricalLoad electricalLoadIecModel, IParamterizedCpdPluginCommand? saveCommand, ICpdService cpdService)
            : base(service?.Backend.CultureProvider.GetCurrentCulture(), service?.Backend.SessionStorage)
        {
            Device = device;
            Service = service;
            ElectricalLoadModel = electricalLoadIecModel;
            // The simulation state is read once here; Save writes this same reference back to the
            // load model.
            StsSimulationState = electricalLoadIecModel?.StsSimulationState;
            SaveCommand = saveCommand;
            CpdService = cpdService;
            // The dispatcher of the constructing thread is captured, so the view model must be
            // created on the UI thread.
            Dispatcher = Dispatcher.CurrentDispatcher;

            // Initialize is sealed, so derived view models cannot change what runs during
            // construction.
            Initialize();
        }

        private protected IReadOnlyGroup? LoadFeederGroup => Device?.GetGroup();

        #region public methods

        /// <inheritdoc />
        public sealed override void Initialize()
        {
            base.Initialize();
        }

        /// <inheritdoc />
        public override void Save()
        {
            // Saving is skipped entirely while the disabler is off, including the invalid-status
            // marking and the property notification.
            if (SavingDisabler.IsEnabled)
            {
                ElectricalLoadModel.StsSimulationState = StsSimulationState;
                // Without a save command nothing is written and the feeder is not marked outdated,
                // but the notification below still fires.
                SaveCommand?.ExecuteAsNewPluginCommand(ElectricalLoadModel, "SoftStarterChanged", graph =>
                {
                    // The feeder group is marked as having an outdated simulation inside the same
                    // command graph as the load change.
                    CpdService.CpdDataProvider.SetStsSimulationInvalidStatus(LoadFeederGroup, true, graph);
                });

                // Raised after the command so the load type symbol refreshes from the saved state.
                OnPropertyChanged("LoadTypeSymbolVm");
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Returns double value as invariant culture string, so that it can be safely passed to STS engine.
        /// </summary>
        /// <param name="value">The input value.</param>
        /// <returns>Formatted text of a floating-point number.</returns>
        protected string? GetDoubleValueAsInvariantCultureString(string value) => value?.Replace(CurrentCulture.NumberFormat.NumberDecimalSeparator, ".", StringComparison.Ordinal);

        /// <summary>
        /// Sets the STS simulation validation for the modified line feeder.
        /// </summary>
        /// <param name="graph">The graph.</param>
        private void SetStsSimulationInvalid(IGraph graph)
        {
            CpdService.CpdDataProvider.SetStsSimulationInvalidStatus(LoadFeederGroup, true, graph);
        }

        #endregion
    }
}
