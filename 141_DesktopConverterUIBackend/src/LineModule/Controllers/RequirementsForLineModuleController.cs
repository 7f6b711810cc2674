/*
 * Derives a line module requirements model from the state of a read-only DC link and republishes
 * it whenever that DC link reports a watched change. Initialize registers with the change observer
 * when a DC link exists, then computes the model once. Each Notify recomputes it, and Deinitialize
 * drops every registration. Each recomputation replaces RequirementsModel, and its setter raises
 * RequirementsChanged, so listeners hear of every update even when the new model matches the old
 * one. Power requirements are fetched through the DC link factory only when the DC link reports
 * its power suitability as valid.
 */
namespace Desktop.Converter.UI.Backend.LineModule.Controllers
{
    using Common;
    using Common.Models;
    using Desktop.Common.Infrastructure.Commons.Observer;
    using Desktop.Common.UI.Backend.Controller;
    using LineModule.Models;
    using Shared.Common.Infrastructure.Commons.ChangeListener;
    using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
    using Shared.DCLink.Infrastructure.Adapter.Interfaces;
    using Shared.Converter.Infrastructure.Factories.Interfaces;

    /// <summary>Controller for managing line module requirements and state information.</summary>
    public class RequirementsForLineModuleController : IRequirementsController, IChangeNotifiable
    {
        /// <summary>The change observer</summary>
        private readonly IChangeObserver _changeObserver;

        /// <summary>The readonly DC link</summary>
        private readonly IReadOnlyDCLink _readOnlyDcLink;

        /// <summary>The readonly factory to build DCLink from line module</summary>
        private readonly IDCLinkForLineModuleFactory _dclinkForLineModuleFactory;

        /// <inheritdoc/>
        public BaseRequirementsModel RequirementsModel 
        {
            get
            {
                return this._requirementsModel;
            }

            protected set
            {
                // The cast yields null for any model that is not a LineModuleRequirementsModel,
                // and the event still fires afterwards.
                this._requirementsModel = value as LineModuleRequirementsModel;
                this.RequirementsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc/>
        public event EventHandler RequirementsChanged;

        private LineModuleRequirementsModel _requirementsModel;
        /// <summary>
        /// Notification ids passed to Register, so only these changes on the DC link reach Notify.
        /// </summary>
        private readonly HashSet<int> _dcLinkNotifications = [80018];

        /// <summary>Initializes a new instance of the <see cref="RequirementsForLineModuleController"/> class.</summary>
        /// <param name="changeObserver">The change observer.</param>
        /// <param name="readOnlyDcLink">The read-only dclink.</param>
        /// <param name="dclinkForLineModuleFactory">The dclink object.</param>
        public RequirementsForLineModuleController(
            IChangeObserver changeObserver, 
            IReadOnlyDCLink readOnlyDcLink,  
            IDCLinkForLineModuleFactory dclinkForLineModuleFactory)
        {
            this._changeObserver = changeObserver;
            this._readOnlyDcLink = readOnlyDcLink;
            this._dclinkForLineModuleFactory = dclinkForLineModuleFactory;
        }

        /// <inheritdoc/>
        public void Initialize()
        {
            // Without a DC link there is nothing to observe, but UpdateRequirementsInformation
            // still sets a model so listeners get a defined state.
            if (_readOnlyDcLink != null)
            {
                this._changeObserver.Register(this, this._readOnlyDcLink.Id, this._dcLinkNotifications);
            }
            UpdateRequirementsInformation();
        }

        /// <inheritdoc/>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // The notification contents are not inspected, and any delivery triggers a full
            // recomputation.
            this.UpdateRequirementsInformation();
        }

        /// <inheritdoc/>
        public void Deinitialize()
        {
            this._changeObserver.UnRegisterAll(this);
        }

        private void UpdateRequirementsInformation()
        {
            if (_readOnlyDcLink == null)
            {
                // With no DC link supplied, every flag is false and there are no requirements.
                this.RequirementsModel = new LineModuleRequirementsModel(false, false, false, false, null);
                return;
            }

            switch (this._readOnlyDcLink.GetValidationStateForDcLinkPowerSuitability())
            {
                case Shared.Common.Infrastructure.Commons.ValidationState.NotValid:
                    this.RequirementsModel = new LineModuleRequirementsModel(false, true, false, false, null);
                    return;
                // Waiting and any unmatched state produce the same model, with only the third flag
                // set.
                case Shared.Common.Infrastructure.Commons.ValidationState.Waiting:
                    this.RequirementsModel = new LineModuleRequirementsModel(false, false, true, false, null);
                    return;
                case Shared.Common.Infrastructure.Commons.ValidationState.Valid:
                    {
                        // The factory is null-checked, and it or the DC link data may yield no
                        // power requirements. In that case requirements stays null and the first
                        // flag is false, so Valid suitability with no power data gives (false,
                        // false, false, false, null).
                        var dclinkForLineModule = this._dclinkForLineModuleFactory?.GetDclinkDataForLineModule(this._readOnlyDcLink.Id);
                        var powerRequirements = dclinkForLineModule?.GetPowerRequirementsOnDcLink();
                        var requirements = powerRequirements != null ? new LineModuleRequirementsUI(powerRequirements) : null;

                        bool hasRequirementsInformation = requirements != null;
                        this.RequirementsModel = new LineModuleRequirementsModel(hasRequirementsInformation, false, false, false, requirements);
                        return;
                    }

                default:
                    this.RequirementsModel = new LineModuleRequirementsModel(false, false, true, false, null); //unclear situation already guaranteed by DCLink constraint, so show "Evaluate simultaneity" button
                    return;
            }
        }
    }
}
