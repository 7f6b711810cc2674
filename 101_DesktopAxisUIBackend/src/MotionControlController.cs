/*
 * Keeps a view snapshot of one axis's motion-control assignment and axis type up to date, and
 * writes the user's choices back to the project. Initialize registers with the change observer for
 * the project, axis and control-electronics notification sets, then builds the first
 * MotionControlInformations. Each Notify rechecks which control unit the axis is wired to and
 * moves the unit and group registrations if it changed, then rebuilds the whole snapshot. Setting
 * the property raises DataChanged, so each rebuild reaches listeners. The setter methods only
 * change the project and do not rebuild the snapshot themselves, while Deinitialize drops every
 * registration in one call.
 */
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.UI.Backend
{
    public sealed class MotionControlController : IController, IChangeNotifiable
    {
        private readonly IAxis _axis;
        private readonly IProject _project;
        private readonly ISizerGlobalization _globalization;
        private readonly IChangeObserver _changeObserver;
        private readonly AxisTypeEnumMapper _axisTypeMapper;
        /// <summary>
        /// Notification id sets passed to Register; the axis and portfolio sets share one
        /// registration on the axis id, while the project and control-electronics sets both use the
        /// project group id.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new() { 20010, 20011, 20012 };
        private readonly HashSet<int> _portfolioNotifications = new() { 20104 };
        private readonly HashSet<int> _projectNotifications = new() { 15022 };
        private readonly HashSet<int> _controlElectronicsNotifications = new() { 15000 };
        private readonly HashSet<int> _controlElectronicsGroupNotifications = new() { 90001, 90005 };
        private readonly HashSet<int> _controlUnitNotifications = new() { 90106 };
        /// <summary>
        /// Control unit and parent group currently registered for; null before the first
        /// registration pass, empty once cleared.
        /// </summary>
        private string _registeredCuId;
        private string _registeredCeGroupId;
        private MotionControlInformations _motionControlInformations;
        public event EventHandler DataChanged;
        /// <summary>
        /// Every assignment, even of an equal snapshot, raises DataChanged synchronously on the
        /// assigning thread.
        /// </summary>
        public MotionControlInformations MotionControlInformations { get => _motionControlInformations; private set { _motionControlInformations = value; DataChanged?.Invoke(this, EventArgs.Empty); } }

        public MotionControlController(IProject project, string axisId, ISizerGlobalization globalization, IChangeObserver changeObserver)
        {
            _project = project;
            // The axis is resolved once from the id, and every later call works on this same axis
            // object.
            _axis = project.GetAxis(axisId);
            _globalization = globalization;
            _changeObserver = changeObserver;
            _axisTypeMapper = new AxisTypeEnumMapper();
        }

        public void Initialize()
        {
            // HandleChange at the end fills the first snapshot, so the view has data before any
            // notification arrives.
            _changeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);
            _changeObserver.Register(this, _axis.Id, [.. _axisNotifications, .. _portfolioNotifications]);
            _changeObserver.Register(this, _project.GetProjectGroupId(), _controlElectronicsNotifications);
            RegisterControlElectronicsGroupNotifications();
            HandleChange();
        }

        public void Deinitialize()
        {
            _changeObserver.UnRegisterAll(this);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Every notification, whatever its id, triggers the same full refresh; the
            // control-unit registration is checked first, so the rebuild reads coupling data from
            // the current unit.
            RegisterControlElectronicsGroupNotifications();
            HandleChange();
        }

        private void RegisterControlElectronicsGroupNotifications()
        {
            // A missing id becomes empty, so "none" and "cleared" compare equal; the early return
            // skips all re-registration, the group included, while the unit stays the same.
            var currentControlUnitID = GetConnectedControlUnitId() ?? string.Empty;
            if (_registeredCuId == currentControlUnitID)
            {
                return;
            }
            // The group is the unit's parent, and it falls back to empty when the unit or its
            // parent is not found.
            var currentControlElectronicsGroupID = _project?.ControlElectronics.GetControlUnit(currentControlUnitID)?.ParentId ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(currentControlUnitID))
            {
                _changeObserver.Register(this, currentControlUnitID, _controlUnitNotifications);
                _registeredCuId = currentControlUnitID;
            }
            else
            {
                // With no unit connected, the stored unit id is unregistered and the field reset
                // to empty, so the next pass without a unit returns early.
                _changeObserver.UnRegister(this, _registeredCuId, _controlUnitNotifications);
                _registeredCuId = string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(currentControlElectronicsGroupID))
            {
                _changeObserver.Register(this, currentControlElectronicsGroupID, _controlElectronicsGroupNotifications);
                _registeredCeGroupId = currentControlElectronicsGroupID;
            }
            else
            {
                _changeObserver.UnRegister(this, _registeredCeGroupId, _controlElectronicsGroupNotifications);
                _registeredCeGroupId = string.Empty;
            }
        }

        private void HandleChange()
        {
            // The list always starts with a not-assigned entry whose Id is null;
            // SetMotionController reads that null Id as a request to remove the axis from its
            // motion control.
            var model = new List<MotionControlModel>();
            var notAssignedOption = new MotionControlModel
            {
                Id = null,
                Name = _globalization?.GetTranslatedText("ID_Not_Assigned", true)
            };
            model.Add(notAssignedOption);
            foreach (var motionControlInfo in _project.GetMotionControllers())
            {
                var motionControl = new MotionControlModel
                {
                    Id = motionControlInfo.MotionControlID,
                    Name = motionControlInfo.Name
                };
                model.Add(motionControl);
            }
            var motionControlFromAxis = _project.GetMotionControlFromAxis(_axis.Id);
            // An axis without motion control is marked by an empty string here, unlike the null Id
            // of the not-assigned entry.
            var selectedMotionControl = motionControlFromAxis?.MotionControlID ?? string.Empty;
            var axisType = _axis.GetAxisType();
            // Supported axis types depend on the current motion control, and each is paired with
            // its UI text id from the mapper.
            var valueAndTst = _project.ControlElectronics.GetSupportedAxisTypes(_axis.Id, motionControlFromAxis);
            var axisTypes = new List<AxisTypeModel>();
            foreach (var singularity in valueAndTst)
            {
                var axisTypeValue = new AxisTypeModel(singularity, this._axisTypeMapper.GetUITextIdFromEnum(singularity));
                axisTypes.Add(axisTypeValue);
            }
            // Any missing link in this chain yields null, and the axis then counts as supported.
            var coupledAxisTypeIds = _project?.ControlElectronics.GetControlUnit(GetConnectedControlUnitId())
                                                                  ?.GetCoupledDrivesValidationData()
                                                                  ?.Values.AxisTypeErrorGantryAxisIds;
            // True unless the axis id is in the gantry axis-type error list; for example, ids {A1}
            // with axis A2 give true, and with axis A1 give false.
            var isCoupled = !(coupledAxisTypeIds?.Contains(_axis.Id) ?? false);

            var isMultiAxis = _axis.IsUnderMultiAxisGroup();

            // pending and errorOccurred are always false when the snapshot is built here.
            MotionControlInformations = new MotionControlInformations(pending: false,
                                                                      errorOccurred: false,
                                                                      model,
                                                                      selectedMotionControl,
                                                                      axisTypes,
                                                                      selectedAxisType: axisType,
                                                                      isMultiAxis,
                                                                      isAxisTypeSupported: isCoupled);
        }

        public void SetMotionController(MotionControlModel selectedMotionControl)
        {
            // A null Id removes the assignment; the loop then adds the axis to each controller
            // whose id equals the chosen one.
            if (selectedMotionControl.Id is null)
                _project.ControlElectronics.RemoveAxisFromMotionControl(_axis.Id);
            foreach (var motionControlInfo in _project.GetMotionControllers())
            {
                if (motionControlInfo.MotionControlID == selectedMotionControl.Id)
                {
                    _project.ControlElectronics.AddAxisToMotionControl(_axis.Id, motionControlInfo);
                }
            }
        }

        public void SetAxisType(AxisTypeModel selectedAxisType)
        {
            // A model without a value clears the axis type instead of setting one.
            if (selectedAxisType.TstAxisType.HasValue)
            {
                _axis.SetAxisType(selectedAxisType.TstAxisType.Value);
            }
            else
            {
                _axis.RemoveAxisType();
            }
        }

        /// <summary>
        /// Returns the id of what it creates: a control-electronics group for the multi-axis when
        /// no group has it as parent, or a control unit when that group has none; empty if the axis
        /// is not in a multi-axis or both already exist.
        /// </summary>
        public string CreateControlElectronicsForMultiAxis()
        {
            var currentGroupId = _project.GetMultiAxisByChildGroup(_axis.ParentId)?.Id;
            if (string.IsNullOrEmpty(currentGroupId))
            {
                return string.Empty;
            }
            var controlElectronicsGroup = _project.ControlElectronics.GetControlElectronicsGroups().FirstOrDefault(x => x.ParentId == currentGroupId);
            if (controlElectronicsGroup is null)
            {
                return _project.ControlElectronics.CreateControlElectronics(currentGroupId);
            }
            else if (!controlElectronicsGroup.GetControlUnits().Any())
            {
                return _project.ControlElectronics.CreateControlUnit(controlElectronicsGroup.Id);
            }
            return string.Empty;
        }

        public string GetConnectedControlUnitId()
        {
            return _axis.GetAssignedControlUnitId();
        }

        /// <summary>
        /// The explicit implementation forwards to object.GetType, so the observer sees the runtime
        /// type.
        /// </summary>
        Type IChangeNotifiable.GetType() => GetType();
    }
}
