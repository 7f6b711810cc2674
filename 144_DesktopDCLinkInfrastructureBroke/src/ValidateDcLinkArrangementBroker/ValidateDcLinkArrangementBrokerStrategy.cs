/*
 * Supplies the input for the arrangement validation of one DC link and stores its result and state
 * back on that link. GetInputData gathers limits, item inputs and per-link data from the
 * collector, then adds order data, a plugin error flag, the power component flag and the ordered
 * bridge pack count read from the link. RegisterForEvents subscribes line modules, braking modules
 * and the link's own property codes through a DcLinkRegistrationHelper. Notify lets the helper
 * adjust registrations for created or removed modules, then raises InputChanged.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Commons;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkArrangement;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Logging.Interfaces;
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkArrangementBroker
{
    public sealed class ValidateDcLinkArrangementBrokerStrategy : IBrokerStrategy<ValidateDcLinkArrangementInput, ValidateDcLinkArrangementResult>, IChangeNotifiable
    {
        private readonly IProject _project;
        private readonly IDCLink _dcLink;
        private readonly IArrangementInputCollector _inputCollector;
        /// <summary>
        /// Receives this strategy as its notifiable target; every registration in RegisterForEvents
        /// goes through it.
        /// </summary>
        private readonly DcLinkRegistrationHelper _registrationHelper;

        /// <summary>
        /// Raised with empty arguments at the end of each Notify call, so subscribers must read the
        /// inputs again themselves.
        /// </summary>
        public event EventHandler InputChanged;

        /// <summary>
        /// Codes for changes on the link itself, registered for the link's Id in RegisterForEvents.
        /// </summary>
        private readonly HashSet<int> _dcLinkPropertyNotifications = new()
        {
            80015,
            80016,
            80002,
            80004,
            80018,
            80029,
            80022,
            80021,
            80017,
            80039
        };

        /// <summary>
        /// Used both when registering each current line module and in Notify for created or removed
        /// line modules, so the two paths share one list.
        /// </summary>
        private readonly HashSet<int> _lineModuleNotifications = new()
        {
            40003,
            40005,
        };
        public ValidateDcLinkArrangementBrokerStrategy(IProject project, IDCLink dcLink,IChangeObserver changeObserver,
            IArrangementInputCollector inputCollector)
        {
            _project = project;
            _dcLink = dcLink;
            _registrationHelper = new DcLinkRegistrationHelper(changeObserver, _project, this);
            _inputCollector = inputCollector;
        }

        public ValidateDcLinkArrangementInput GetInputData()
        {
            var limits = _inputCollector.GetLimits(_dcLink);
            // ToArray evaluates the item and order sequences now, so the input holds a snapshot
            // taken at this call.
            var items = _inputCollector.GetItemInputs(_dcLink).ToArray();
            var orderData = _dcLink.GetArrangementOrderData().ToArray();
            var dataForDcLink = _inputCollector.GetDataForDcLink(_dcLink.Id);
            // Read once and used twice below. For example, common Ok with own Error gives true,
            // common Ok with own Ok gives false, and common Error gives true whatever the own
            // result is.
            ValidationResult pluginCommonValidationResult = _dcLink.GetCommonValidationResult();
            // A plugin error is reported when the common result is Error, or when the link's own
            // result is Error while the common result is Ok.
            var hasPluginError = pluginCommonValidationResult == ValidationResult.Error ||
                (_dcLink.GetValidationResult() == ValidationResult.Error && pluginCommonValidationResult == ValidationResult.Ok);
            var showPowerComponents = _dcLink.GetShowPowerComponents();
            int orderedDclBPCount = _dcLink.GetOrderedDCLinkBridgesPackCount();

            return new ValidateDcLinkArrangementInput(
                limits,
                items,
                orderData,
                dataForDcLink,
                hasPluginError,
                showPowerComponents,
                orderedDclBPCount);
        }

        /// <summary>
        /// Besides the null check, the project must still resolve the link's Id, so a link removed
        /// from the project is not calculated even though this strategy still holds it.
        /// </summary>
        public bool IsCalculationNecessary()
        {
            return _dcLink != null && _project.GetDCLinkById(_dcLink.Id) != null;
        }

        public ValidationState GetStateOfInputs()
        {
            return _dcLink.GetCommonValidationState();
        }

        /// <summary>
        /// Result and state are stored through the link's arrangement-specific members, not the
        /// ones the assignment strategy calls.
        /// </summary>
        public void SetValidationResult(ValidateDcLinkArrangementResult result)
        {
            _dcLink.SetValidationResultForArrangement(result);
        }

        public void DeleteValidationResult()
        {
            _dcLink.DeleteValidationResultForArrangement();
        }

        public void DeleteValidationState()
        {
            _dcLink.DeleteValidationStateForArrangement();
        }

        public void SetValidationState(ValidationState validationState)
        {
            _dcLink.SetValidationStateForArrangement(validationState);
        }

        /// <summary>
        /// Registers only the line and braking modules the link reports at this call. Line modules
        /// get their code set, braking modules get none passed here, and the link's property codes
        /// are registered last.
        /// </summary>
        public void RegisterForEvents()
        {
            foreach (var lineModule in _dcLink.GetLineModules())
            {
                _registrationHelper.RegisterForLineModule(lineModule.Id, _lineModuleNotifications);
            }
            foreach (var brakingModuleId in _dcLink.GetBrakingModules())
            {
                _registrationHelper.RegisterForBrakingModule(brakingModuleId.Id);
            }
            _registrationHelper.Register(_dcLink.Id, _dcLinkPropertyNotifications);
        }

        public void UnregisterFromEvents()
        {
            _registrationHelper.UnRegisterAll();
        }

        /// <summary>
        /// The helper first updates registrations for created or removed modules; InputChanged is
        /// then raised on every call, whichever notification arrived.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            _registrationHelper.OnLineModuleCreatedOrRemoved(notifications, _lineModuleNotifications);
            _registrationHelper.OnBrakingModuleCreatedOrRemoved(notifications);
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
