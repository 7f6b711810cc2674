/*
 * Keeps a view-facing snapshot of one axis's control-unit settings (axis type, control mode, pulse
 * frequency, performance, safety functions, function modules) in line with the project model, and
 * writes the user's choices back through the control unit adapter. The constructor resolves the
 * axis and its control electronics group. Initialize subscribes to the change observer for the
 * axis, the group, the control unit and the axis's current converter and motor, sets the first
 * selections and refreshes everything. Each Notify may re-point the converter or motor
 * subscriptions, then rebuilds all properties and raises DevicePropertiesChanged. Deinitialize
 * drops every registration.
 */
namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ControllerInterfaces;
    using Desktop.Common.Infrastructure.Commons.Observer;
    using Desktop.Common.Infrastructure.Globalization;
    using Desktop.Common.UI.Backend.Controller.UpdateArticles;
    using Desktop.Common.UI.Controls.SizerPluginPopUpService;
    using Desktop.Common.UI.Frontend.ViewModels;
    using Interfaces;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.CE.ApplicationServices;
    using Shared.CE.DomainModel;
    using Shared.CE.Infrastructure.Adapter.Interfaces;
    using Shared.CE.Infrastructure.Globalization;
    using Shared.CE.Infrastructure.Interfaces;
    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons.Axis;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Common.DomainServices.Commons.UpdateArticle;
    using Shared.Common.Infrastructure.Commons.ChangeListener;
    using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
    using Shared.Project.Infrastructure.Adapter.Interfaces;

    /// <summary>
    /// Receives change notifications as an IChangeNotifiable and keeps all UI state in one
    /// ControlUnitAxisProperties instance that the public properties read and write.
    /// </summary>
    public sealed class AxisPropertiesController : IAxisPropertiesController, IChangeNotifiable
    {
        /// <summary>
        /// Registrations are keyed by object id (axis, motor, converter, group or control unit)
        /// together with a set of notification ids to listen for.
        /// </summary>
        private readonly IChangeObserver _changeObserver;
        private readonly IControlUnitAdapter _controlUnitAdapter;
        private readonly IControlElectronicsGroup _controlElectronicsGroup;
        private readonly IAxis _axis;
        private readonly IProject _project;
        private readonly AxisTypeEnumMapper _axisTypeMapper;
        private readonly IRepairControlUnitConfigControllerFactory _repairConfigControllerFactory;
        private readonly IControlUnitConfigInput4AxisAssignmentFactory _configInput4AxisAssignmentFactory;
        private readonly ISizerPluginPopUpService _pluginPopupService;
        private readonly IFunctionModuleContainerFactory _functionModuleContainerFactory;

        /// <summary>
        /// Recomputed by RefreshAvailableFunctionModules on each refresh and handed to the function
        /// module container factory in UpdateFunctionModules.
        /// </summary>
        private IList<FunctionModule> _availableFunctionModules;
        private readonly IEnumerable<FunctionModule> _nonSupportedFunctionModules;
        
        /// <summary>
        /// Registered against the axis's current motor id, not the axis id, so this subscription
        /// must follow the motor when it changes.
        /// </summary>
        private readonly HashSet<int> _motorNotifications = new() { 31000, 30002 };
        /// <summary>
        /// Registered against the axis id; when any of these arrives, HandleAxisChanges
        /// re-registers the motor subscription.
        /// </summary>
        private readonly HashSet<int> _motorCreatedOrRemovedNotifications = new() { 20013, 20001, 20002 };
        /// <summary>
        /// Registered against the converter id, so this subscription must follow the converter when
        /// it changes.
        /// </summary>
        private readonly HashSet<int> _converterNotifications = new() { 40006, 40010, 40009 };
        /// <summary>
        /// Registered against the axis id; HandleAxisChanges treats the 20005 entry as the trigger
        /// for converter re-registration.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new() { 20005, 20012, 20014, 20016, 20019, 20017 };
        private readonly HashSet<int> _portfolioNotifications = new() { 20114 };
        /// <summary>
        /// Registered against the control electronics group id resolved in the constructor.
        /// </summary>
        private readonly HashSet<int> _controlElectronicsGroupNotifications = new() { 90000 };
        /// <summary>
        /// Registered against the control unit adapter id.
        /// </summary>
        private readonly HashSet<int> _controlUnitNotifications = new() { 90102, 90101 };


        /// <summary>
        /// A null project and an axis id the project cannot resolve both end in
        /// ArgumentNullException naming axisId; this check runs before the adapter check, so
        /// project is known to be non-null when the group is looked up below.
        /// </summary>
        public AxisPropertiesController(IChangeObserver changeObserver, 
            IControlUnitAdapter adapter, IProject project, string axisId, IEnumerable<FunctionModule> nonSupportedFunctionModules,
            IRepairControlUnitConfigControllerFactory repairConfigControllerFactory,
            IControlUnitConfigInput4AxisAssignmentFactory configInput4AxisAssignmentFactory,
            ISizerPluginPopUpService pluginPopupService,
            IFunctionModuleContainerFactory functionModuleContainerFactory)
        {
            this._changeObserver = changeObserver;
            this._project = project;
            this._axisTypeMapper = new AxisTypeEnumMapper();
            
            this._axis = project?.GetAxis(axisId) ?? throw new ArgumentNullException(nameof(axisId));

            this._controlUnitAdapter = adapter ?? throw new ArgumentNullException(nameof(adapter));
            // The group is the parent of the control unit, found through the adapter's ParentId;
            // RefreshAvailableFunctionModules and SaveAxisProperties read its assigned CPU id.
            this._controlElectronicsGroup = project.ControlElectronics.GetControlElectronics(adapter.ParentId);
            this._repairConfigControllerFactory = repairConfigControllerFactory;
            this._configInput4AxisAssignmentFactory = configInput4AxisAssignmentFactory;
            this._nonSupportedFunctionModules = nonSupportedFunctionModules;
            this._pluginPopupService = pluginPopupService;
            this._functionModuleContainerFactory = functionModuleContainerFactory;

            // Fresh backing store; every public property below delegates to it, so nothing is
            // shown until Initialize or a refresh fills it.
            this._controlUnitAxisProperties = new Shared.CE.DomainModel.ControlUnitAxisProperties();
        }

        private readonly Shared.CE.DomainModel.ControlUnitAxisProperties _controlUnitAxisProperties;

        /// <summary>
        /// Replaced wholesale by RefreshController from the adapter, then its FunctionModules are
        /// rebuilt by UpdateFunctionModules.
        /// </summary>
        public Shared.CE.DomainModel.AxisPropertyContainer AxisProperties
        {
            get => this._controlUnitAxisProperties.AxisProperties;
            set => this._controlUnitAxisProperties.AxisProperties = value;
        }

        public IEnumerable<ControlMode> AvailableControlModes
        {
            get => this._controlUnitAxisProperties.AvailableControlModes;
            set => this._controlUnitAxisProperties.AvailableControlModes = value;
        }
        
        public ControlMode SelectedControlMode
        {
            get => this._controlUnitAxisProperties.SelectedControlMode;
            set => this._controlUnitAxisProperties.SelectedControlMode = value;
        }
        
        public bool IsControlModeSupported
        {
            get => this._controlUnitAxisProperties.IsControlModeSupported;
            set => this._controlUnitAxisProperties.IsControlModeSupported = value;
        }
        
        public IEnumerable<int?> AvailablePulseFrequencies
        {
            get => this._controlUnitAxisProperties.AvailablePulseFrequencies;
            set => this._controlUnitAxisProperties.AvailablePulseFrequencies = value;
        }
        
        public int? SelectedPulseFrequency
        {
            get => this._controlUnitAxisProperties.SelectedPulseFrequency;
            set => this._controlUnitAxisProperties.SelectedPulseFrequency = value;
        }
        
        public bool IsPulseFrequencySupported
        {
            get => this._controlUnitAxisProperties.IsPulseFrequencySupported;
            set => this._controlUnitAxisProperties.IsPulseFrequencySupported = value;
        }
        
        public SafetyFunctions SafetyFunctions
        {
            get => this._controlUnitAxisProperties.SafetyFunctions;
            set => this._controlUnitAxisProperties.SafetyFunctions = value;
        }
        
        public string[] AvailablePerformances
        {
            get => this._controlUnitAxisProperties.AvailablePerformances;
            set => this._controlUnitAxisProperties.AvailablePerformances = value;
        }
        
        public string SelectedPerformance
        {
            get => this._controlUnitAxisProperties.SelectedPerformance;
            set => this._controlUnitAxisProperties.SelectedPerformance = value;
        }
        
        public bool IsPerformanceSupported
        {
            get => this._controlUnitAxisProperties.IsPerformanceSupported;
            set => this._controlUnitAxisProperties.IsPerformanceSupported = value;
        }
        
        public AxisTypeModel SelectedAxisType
        {
            get => this._controlUnitAxisProperties.SelectedAxisType;
            set => this._controlUnitAxisProperties.SelectedAxisType = value;
        }
        
        public AxisTypeModel[] AvailableAxisTypes
        {
            get => this._controlUnitAxisProperties.AvailableAxisTypes;
            set => this._controlUnitAxisProperties.AvailableAxisTypes = value;
        }
        
        public bool IsAxisTypeSupported
        {
            get => this._controlUnitAxisProperties.IsAxisTypeSupported;
            set => this._controlUnitAxisProperties.IsAxisTypeSupported = value;
        }

        /// <summary>
        /// Raised only after a notification-driven refresh, not by Initialize or the Save methods.
        /// </summary>
        public event EventHandler DevicePropertiesChanged;

        /// <summary>
        /// Subscriptions are set up before the first refresh. The selected axis type must be set
        /// before RefreshAvailableFunctionModules, because the module list is filtered by it.
        /// </summary>
        public void Initialize()
        {
            this._changeObserver.Register(this, this._axis.Id, this._axisNotifications);
            this._changeObserver.Register(this, this._axis.Id, this._motorCreatedOrRemovedNotifications);
            this._changeObserver.Register(this, this._axis.Id, this._portfolioNotifications);
            this._changeObserver.Register(this, this._controlElectronicsGroup.Id, this._controlElectronicsGroupNotifications);
            this._changeObserver.Register(this, this._controlUnitAdapter.Id, this._controlUnitNotifications);

            // Converter and motor are looked up from the axis as it stands now, so
            // HandleAxisChanges has to redo these two registrations when they change.
            this.RegisterForConverterNotifications(this._axis.GetConverter());
            this.RegisterForRelevantMotorNotifications(this._axis.GetMotorId());
            
            // Matched by TstAxisType against the axis's stored type; stays null when no entry
            // matches.
            this.SelectedAxisType = CompleteAxisTypeList.FirstOrDefault(x => x.TstAxisType == this._axis.GetAxisType());
            this.SelectedControlMode = this._axis.GetSelectedControlMode();

            this.RefreshAvailableFunctionModules();

            // RefreshController re-derives the axis type and function modules again, so the steps
            // above only seed the state.
            this.RefreshController();
        }

        /// <summary>
        /// UnRegisterAll also removes the motor and converter subscriptions added later by
        /// HandleAxisChanges.
        /// </summary>
        public void Deinitialize()
        {
            this._changeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// Yields new AxisTypeModel instances on each enumeration, with hard-coded text ids, unlike
        /// UpdateAxisTypes, which takes its text ids from the mapper.
        /// </summary>
        private static IEnumerable<AxisTypeModel> CompleteAxisTypeList
        {
            get
            {
                yield return new AxisTypeModel(AxisType.PlcS71500SpeedAxis, "ID_Speed_Axis");
                yield return new AxisTypeModel(AxisType.PlcS71500PositionAxis, "ID_Positioning_Axis");
                yield return new AxisTypeModel(AxisType.PlcS71500SynchronousAxis, "ID_Synchronous_Axis");
                yield return new AxisTypeModel(AxisType.NcInterpolationAxis, "ID_NC_Interpolation_Axis"); 
                yield return new AxisTypeModel(AxisType.ExternalPlcAuxiliaryAxis, "ID_ExternalPlcAuxiliary_Axis"); 
                yield return new AxisTypeModel(AxisType.NcInterpolationSpindle, "ID_NC_Interpolation_Spindle_Axis");
                yield return new AxisTypeModel(AxisType.NcPositionAxis, "ID_NcPosition_Axis"); 
                yield return new AxisTypeModel(AxisType.NcAuxiliarySpindle, "ID_NcAuxiliary_Spindle_Axis");
                yield return new AxisTypeModel(AxisType.DriveControlledAxis, "ID_DriveControlledAxis");
            }
        }
        /// <summary>
        /// Reads the CNC software of the CPU assigned to the group and asks the adapter for
        /// function modules of the selected axis type, excluding the unsupported ones given to the
        /// constructor. A null SelectedAxisType passes a null axis type on.
        /// </summary>
        private void RefreshAvailableFunctionModules()
        {
            if (this._controlUnitAdapter == null)
            {
                return;
            }

            string assignedCPUId = this._controlElectronicsGroup.GetAssignedCPUId();
            string cncSoftware = ((IReadOnlyProject)this._project).ControlElectronics.GetCncSoftware(assignedCPUId);

            this._availableFunctionModules = this._controlUnitAdapter.GetFunctionModules(this.SelectedAxisType?.TstAxisType, cncSoftware, this._nonSupportedFunctionModules);
        }

        private void RegisterForRelevantMotorNotifications(string motorId)
        {
            // Axes without a motor have nothing to subscribe to.
            if(string.IsNullOrWhiteSpace(motorId)) return;
            this._changeObserver.Register(this, motorId, this._motorNotifications);
        }

        private void UnregisterFromRelevantMotorNotifications(string motorId)
        {
            if (string.IsNullOrWhiteSpace(motorId)) return;
            // Unregisters by object id alone, so every notification id registered for that motor
            // goes with it.
            this._changeObserver.UnRegister(this, motorId);
        }

        private void RegisterForConverterNotifications(Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverter converter)
        {
            if (converter is null) return;
            this._changeObserver.Register(this, converter.Id, this._converterNotifications);
        }

        private void UnRegisterFromConverterNotifications(Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverter converter)
        {
            if (converter is null) return;
            this._changeObserver.UnRegister(this, converter.Id);
        }

        /// <summary>
        /// Rebuilds state first so handlers of DevicePropertiesChanged read the updated values.
        /// </summary>
        private void RefreshControllerAndInvoke()
        {
            this.RefreshController();
            this.DevicePropertiesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only the container whose ObjectId is this axis is checked for re-subscription;
        /// notifications for the converter, motor, group or control unit only cause the refresh.
        /// The refresh and event run for every call, even when no container matches.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            this.HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == this._axis.Id));
            this.RefreshControllerAndInvoke();
        }

        /// <summary>
        /// A null TstAxisType becomes AxisType's default value through GetValueOrDefault. The CNC
        /// software is taken from the axis's motion control id, not from the group's assigned CPU
        /// as in the other methods.
        /// </summary>
        public void SaveAxisType()
        {
            AxisType axisType = this.SelectedAxisType.TstAxisType.GetValueOrDefault();
            MotionControlInfo motionControlInfo = this._project.GetMotionControlFromAxis(this._axis.Id);
            string cncSoftware = ((IReadOnlyProject)this._project).ControlElectronics.GetCncSoftware(motionControlInfo.MotionControlID);

            this._controlUnitAdapter.SetAxisType(this._axis.Id, axisType, cncSoftware);
        }

        public void SaveSelectedPulseFrequency()
        {
            // Writes straight to the axis. The adapter is not involved, and the displayed value
            // changes only on the next refresh.
            this._axis.SetRequiredPulseFrequency(this.SelectedPulseFrequency);
        }

        /// <summary>
        /// Order: default control unit data for the adapter's generation, then an optional
        /// update-article modal, then the save. The modal opens only when a repair controller
        /// exists and the configuration context would change. Updated articles from the
        /// controller's result are passed on, or null when there is no controller or result.
        /// </summary>
        public void SaveAxisProperties()
        {
            Shared.Converter.DomainModel.FrequencyConverter.ControlUnitData controlUnitData =
                this._project.ControlElectronics.GetDefaultControlUnitDataByGeneration(this._controlUnitAdapter.GetControlUnitGeneration());
            
            INewUpdateArticleController updateArticleController = this.GetUpdateArticleController();
            if (updateArticleController != null && this.IsUpdateArticleNeeded())
            {
                NewUpdateArticlePopUpViewModel.UpdateArticleModal(updateArticleController, this._pluginPopupService, true, false);
            }

            string assignedCPUId = this._controlElectronicsGroup.GetAssignedCPUId();
            string cncSoftware = ((IReadOnlyProject)this._project).ControlElectronics.GetCncSoftware(assignedCPUId);

            this._controlUnitAdapter.SaveAxisProperties(controlUnitData, this.SelectedControlMode,
                this.AxisProperties, cncSoftware, updateArticleController?.Result?.UpdatedArticles);
        }

        private INewUpdateArticleController GetUpdateArticleController()
        {
            // Describes the configuration with this axis assigned to the control unit in the
            // selected control mode.
            IConfigInputFromController inputFromController = this._configInput4AxisAssignmentFactory.Create(this._controlUnitAdapter.Id,
                this._axis.Id, this.SelectedControlMode);

            IControlUnitRepairConfigController repairConfigController =
                this._repairConfigControllerFactory.Create(this._project.ControlElectronics, this._controlUnitAdapter, inputFromController);

            // Null when the repair factory returns null; SaveAxisProperties then skips the modal
            // and passes no updated articles.
            return repairConfigController?.CreateUpdateArticleController();
        }

        /// <summary>
        /// Builds two contexts from the same factory: one from an empty axis id list, one with this
        /// axis and the selected control mode. An article update is needed exactly when the two
        /// dictionaries differ.
        /// </summary>
        private bool IsUpdateArticleNeeded()
        {
            Dictionary<string, object> currentContext = new();
            this._configInput4AxisAssignmentFactory.Create(this._controlUnitAdapter.Id, Array.Empty<string>())
                .UpdateContextWithUserInput(currentContext);

            Dictionary<string, object> newContext = new();
            this._configInput4AxisAssignmentFactory.Create(this._controlUnitAdapter.Id, this._axis.Id,
                this.SelectedControlMode).UpdateContextWithUserInput(newContext);

            return !currentContext.DictionariesEqual(newContext);
        }

        /// <summary>
        /// Order matters. AxisProperties comes first because UpdateFunctionModules and the
        /// performance text read it. SelectedAxisType comes before RefreshAvailableFunctionModules,
        /// which filters by it. UpdateControlMode runs before UpdateFunctionModules, which uses
        /// SelectedControlMode.
        /// </summary>
        private void RefreshController()
        {
            this.AxisProperties = this._controlUnitAdapter.GetAxisProperties(this._axis.Id);

            this.SafetyFunctions = this._axis.GetPortfolioSettings().GetSafetyFunctions();
            this.SelectedAxisType = CompleteAxisTypeList.FirstOrDefault(x => x.TstAxisType == this._axis.GetAxisType());
            this.RefreshAvailableFunctionModules();

            this.UpdateAxisTypes();
            this.UpdateControlMode();
            this.UpdatePulseFrequencies();
            this.UpdatePerformances();
            this.UpdateFunctionModules();

            // Null when the adapter returned no axis properties.
            this.SelectedPerformance = this.AxisProperties?.Performance.GetUITextId();
        }

        private void UpdatePerformances()
        {
	        // The adapter returns results for all axes of the control unit; this axis's entry is
	        // picked by id.
	        Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation.AxisFrequencyLimitValidationResult axisFrequencyLimitValidationResult =
		        this._controlUnitAdapter.GetAxisFrequencyLimitValidationResult();
	        Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation.AxisFrequencyLimitValidation axisFrequencyLimitValidation =
		        axisFrequencyLimitValidationResult?.AxisValidations.FirstOrDefault(x => x.AxisId == this._axis.Id);

	        // Precedence makes this (cycle clock is Ok or Irrelevant) and (combi performance
	        // is Ok or Irrelevant). Irrelevant still counts as supported.
	        bool isPerformanceSupported =
		        axisFrequencyLimitValidation?.ControllerCycleClockValidation is ValidationResult.Ok
			        or ValidationResult.Irrelevant &&
		        axisFrequencyLimitValidation?.CombiPerformanceValidation is ValidationResult.Ok or ValidationResult
			        .Irrelevant;

	        // Empty when this axis has no validation entry. In that case isPerformanceSupported is
	        // also false, because a null result matches neither Ok nor Irrelevant.
	        string[] availablePerformances =
		        axisFrequencyLimitValidation?.AvailablePerformances
			        .Select(x => x.GetUITextId())
			        .ToArray()
		        ?? Array.Empty<string>();

	        this.AvailablePerformances = availablePerformances;
	        // The support flag is written only when it changes; the list above is always replaced.
	        if (this.IsPerformanceSupported != isPerformanceSupported)
	        {
		        this.IsPerformanceSupported = isPerformanceSupported;
	        }
        }

        private void UpdateControlMode()
        {
            // Materialized once, since it is both compared and stored.
            IEnumerable<ControlMode> availableControlModes = this._axis.GetSupportedControlModes().ToArray();
            ControlMode selectedControlMode = this._axis.GetSelectedControlMode();
            var controlModesValidationResult = this._axis.GetControlModesValidationResult();

            // Supported unless the motor or the control unit is flagged as incompatible; both
            // flags false gives true.
            bool isControlModeSupported =
                !controlModesValidationResult.MotorNotCompatibleError &&
                !controlModesValidationResult.ControlUnitNotCompatibleError;

            // Order-insensitive comparison, so {A, B} against {B, A} keeps the stored list and
            // only a real content change replaces it.
            if (!availableControlModes.SequenceEqualsSafeOrderNoMatters(this.AvailableControlModes))
            {
                this.AvailableControlModes = availableControlModes;
            }

            if (selectedControlMode != this.SelectedControlMode)
            {
                this.SelectedControlMode = selectedControlMode;
            }

            if (this.IsControlModeSupported != isControlModeSupported)
            {
                this.IsControlModeSupported = isControlModeSupported;
            }
        }

        private void UpdatePulseFrequencies()
        {
            // A null list from the axis becomes an empty list, so the comparison below always has
            // a sequence.
            IEnumerable<int?> availablePulseFrequencies = this._axis.GetAvailablePulseFrequencies()?.ToList() ?? new List<int?>();
            int? selectedPulseFrequency = this._axis.GetSelectedPulseFrequency();
            ValidationResult? pulseFrequencyValidationResult = this._axis.GetPulseFrequencyValidationResult();

            if (!availablePulseFrequencies.SequenceEqualsSafeOrderNoMatters(this.AvailablePulseFrequencies))
            {
                this.AvailablePulseFrequencies = availablePulseFrequencies;
            }

            if (selectedPulseFrequency != this.SelectedPulseFrequency)
            {
                this.SelectedPulseFrequency = selectedPulseFrequency;
            }

            // Without a validation result, the previous IsPulseFrequencySupported value stays as
            // it is.
            if (pulseFrequencyValidationResult == null)
            {
                return;
            }

            // Ok and Irrelevant count as supported; any other result gives false.
            bool isPulseFrequencySupported = pulseFrequencyValidationResult == ValidationResult.Ok ||
                                             pulseFrequencyValidationResult == ValidationResult.Irrelevant;

            if (isPulseFrequencySupported != this.IsPulseFrequencySupported)
            {
                this.IsPulseFrequencySupported = isPulseFrequencySupported;
            }
        }

        private void UpdateAxisTypes()
        {
            // Supported axis types depend on the motion control the axis belongs to.
            MotionControlInfo motionControlInfo = this._project.GetMotionControlFromAxis(this._axis.Id);

            IEnumerable<AxisType> availableAxisTypes =
                this._project.ControlElectronics.GetSupportedAxisTypes(this._axis.Id, motionControlInfo);

            // Rebuilt on every refresh, with text ids from the mapper.
            this.AvailableAxisTypes = availableAxisTypes.Select(
                axisType => new AxisTypeModel(axisType, this._axisTypeMapper.GetUITextIdFromEnum(axisType))).ToArray();

            // The axis is unsupported only when it appears in the coupled-drives validation's
            // gantry axis-type error list; missing validation data counts as supported.
            IEnumerable<string> gantryAxisIds = this._controlUnitAdapter.GetCoupledDrivesValidationData()?.Values.AxisTypeErrorGantryAxisIds;
            bool isSupported = gantryAxisIds is null || !gantryAxisIds.Contains(this._axis.Id);

            if (this.IsAxisTypeSupported != isSupported)
            {
                this.IsAxisTypeSupported = isSupported;
            }
        }

        /// <summary>
        /// Merges the current function modules with the available ones for the selected control
        /// mode and replaces the container on AxisProperties. Skipped when the adapter returned no
        /// axis properties.
        /// </summary>
        private void UpdateFunctionModules()
        {
            if (this.AxisProperties is null)
            {
                return;
            }

            FunctionModuleContainer functionModuleContainer =
                this._functionModuleContainerFactory.CreateFromCurrent(this.SelectedControlMode, this._availableFunctionModules, this.AxisProperties.FunctionModules);
            this.AxisProperties.FunctionModules = functionModuleContainer;
        }

        private void HandleAxisChanges(OccurredNotifications notificationsContainer)
        {
            // Null when the notification set has no container for this axis.
            if (notificationsContainer == null)
            {
                return;
            }

            if (notificationsContainer.GetNotificationIds()
                .Intersect(this._motorCreatedOrRemovedNotifications)
                .Any())
            {
                // Uses the motor id the axis holds after the change, unregistering then
                // registering it so its motor notifications are set once.
                string currentId = this._axis.GetMotorId();
                this.UnregisterFromRelevantMotorNotifications(currentId);
                this.RegisterForRelevantMotorNotifications(currentId);
            }

            // Only 20005 out of the axis notifications triggers converter re-registration.
            if (notificationsContainer.GetNotificationIds()
                .Intersect(new[]
                {
                    20005
                })
                .Any())
            {
                // Unregisters and registers the converter the axis holds now, so it ends with the
                // converter notification set.
                Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IConverter currentConverter = this._axis.GetConverter();
                this.UnRegisterFromConverterNotifications(currentConverter);
                this.RegisterForConverterNotifications(currentConverter);
            }
        }

        /// <summary>
        /// Explicit interface implementation that returns the runtime type from object.GetType.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return this.GetType();
        }
    }
}
