/*
 * Turns the topology reported for the selected adapter into suitability details and a list of
 * unused endpoints for the UI. For each selected adapter it gets a topology strategy and state
 * machine pair from the factory, keyed by the adapter's id, and tears the pair down when the
 * selection changes or on Deinitialize. Each topology result runs Update, which builds a
 * suitability provider for the topology's main control unit, stores its details and raises
 * SuitabilityUpdated. Both properties keep their last values until a newer topology result
 * replaces them.
 */
namespace Desktop.DQ.UI.Backend.Controllers
{
    using Desktop.Common.UI.Backend.Controller;
    using Desktop.DQ.UI.Backend.ControllerContext;
    using Desktop.DQ.UI.Backend.ControllerContext.Factories;
    using Desktop.DQ.UI.Backend.Controllers.Suitability;
    using Desktop.DQ.UI.Backend.Interfaces;
    using Shared.Common.DomainModel.Commons.DriveCliq;
    using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
    using Shared.Common.UI.Backend.Suitability;
    using Shared.DQ.Infrastructure.Adapter.Interfaces;
    using System;
    using System.Collections.Generic;
    using Shared.DQ.DomainServices.Extensions;
    using Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;

    /// <summary>
    /// A controller that exposes the suitability details of a DQ provider.
    /// </summary>
    public sealed class SuitabilityDetailsController : ISuitabilityDetailsController
    {
        private readonly IDriveCliqSelectionManager _driveCliqSelectionManager;
        private readonly ISuitabilityDetailFactory _suitabilityDetailFactory;
        private readonly IGetDQTopologyControllerStrategyFactory _controllerStrategyFactory;
        /// <summary>
        /// This field and the two below are null while nothing is selected; the strategy and state
        /// machine are recreated on every adapter change.
        /// </summary>
        private IDriveCliqAdapter _dqAdapter;
        private IGetDriveCliqTopologyControllerStrategy _getTopologyStrategy;
        private IControllerStateMachine _getTopologyStateMachine;

        /// <summary>
        /// Initializes a new instance of the <see cref="SuitabilityDetailsController"/> class.
        /// </summary>
        /// <param name="driveCliqSelectionManager">The drive-cliq selection manager.</param>
        /// <param name="suitabilityDetailFactory">The suitability detail factory.</param>
        /// <param name="controllerStrategyFactory">The controller strategy factory.</param>
        public SuitabilityDetailsController(IDriveCliqSelectionManager driveCliqSelectionManager, ISuitabilityDetailFactory suitabilityDetailFactory, IGetDQTopologyControllerStrategyFactory controllerStrategyFactory)
        {
            this._driveCliqSelectionManager = driveCliqSelectionManager;
            this._suitabilityDetailFactory = suitabilityDetailFactory;
            this._controllerStrategyFactory = controllerStrategyFactory;
            // Empty defaults let consumers enumerate both properties before the first topology
            // arrives.
            this.SuitabilityDetails = Array.Empty<SuitabilityDetail>();
            this.UnusedEndpoints = Array.Empty<DriveCliqEndpoint>();
        }

        /// <inheritdoc />
        public IEnumerable<SuitabilityDetail> SuitabilityDetails { get; private set; }

        /// <inheritdoc />
        public IEnumerable<DriveCliqEndpoint> UnusedEndpoints { get; private set; }

        /// <inheritdoc />
        public event EventHandler SuitabilityUpdated;

        /// <inheritdoc />
        public void Initialize()
        {
            this._driveCliqSelectionManager.SelectedDQAdapterChanged += this.OnSelectedDQAdapterChanged;
            this._dqAdapter = this._driveCliqSelectionManager.SelectedDQAdapter;

            this.InitializeDeviceDependentStateMachines();
            // Update runs once right away to pick up a result that is already there; if the
            // strategy has none yet it returns, and the properties keep their current values.
            this.Update();
        }

        /// <inheritdoc />
        public void Deinitialize()
        {
            this._driveCliqSelectionManager.SelectedDQAdapterChanged -= this.OnSelectedDQAdapterChanged;
            // The adapter is cleared and then the strategy and state machine are torn down;
            // SuitabilityDetails and UnusedEndpoints are not reset.
            this._dqAdapter = null;

            this.DeinitializeDeviceDependentStateMachines();
        }

        private void OnSelectedDQAdapterChanged(object sender, EventArgs e)
        {
            // The old strategy is torn down before _dqAdapter changes, and no Update follows here;
            // new details appear once the new strategy reports a result.
            this.DeinitializeDeviceDependentStateMachines();

            this._dqAdapter = this._driveCliqSelectionManager.SelectedDQAdapter;

            this.InitializeDeviceDependentStateMachines();
        }

        private void InitializeDeviceDependentStateMachines()
        {
            // With no selected adapter no strategy is created, so Update returns early until an
            // adapter is selected.
            if (this._dqAdapter == null)
            {
                return;
            }

            (this._getTopologyStrategy, this._getTopologyStateMachine) = this._controllerStrategyFactory.Create(this._dqAdapter.Id);
            this._getTopologyStrategy.ResultChanged += this.OnGetTopologyResultChanged;
            // The result handler is attached before the state machine starts, so results raised
            // while it initializes reach Update.
            this._getTopologyStateMachine.Initialize();
        }

        private void DeinitializeDeviceDependentStateMachines()
        {
            // Each field is checked on its own, so this also works when nothing was created or
            // after an earlier call already cleared them.
            if (this._getTopologyStrategy != null)
            {
                this._getTopologyStrategy.ResultChanged -= this.OnGetTopologyResultChanged;
                this._getTopologyStrategy = null;
            }

            if (this._getTopologyStateMachine != null)
            {
                this._getTopologyStateMachine.Deinitialize();
                this._getTopologyStateMachine = null;
            }
        }

        private void OnGetTopologyResultChanged(object sender, EventArgs e)
        {
            this.Update();
        }

        private void Update()
        {
            if (this._getTopologyStrategy == null)
            {
                return;
            }

            var data = this._getTopologyStrategy.ServiceResult?.Topology;

            // With no result or no topology yet, the previous details stay and no event is raised.
            if (data == null)
            {
                return;
            }

            var factory = new SuitabilityProviderFactory(data, this._suitabilityDetailFactory);
            // The provider is chosen for the main control unit found among the topology's
            // endpoints; a null provider gives an empty details list.
            var suitabilityProvider = factory.Create(data.Endpoints.GetMainControlUnit());

            this.SuitabilityDetails = suitabilityProvider?.GetDetails() ?? Array.Empty<SuitabilityDetail>();
            // Unused endpoints come straight from the topology's validation values, whether or not
            // a provider was found.
            this.UnusedEndpoints = data.ValidationValues.UnusedEndpoints;
            this.SuitabilityUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
