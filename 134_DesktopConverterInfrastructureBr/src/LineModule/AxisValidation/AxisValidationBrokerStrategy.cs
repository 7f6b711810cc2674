/*
 * Gives a broker state machine the axis validation input for the dc link's first line module, and
 * writes the results and state back onto that module. Through the change observer it watches the
 * dc link, the project group, the line module, and the control unit and control-electronics group
 * of the dc link's first assigned axis. Every notification re-registers where needed and then
 * raises InputChanged. RegisterForEvents has to run before notifications can arrive, and
 * UnregisterFromEvents removes every registration in one call. _lastInternalAxes carries internal
 * axis ids from one result to the next so that dropped axes can be passed on.
 */
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.ApplicationServices.Common;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;

namespace Desktop.Converter.Infrastructure.Broker.LineModule.AxisValidation
{
    public class AxisValidationBrokerStrategy : IBrokerStrategy<AxisValidationInput, AxisValidationResult>, IChangeNotifiable
    {
        private readonly IChangeObserver _changeObserver;
        private readonly IDCLink _dcLink;
        private readonly IProject _project;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly IMotorModuleInputFactory _inputFactory;
        /// <summary>
        /// Starts as the dc link's first line module, or null if there is none. The notification
        /// handlers replace or clear it, so most members guard it with null checks.
        /// </summary>
        private ILineModule _lineModule;
        private readonly HashSet<int> _dcLinkNotifications =
        [
            80022,
            80018,
        ];
        private readonly HashSet<int> _lineModuleNotifications =
        [
            40005,
            40006,
        ];
        private readonly HashSet<int> _controlUnitNotifications =
        [
            90102,
        ];

        private readonly HashSet<int> _controlElectronicsGroupNotifications =
        [
            90000,
        ];
        private readonly HashSet<int> _controlElectronicsNotifications =
        [
            15000,
        ];
        /// <summary>
        /// Holds the internal axis ids from the previous result. It starts empty, so the first
        /// result reports no removed axes.
        /// </summary>
        private IEnumerable<string> _lastInternalAxes;
        /// <summary>
        /// Records the ids last registered for control-unit and group notifications, so they can be
        /// unregistered once the axis no longer has an assignment.
        /// </summary>
        private string _registratedCuId;
        private string _registratedCeGroupId;

        public event EventHandler InputChanged;

        public AxisValidationBrokerStrategy(
            IChangeObserver changeObserver,
            IProject project,
            IDCLink dcLink,
            ILineModuleDataFactory lineModuleDataFactory,
            IMotorModuleInputFactory inputFactory)
        {
            _changeObserver = changeObserver;
            _project = project;
            _dcLink = dcLink;
            _lineModuleDataFactory = lineModuleDataFactory;
            _inputFactory = inputFactory;
            _lineModule = dcLink.GetLineModules().FirstOrDefault();
            _lastInternalAxes = [];
        }

        public void RegisterForEvents()
        {
            _changeObserver.Register(this, _dcLink.Id, _dcLinkNotifications);
            _changeObserver.Register(this, _project.GetProjectGroupId(), _controlElectronicsNotifications);
            RegisterControlElectronicsNotifications();
            // Registration also sets _lineModule, so it tracks the dc link's current first module
            // at the moment of registering.
            RegisterLineModuleNotifications(_dcLink.GetLineModules().FirstOrDefault());
        }

        public void UnregisterFromEvents()
        {
            _changeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// A calculation runs only when a line module is held and the dc link confirms that its
        /// device exists.
        /// </summary>
        public bool IsCalculationNecessary()
        {
            if (_lineModule is not null)
            {
                return _dcLink.CheckLineModuleDeviceExistence(_lineModule.Id);
            }
            return false;
        }

        public AxisValidationInput GetInputData()
        {
            // Only Combi constructions have slots. Any other construction gives an empty order
            // number and null data.
            if (_lineModule.GetTypeOfConstruction() is not TypeOfConstruction.Combi)
            {
                return new AxisValidationInput(string.Empty, null, null);
            }
            string lineModuleData = _lineModule.GetSelectedBaseTypeOrderNumber();
            ILineModuleData lineModuleInput = _lineModuleDataFactory.GetLineModuleData();
            Dictionary<CombiSlotId, MotorModuleCalculationsInput> assignedMotorModulesInput = [];
            // Each assigned axis becomes one entry keyed by slot type plus axis id. The axis's
            // selected motor module order number is preferred, with the combi motor module order
            // number as the fallback. A repeated key makes Add throw.
            foreach (KeyValuePair<string, CombiSlotType> axis in _lineModule.GetAssignedAxes())
            {
                IAxis iaxis = _project.GetAxis(axis.Key);
                string combiMotorModuleOrderNumber = iaxis.GetMotorModule()?.GetSelectedBaseTypeOrderNumber() ?? iaxis.GetCombiMotorModuleOrderNumber();
                MotorModuleCalculationsInput motorModuleInput = _inputFactory.CreateMotorModuleCalculationsInput(axis.Key, combiMotorModuleOrderNumber, true);
                assignedMotorModulesInput.Add(new CombiSlotId(axis.Value, axis.Key), motorModuleInput);
            }
            return new(lineModuleData, lineModuleInput, assignedMotorModulesInput);
        }

        public ValidationState GetStateOfInputs()
        {
            return _dcLink.GetValidationStateForDcLinkPowerSuitability();
        }

        public void SetValidationState(ValidationState validationState)
        {
            _lineModule?.SetAxisValidationState(validationState);
        }

        public void SetValidationResult(AxisValidationResult result)
        {
            // For example, if the previous internal ids were A and B and this result has B and C,
            // then A is passed as removed. A null result yields an empty list, so every previous
            // internal id counts as removed.
            List<string> internalAxes = result?.Axes.Where(x => x.Key.Type.IsInternal()).Select(x => x.Key.AxisId).ToList() ?? [];
            // This query runs lazily. However, Where was called on the old list instance before
            // the field was reassigned, so it still compares the old ids against the new ones.
            IEnumerable<string> removedBaseTypes = _lastInternalAxes.Where(x => !internalAxes.Contains(x));
            _lastInternalAxes = internalAxes;
            _lineModule?.SetAxisValidationResult(result, removedBaseTypes);
        }

        public void DeleteValidationState()
        {
            _lineModule?.DeleteAxisValidationState();
        }

        public void DeleteValidationResult()
        {
            // Passes the internal ids from the last result so that their per-axis data can be
            // cleared along with the result.
            _lineModule?.DeleteAxisValidationResult(_lastInternalAxes);
        }

        /// <summary>
        /// The line module is swapped and the control-electronics registrations are refreshed
        /// before InputChanged fires. That way, listeners reading input afterwards see the current
        /// module.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleCreationOrRemoval(notifications);
            HandleControlElectronicsGroupChange(notifications);
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        private void HandleControlElectronicsGroupChange(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Notifications on the project group can change the axis's control-unit assignment, so
            // the unit and group registrations are recomputed.
            if (notifications.Any(x => x.ObjectId == _project.GetProjectGroupId()))
            {
                RegisterControlElectronicsNotifications();
            }
        }

        private void HandleCreationOrRemoval(IEnumerable<OccurredNotifications> notifications)
        {
            OccurredNotifications occurredNotifications = notifications.FirstOrDefault(x => x.ObjectId == _dcLink.Id);
            if (occurredNotifications is null)
            {
                return;
            }
            // Only notification 80022 on the dc link swaps the line module. Other dc-link
            // notifications just fall through to InputChanged.
            if (!occurredNotifications.GetNotificationIds().Contains(80022))
            {
                return;
            }

            // The old module's subscription is dropped first. If the dc link now has no line
            // module, the registration call returns early and _lineModule stays null.
            UnRegisterFromLineModuleEvents();
            RegisterLineModuleNotifications(_dcLink.GetLineModules().FirstOrDefault());
        }

        private void RegisterLineModuleNotifications(ILineModule lineModule)
        {
            if (lineModule is null)
            {
                return;
            }

            _lineModule = lineModule;
            _changeObserver.Register(this, _lineModule.Id, _lineModuleNotifications);
        }

        private void UnRegisterFromLineModuleEvents()
        {
            if (_lineModule is null)
            {
                return;
            }

            _changeObserver.UnRegister(this, _lineModule.Id);
            _lineModule = null;
        }

        private void RegisterControlElectronicsNotifications()
        {
            // Null propagation means an unassigned axis, or a missing control unit, leaves cuId
            // and ceGroupId null so that the else branches run.
            string? axisId = _dcLink?.GetAssignedAxes().FirstOrDefault();
            string? cuId = _project?.GetAxis(axisId)?.GetAssignedControlUnitId();
            string? ceGroupId = _project?.ControlElectronics.GetControlUnit(cuId)?.ParentId;

            if (!string.IsNullOrEmpty(cuId))
            {
                _changeObserver.Register(this, cuId, _controlUnitNotifications);
                _registratedCuId = cuId;
            }
            else
            {
                // Uses the id recorded at the last registration, because the current lookup
                // returned nothing to unregister by.
                _changeObserver.UnRegister(this, _registratedCuId, _controlUnitNotifications);
                _registratedCuId = string.Empty;
            }

            if (!string.IsNullOrEmpty(ceGroupId))
            {
                _changeObserver.Register(this, ceGroupId, _controlElectronicsGroupNotifications);
                _registratedCeGroupId = ceGroupId;
            }
            else
            {
                _changeObserver.UnRegister(this, _registratedCeGroupId, _controlElectronicsGroupNotifications);
                _registratedCeGroupId = string.Empty;
            }
        }

    }
}
