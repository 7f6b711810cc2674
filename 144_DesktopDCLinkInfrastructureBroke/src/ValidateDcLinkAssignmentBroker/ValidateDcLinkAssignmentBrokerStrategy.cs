/*
 * Builds the input for validating the axes assigned to one DC link, derives a combined state from
 * those axes and their motors, and stores result and state on the link. GetInputData joins a dim
 * spec provider for the link, project-wide converter data and one AxisInformationForInput per
 * assigned axis. RegisterForEvents subscribes the project group under one code directly on the
 * observer. It then uses a DcLinkRegistrationHelper for the link, each assigned axis with its
 * converter codes, the line modules and each axis's motor. Notify hands the same code sets back to
 * the helper, then raises InputChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Commons;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.ApplicationServices.VS_ValidateDCLink;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.ProductRule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkAssignmentBroker
{
    public class ValidateDcLinkAssignmentBrokerStrategy
        : IBrokerStrategy<ValidateDcLinkAssignmentInput, ValidateDcLinkAssignmentResult>, IChangeNotifiable
    {
        private readonly IChangeObserver _changeObserver;
        private readonly IProject _project;
        private readonly IDCLink _dcLink;

        /// <summary>
        /// Axis codes, passed together with the converter codes to RegisterForAxis for each
        /// assigned axis, and again to OnDcLinkAssignmentChanged in Notify.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new()
        {
            20107,
            20106,
            20108,
            20116,
            20007,
            20005,
            20001,
            20013,
            60603,
            60605,
        };
        /// <summary>
        /// Converter codes, used for axis registration and in Notify for both converter existence
        /// and assignment changes.
        /// </summary>
        private readonly HashSet<int> _converterNotifications = new()
        {
            40003,
            40007,
        };
        /// <summary>
        /// Line module codes for this check; the arrangement strategy registers a different set for
        /// its line modules.
        /// </summary>
        private readonly HashSet<int> _lineModuleNotifications = new()
        {
            40009,
        };
        /// <summary>
        /// Motor codes, registered for each assigned axis's motor and handed to both the motor and
        /// the assignment handlers in Notify.
        /// </summary>
        private readonly HashSet<int> _motorNotifications = new()
        {
            30008,
            31001,
        };

        private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory;
        private readonly IDimSpecProviderFactory _dimSpecProviderFactory;
        private readonly DcLinkRegistrationHelper _registrationHelper;

        public event EventHandler InputChanged;

        public ValidateDcLinkAssignmentBrokerStrategy(IChangeObserver changeObserver, IProject project, IDCLink dcLink,
            IConverterForDcLinkFactory converterDataForDcLinkFactory, IDimSpecProviderFactory dimSpecProviderFactory)
        {
            _changeObserver = changeObserver;
            _project = project;
            _dcLink = dcLink;
            _converterDataForDcLinkFactory = converterDataForDcLinkFactory;
            _dimSpecProviderFactory = dimSpecProviderFactory;

            // Built with this strategy as its target; every registration except the group-wide one
            // goes through it.
            _registrationHelper = new DcLinkRegistrationHelper(_changeObserver, _project, this);
        }

        public ValidateDcLinkAssignmentInput GetInputData()
        {
            // A new dim spec provider is created for the link on every call.
            IDcLinkDimSpecProvider dcLinkDimSpecProvider = _dimSpecProviderFactory.Create(_dcLink.Id);

            DCLinkInformationForInput dcLinkInformationForInput = new DCLinkInformationForInput(_dcLink.Id,
                _dcLink.Name, dcLinkDimSpecProvider);

            // Converter data for the whole project, looked up below by axis Id.
            Dictionary<string, IConverterDataForDclink> converters =
                _converterDataForDcLinkFactory.GetConverterDataUnderProject();

            // With no assigned axes or no converter data, the input carries an empty axis list and
            // the converters value as received, which may be null.
            if (!_dcLink.GetAssignedAxes().Any() || converters == null)
            {
                return new ValidateDcLinkAssignmentInput(dcLinkInformationForInput,
                    new List<AxisInformationForInput>(), converters);
            }

            List<AxisInformationForInput> axisInformation = new List<AxisInformationForInput>();
            // Axis Ids within the link's group scope, read once before the loop; each axis is then
            // marked by whether its Id is among them.
            string[] scopeOfNodes = _project.GetAxisIdsFromScopeOfGroup(_dcLink.Id).ToArray();

            foreach (var axisId in _dcLink.GetAssignedAxes())
            {
                IAxis axis = _project.GetAxis(axisId);

                // NaN marks an axis without a converter entry. For example, a dictionary that
                // lacks the axis Id leaves calculatedDcLinkVoltage as NaN.
                double dcLinkVoltage = double.NaN;
                if (converters.ContainsKey(axis.Id))
                {
                    dcLinkVoltage = converters[axis.Id].GetDcLinkVoltage();
                }

                // Read once and used for two arguments. When false, calculatedMinUndervoltage is
                // null and fluctuationEnabled is false; when true, the calculated minimum
                // undervoltage is passed.
                bool shortTermFluctuationsEnabled = axis.GetPortfolioSettings().GetShortTermFluctuationsEnabled();

                axisInformation.Add(new AxisInformationForInput(
                    id: axis.Id,
                    supplySystem: axis.GetPortfolioSettings().GetStandardSupplySystem(),
                    axisName: axis.Name,
                    minLineVoltage: axis.GetPortfolioSettings()
                        .GetPermanentlyDivergentSupplyVoltage().Value,
                    calculatedDcLinkVoltage: dcLinkVoltage,
                    assignedDcLinkId: _dcLink.Id,
                    axisType: axis.GetPortfolioSettings().GetAxisDriveType(),
                    axisCertificates: axis.GetPortfolioSettings().GetProductCertificates(),
                    ambientConditions: axis.GetPortfolioSettings()
                        .GetAmbientConditions4FrequencyConverter(),
                    isUnderDcLinkGroup: scopeOfNodes.Contains(axis.Id),
                    calculatedMinUndervoltage: !shortTermFluctuationsEnabled
                        ? null
                        : axis.GetPortfolioSettings().GetCalculatedMinTempUndervoltage(),
                    fluctuationEnabled: shortTermFluctuationsEnabled,
                    lineModuleType: axis.GetPortfolioSettings().GetPortfolioLineModule(),
                    connectedAxisId: _project.GetConnectedAxisId(axis)
                    ));
            }

            return new ValidateDcLinkAssignmentInput(dcLinkInformationForInput, axisInformation, converters);
        }

        /// <summary>
        /// Checks only the reference; unlike the arrangement strategy, it does not ask the project
        /// whether the link still exists.
        /// </summary>
        public bool IsCalculationNecessary()
        {
            return _dcLink != null;
        }

        /// <summary>
        /// Worst state wins, in this order: Pending (not calculated), Failed (modification necessary),
        /// Pending (dependent not calculated), Done. No assigned axes yields Done.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            // Both queries are deferred and run only when Concat, Distinct and ToList evaluate
            // them below, each looking every axis up once.
            var validationStatesAxis = _dcLink.GetAssignedAxes()
                .Select(x => _project.GetAxis(x).GetPortfolioSettings().GetValidationStateForCalculatedVoltages());

            // An axis without a motor counts as Done, so it never holds back the result.
            var validationStatesMotor = _dcLink.GetAssignedAxes()
                .Select(x => _project.GetAxis(x).GetMotor()?.GetValidateMotorValidationState() ??
                             ValidationState.Done);

            // For example, axis states Done and Failed with motor states Done and Done leave Done
            // and Failed, so Failed is returned; any Pending in the list returns Pending first.
            List<ValidationState> validationResults =
                validationStatesAxis.Concat(validationStatesMotor).Distinct().ToList();

            if (validationResults.Contains(ValidationState.Pending))
            {
                return ValidationState.Pending;
            }

            if (validationResults.Contains(ValidationState.Failed))
            {
                return ValidationState.Failed;
            }

            if (validationResults.Contains(ValidationState.Pending))
            {
                return ValidationState.Pending;
            }

            return ValidationState.Done;
        }

        public void SetValidationResult(ValidateDcLinkAssignmentResult result)
        {
            // ToList copies the assigned axes into a new list before they are stored on the link
            // with the result.
            _dcLink.SetValidationResult(result.ValidationResult, result.AssignedAxes.ToList());
        }

        public void DeleteValidationResult()
        {
            _dcLink.DeleteValidationResult();
        }

        public void DeleteValidationState()
        {
            _dcLink.DeleteValidationState();
        }

        public void SetValidationState(ValidationState validationState)
        {
            _dcLink.SetValidationState(validationState);
        }

        public void RegisterForEvents()
        {
            // This group-wide registration is made directly on the observer rather than through
            // the helper; the link's own codes follow through the helper.
            _changeObserver.Register(this, _project.GetProjectGroupId(),
                new HashSet<int>
                {
                    15024
                });
            _registrationHelper.Register(_dcLink.Id,
                new HashSet<int>
                {
                    80001,
                    80022
                });

            // Each assigned axis is registered with both the axis and the converter code sets.
            foreach (var axisId in _dcLink.GetAssignedAxes())
            {
                _registrationHelper.RegisterForAxis(axisId, _axisNotifications, _converterNotifications);
            }

            foreach (var lineModule in _dcLink.GetLineModules())
            {
                _registrationHelper.RegisterForLineModule(lineModule.Id, _lineModuleNotifications);
            }

            // The assigned axes are walked a second time here; an axis whose lookup returns null,
            // or that has no motor Id, gets no motor registration.
            foreach (var axisId in _dcLink.GetAssignedAxes())
            {
                string motorId = _project.GetAxis(axisId)?.GetMotorId();

                if (motorId != null)
                {
                    _registrationHelper.RegisterForMotor(motorId, _motorNotifications);
                }
            }
        }

        public void UnregisterFromEvents()
        {
            _registrationHelper.UnRegisterAll();
        }

        /// <summary>
        /// Converter, assignment, line module and motor registrations are updated through the
        /// helper in this order, each with the code sets used when registering; InputChanged is
        /// then raised on every call.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            _registrationHelper.OnConverterCreatedOrRemoved(notifications, _converterNotifications);
            _registrationHelper.OnDcLinkAssignmentChanged(notifications, _axisNotifications,
                _converterNotifications, _motorNotifications);
            _registrationHelper.OnLineModuleCreatedOrRemoved(notifications, _lineModuleNotifications);
            _registrationHelper.OnMotorCreatedOrRemoved(notifications, _motorNotifications);
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
