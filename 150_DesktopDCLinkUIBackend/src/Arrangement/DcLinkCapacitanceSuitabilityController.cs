using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance;
using Shared.DCLink.DomainModel.DcLinkCapacitance;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.Arrangement
{
    /// <summary>
    /// Controller providing the provided reactive values for <see cref="DcLinkCapacitanceSuitability"/> 
    /// and dealing with notification filtering.
    /// </summary>
    public class DcLinkCapacitanceSuitabilityController : IController, IChangeNotifiable
    {
        /// <summary>
        /// Feature id of the DC-link capacitance validation state.
        /// </summary>
        private const int DcLinkCapacitanceValidationStateFeatureId = 80041;

        /// <summary>
        /// The change observer.
        /// </summary>
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// The <see cref="DCLink"/> being observed and taken values from for UI.
        /// </summary>
        private readonly IDCLink _dcLink;

        /// <summary>
        /// Indicator of whether the underlying <see cref="IDCLink.GetValidationStateForDcLinkCapacitance"/> is pending.
        /// </summary>
        public bool IsPending { get; private set; }

        /// <summary>
        /// Gets the suitability values of the DC-link capacitance.
        /// </summary>
        public DcLinkCapacitanceSuitabilityValues Values { get; private set; }

        /// <summary>
        /// Gets the threshold values for evaluating the suitability of the <see cref="DcLinkCapacitanceSuitability"/>.
        /// </summary>
        public DcLinkCapacitanceSuitabilityLimits Limits { get; private set; }

        /// <summary>
        /// Gets the validation results for <see cref="DcLinkCapacitanceSuitability"/>.
        /// </summary>
        public DcLinkCapacitanceValidationResult ValidationResults { get; private set; }

        /// <summary>
        /// Event gets fired if underlying validation state changes.
        /// </summary>
        public event EventHandler OnValidationStateChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="DcLinkCapacitanceSuitabilityController"/> class.
        /// </summary>
        /// <param name="changeObserver">The change observer.</param>
        /// <param name="dcLink">The DC-link.</param>
        public DcLinkCapacitanceSuitabilityController(IChangeObserver changeObserver, IDCLink dcLink)
        {
            _changeObserver = changeObserver;
            _dcLink = dcLink;

            IsPending = false;
        }

        /// <inheritdoc />
        public void Initialize()
        {
            // Registration happens before the initial read, so a state change that lands after the
            // read still produces a notification.
            _changeObserver.Register(this, ((IReadOnlyIdentifiable)_dcLink).Id, new HashSet<int> { DcLinkCapacitanceValidationStateFeatureId });

            ValidateDcLinkCapacitanceResult dcLinkCapacitanceValidation = ((IReadOnlyDCLink)_dcLink).GetDcLinkCapacitanceValidation();

            // When no result exists yet, Values, Limits and ValidationResults stay null. IsPending
            // stays false even if a validation is already pending, because the state is not read
            // here.
            if (dcLinkCapacitanceValidation is not null)
            {
                Values = dcLinkCapacitanceValidation.SuitabilityValues;
                Limits = dcLinkCapacitanceValidation.SuitabilityLimits;
                ValidationResults = dcLinkCapacitanceValidation.ValidationResults;
            }
        }

        /// <inheritdoc />
        public void Deinitialize()
        {
            // Drops the registration made in Initialize, together with any other registrations of
            // this controller.
            _changeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// Event handler for changes in the <see cref="ValidationState"/>.
        /// </summary>
        private void OnDcLinkCapacitanceValidationStateChanged()
        {
            // Only Done and Pending update properties. Other states keep the previous values and
            // IsPending, yet the event below is still raised for every notification.
            var state = ((IReadOnlyDCLink)_dcLink).GetValidationStateForDcLinkCapacitance();

            // Done
            if (state == ValidationState.Done)
            {
                IsPending = false; // NOTE: May be redundant.

                ValidateDcLinkCapacitanceResult dcLinkCapacitanceValidation = ((IReadOnlyDCLink)_dcLink).GetDcLinkCapacitanceValidation();

                // Unlike in Initialize, a null result here clears previously shown values to null,
                // so subscribers must handle null properties.
                Values = dcLinkCapacitanceValidation?.SuitabilityValues;
                Limits = dcLinkCapacitanceValidation?.SuitabilityLimits;
                ValidationResults = dcLinkCapacitanceValidation?.ValidationResults;
            }
            // Pending
            else if (state == ValidationState.Pending)
            {
                // Values are left untouched while pending, so the UI can keep showing the last
                // ready result alongside the pending flag.
                IsPending = true;
            }
            // NOTE: NotCalculated, Invalid are currently not relevant for the UI.

            OnValidationStateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // The notification set is ignored; each notification triggers a fresh read of the
            // validation state. The registration covers only the validation-state feature.
            OnDcLinkCapacitanceValidationStateChanged();
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <returns>The type.</returns>
        Type IChangeNotifiable.GetType()
        {
            // Returns the runtime type of the controller, not the interface type.
            return GetType();
        }
    }
}
