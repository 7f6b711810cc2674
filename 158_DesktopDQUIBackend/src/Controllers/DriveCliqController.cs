/*
 * Keeps a provider list and the current provider selection for the UI in step with a
 * provider-search service and a shared selection manager. Initialize gets a strategy and state
 * machine pair from the factory, subscribes to their busy-state and result events and to the
 * manager's selection event, then starts the state machine; Deinitialize undoes these steps and
 * resets the list and selection. Each new result replaces DQProviders and then reconciles the
 * selection. Selection changes, including those made through SelectDQProvider, come back through
 * the manager's event into the same reconciliation.
 */
namespace Desktop.DQ.UI.Backend.Controllers
{
    using Desktop.Common.UI.Backend.Controller;
    using Desktop.DQ.UI.Backend.ControllerContext.Factories;
    using Desktop.DQ.UI.Backend.Interfaces;
    using Shared.Project.Infrastructure.Adapter.Interfaces;
    using Shared.DQ.DomainModel;
    using Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A controller to manage the selected DQ provider.
    /// </summary>
    public sealed class DriveCliqController : IDriveCliqController
    {
        private readonly IProject _project;
        private readonly IDriveCliqSelectionManager _selectionManager;
        private readonly IGetDQProvidersControllerStrategyFactory _controllerStrategyFactory;
        /// <summary>
        /// Set by Initialize together with the state machine on the next line; both stay null until
        /// then, and Deinitialize uses them without checks, so it expects Initialize to have run
        /// first.
        /// </summary>
        private ControllerContext.IGetDriveCliqProvidersControllerStrategy _getDQProvidersControllerStrategy;
        private IControllerStateMachine _getDQProvidersStateMachine;

        /// <summary>
        /// Initializes a new instance of the <see cref="DriveCliqController"/> class.
        /// </summary>
        public DriveCliqController(IDriveCliqSelectionManager selectionManager, IProject project, IGetDQProvidersControllerStrategyFactory controllerStrategyFactory)
        {
            this._selectionManager = selectionManager;
            this._project = project;
            this._controllerStrategyFactory = controllerStrategyFactory;
            // Starts as an empty array rather than null, so UpdateSelectedDQProvider and consumers
            // can enumerate it before any search result arrives.
            this.DQProviders = Array.Empty<DQProviderInfo>();
        }

        /// <inheritdoc/>
        public IReadOnlyList<DQProviderInfo> DQProviders { get; private set; }

        /// <inheritdoc/>
        public DQProviderInfo SelectedDQProvider { get; private set; }

        /// <inheritdoc/>
        public bool IsServiceBusy { get; private set; }

        /// <inheritdoc/>
        public event EventHandler DQProvidersChanged;

        /// <inheritdoc/>
        public event EventHandler SelectedDQProviderChanged;

        /// <inheritdoc/>
        public event EventHandler ServiceBusyChanged;

        /// <inheritdoc/>
        public void Initialize()
        {
            this._selectionManager.SelectedDQAdapterChanged += this.OnSelectedDQAdapterChanged;

            (this._getDQProvidersControllerStrategy, this._getDQProvidersStateMachine) = this._controllerStrategyFactory.Create();
            // The handlers are attached before the state machine is initialized, so busy states
            // and results raised while it starts still reach this controller.
            this._getDQProvidersControllerStrategy.ServiceStateChanged += this.OnServiceStateChanged;
            this._getDQProvidersControllerStrategy.ResultChanged += this.OnDQProvidersChanged;
            this._getDQProvidersStateMachine.Initialize();
        }

        /// <inheritdoc/>
        public void Deinitialize()
        {
            this._selectionManager.SelectedDQAdapterChanged -= this.OnSelectedDQAdapterChanged;

            this._getDQProvidersControllerStrategy.ServiceStateChanged -= this.OnServiceStateChanged;
            this._getDQProvidersControllerStrategy.ResultChanged -= this.OnDQProvidersChanged;
            this._getDQProvidersStateMachine.Deinitialize();

            // The list and the selection are reset without raising DQProvidersChanged or
            // SelectedDQProviderChanged.
            this.DQProviders = Array.Empty<DQProviderInfo>();
            this.SelectedDQProvider = null;
        }

        /// <inheritdoc/>
        public void SelectDQProvider(string deviceId, bool saveSelection)
        {
            // With saveSelection the device id is stored in the project before the manager is
            // told, so the stored and active choices match; SelectedDQProvider itself follows
            // later through OnSelectedDQAdapterChanged.
            if (saveSelection)
            {
                this._project.SetSelectedDeviceIdOnDqEditor(deviceId);
            }

            this._selectionManager.SelectDQAdapter(deviceId);
        }

        private void OnSelectedDQAdapterChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedDQProvider();
        }

        private void OnServiceStateChanged(object sender, SearchServiceState state)
        {
            // Busy means any state other than the two final ones: ServiceSucceeded and
            // ServiceFailed give false, and every other SearchServiceState gives true. The event
            // is raised on every state change, even when the flag keeps its value.
            this.IsServiceBusy = state is not SearchServiceState.ServiceSucceeded and not SearchServiceState.ServiceFailed;
            this.ServiceBusyChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnDQProvidersChanged(object sender, EventArgs e)
        {
            this.UpdateDQProviders();
        }

        private void UpdateDQProviders()
        {
            // A missing service result yields an empty list; ToArray copies the providers, so
            // later changes to the result's sequence do not alter DQProviders.
            this.DQProviders = this._getDQProvidersControllerStrategy.ServiceResult?.Providers.ToArray() ?? Array.Empty<DQProviderInfo>();
            this.DQProvidersChanged?.Invoke(this, EventArgs.Empty);

            // Reconciling after the list event keeps the selection inside the new list, for
            // example when the selected provider is no longer among the results.
            this.UpdateSelectedDQProvider();
        }

        private void UpdateSelectedDQProvider()
        {
            string newId = this._selectionManager.SelectedDQAdapter?.Id;

            // Example: with providers A and B and manager selection C, C is not in the list, so
            // newId becomes A and the manager is asked to select A. With manager selection B while
            // SelectedDQProvider is still A, the else branch switches to B.
            if (string.IsNullOrEmpty(newId) || !this.DQProviders.Any(x => x.DeviceId == newId))
            {
                newId = this.DQProviders.FirstOrDefault()?.DeviceId;
                // For an empty list newId is null; the selection is cleared and the event raised
                // only if something was selected, so repeated empty results raise nothing.
                if (newId == null && this.SelectedDQProvider != null)
                {
                    this.SelectedDQProvider = null;
                    this.SelectedDQProviderChanged?.Invoke(this, EventArgs.Empty);
                }

                // Apart from clearing it for an empty list, this does not set SelectedDQProvider
                // directly; it relies on the manager raising SelectedDQAdapterChanged, which
                // re-enters this method with an id now in the list.
                this._selectionManager.SelectDQAdapter(newId);
            }
            else if (newId != this.SelectedDQProvider?.DeviceId)
            {
                // Reached only when the id is in the list and differs from the current one; an
                // unchanged id raises no event.
                this.SelectedDQProvider = this.DQProviders.FirstOrDefault(x => x.DeviceId == newId);
                this.SelectedDQProviderChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
