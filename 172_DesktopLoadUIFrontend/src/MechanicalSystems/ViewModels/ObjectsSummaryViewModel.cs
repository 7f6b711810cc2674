/*
 * Shows four summary values of a mechanical system (center-of-mass polar distance and angle, total
 * mass and total inertia), each as a NullablePinableDoubleViewModel with its own unit, and saves
 * edits back through an ObjectsSummaryController built on the same mechanical system. Values come
 * from the controller at Initialize and on ParametersChanged, or from the objects editor popup:
 * its object list goes to the calculation service and the results are written in as non-editable
 * fields. A change to a field's Value sends all four values to the controller. That handler is
 * detached whenever the code writes values itself, so those writes are not saved back. Initialize
 * must run first because it creates the field view models. When object editor data exists, every
 * field is marked valid and tooltips are cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Desktop.Load.UI.Frontend.ToolTip;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    /// <summary>
    /// Bindable summary panel. Tooltips are driven through the ToolTipViewModelBase overrides
    /// InitToolTip, UpdateToolTips and SaveUnits.
    /// </summary>
    public class ObjectsSummaryViewModel : ToolTipViewModelBase, IViewModel
    {
        private readonly IMechanicalSystem _mechanicalSystem;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly ObjectsSummaryController _controller;
        /// <summary>
        /// Used only to look up the default unit of each unit group when the tooltips are
        /// registered.
        /// </summary>
        private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly ISS_CalculateObjectData _calculateObjectDataService;
        /// <summary>
        /// Supplies MechanicalData with a validity flag per parameter, and raises
        /// MechanicalDataChanged, which triggers revalidation.
        /// </summary>
        private readonly ConfigurationController _configurationController;
        
        /// <summary>
        /// These stay null until InitializeInputFields runs. A delete-all replaces them with new
        /// instances, so the change handlers must be moved to the new objects.
        /// </summary>
        private NullablePinableDoubleViewModel _polarDistance;
        private NullablePinableDoubleViewModel _polarAngle;
        private NullablePinableDoubleViewModel _mass;
        private NullablePinableDoubleViewModel _momentOfInertia;

        /// <summary>
        /// Set while the editor popup opened by this view model is showing. OpenEditorCommand's
        /// CanExecute checks it.
        /// </summary>
        private bool _isCalculatorActive;
        
        /// <summary>
        /// Initialize and UpdateInputs write these backing fields directly, bypassing the setters,
        /// so loading a unit never saves it back to the controller.
        /// </summary>
        private UnitId _centerOfMassPolarPolarDistanceUnit;
        private UnitId _centerOfMassPolarPolarAngleUnit;
        private UnitId _totalMassUnit;
        private UnitId _totalInertiaUnit;
        
        public ObjectsSummaryViewModel(ISizerPluginPopUpService popupService, IMechanicalSystem mechanicalSystem, ISizerGlobalization sizerGlobalization, ISS_CalculateObjectData calculateObjectDataService, ConfigurationController configurationController)
        {
            _mechanicalSystem = mechanicalSystem;
            _popupService = popupService;
            _sizerGlobalization = sizerGlobalization;
            _calculateObjectDataService = calculateObjectDataService;

            // The editor can be opened only when no editor popup from this view model is active.
            OpenEditorCommand = new DelegateCommand(OnOpenEditorExecute, () => !_isCalculatorActive);
            DeleteEditorCommand = new DelegateCommand(OnDeleteAllRowExecute);
            _controller = new ObjectsSummaryController(mechanicalSystem);
            _configurationController = configurationController;
        }

        public ICommand OpenEditorCommand { get;  }
        
        public ICommand DeleteEditorCommand { get; }

        /// <summary>
        /// Reads the stored object editor list on every access and is true when it holds at least
        /// one entry. This flag decides validation, tooltips and which source ParametersChanged
        /// uses.
        /// </summary>
        public bool IsEditorHasValue
        {
            get
            {
                _mechanicalSystem.TryGetObjectEditorData(out var editorData);
                return editorData.Count > 0;
            }
        }

        public NullablePinableDoubleViewModel CenterOfMassPolarDistance
        {
            get => _polarDistance;
            // SaveParameter runs before SetProperty so it can compare against the instance still
            // held in the backing field. Example: if the old field holds 2.5 and the new one holds
            // 3.0, all four parameters are saved with CenterOfMassPolarDistance set to 3.0.
            set
            {
                SaveParameter("CenterOfMassPolarDistance", _polarDistance, value);
                SetProperty(ref _polarDistance, value, nameof(CenterOfMassPolarDistance));
            }
        }

        public NullablePinableDoubleViewModel CenterOfMassPolarAngle
        {
            get => _polarAngle;
            set
            {
                SaveParameter("CenterOfMassPolarAngle", _polarAngle, value);
                SetProperty(ref _polarAngle, value, nameof(CenterOfMassPolarAngle));
            }
        }

        public NullablePinableDoubleViewModel TotalMass
        {
            get => _mass;
            set
            {
                SaveParameter("TotalMass", _mass, value);
                SetProperty(ref _mass, value, nameof(TotalMass));
            }
        }

        public NullablePinableDoubleViewModel TotalInertia
        {
            get => _momentOfInertia;
            set
            {
                SaveParameter("TotalInertia",_momentOfInertia, value);
                SetProperty(ref _momentOfInertia, value, nameof(TotalInertia));
            }
        }

        public UnitId CenterOfMassPolarDistanceUnit
        {
            get => _centerOfMassPolarPolarDistanceUnit;
            // OnUnitChanged is told first. SaveUnit must run before SetProperty, because
            // afterwards the backing field would already equal the new unit and nothing would be
            // saved.
            set
            {
                OnUnitChanged("CenterOfMassPolarDistance", value);
                SaveUnit("CenterOfMassPolarDistance", _centerOfMassPolarPolarDistanceUnit, value);
                SetProperty(ref _centerOfMassPolarPolarDistanceUnit, value, nameof(CenterOfMassPolarDistanceUnit));
            }
        }

        public UnitId CenterOfMassPolarAngleUnit
        {
            get => _centerOfMassPolarPolarAngleUnit;
            set
            {
                OnUnitChanged("CenterOfMassPolarAngle", value);
                SaveUnit("CenterOfMassPolarAngle", _centerOfMassPolarPolarAngleUnit, value);
                SetProperty(ref _centerOfMassPolarPolarAngleUnit, value, nameof(CenterOfMassPolarAngleUnit));
            }
        }

        public UnitId TotalMassUnit
        {
            get => _totalMassUnit;
            set
            {
                OnUnitChanged("TotalMass", value);
                SaveUnit("TotalMass", _totalMassUnit, value);
                SetProperty(ref _totalMassUnit, value, nameof(TotalMassUnit));
            }
        }

        public UnitId TotalInertiaUnit
        {
            get => _totalInertiaUnit;
            set
            {
                OnUnitChanged("TotalInertia", value);
                SaveUnit("TotalInertia", _totalInertiaUnit, value);
                SetProperty(ref _totalInertiaUnit, value, nameof(TotalInertiaUnit));
            }
        }
        
        /// <summary>
        /// Order matters. The controller is initialized first because InitializeInputFields reads
        /// its entries. The fields must exist before RegisterValueChanges, which returns early
        /// while any field is null.
        /// </summary>
        public void Initialize()
        {
            _controller.Initialize();
            InitializeInputFields();
            RegisterValueChanges();
            
            // A missing controller entry falls back to the default UnitId.
            _centerOfMassPolarPolarDistanceUnit = _controller.Distance?.UserUnitId ?? default(UnitId);
            _centerOfMassPolarPolarAngleUnit = _controller.Angle?.UserUnitId ?? default(UnitId);
            _totalMassUnit = _controller.Mass?.UserUnitId ?? default(UnitId);
            _totalInertiaUnit = _controller.Inertia?.UserUnitId ?? default(UnitId);

            _configurationController.MechanicalDataChanged += OnResultChanged;
            
            
            // InitToolTip reads the unit properties, so it has to follow the unit assignments
            // above.
            InitToolTip();
            UpdateToolTips();
            // An empty property name signals that all properties changed, which refreshes every
            // binding at once.
            OnPropertyChanged(string.Empty);
        }
        
        /// <summary>
        /// Only Value changes are saved. Changes to other field properties, such as IsValid or
        /// Description, are ignored.
        /// </summary>
        private void OnSummaryEditorPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Value"))
            {
                SaveParameters();
            }
        }
        
        /// <summary>
        /// Reverses Initialize: detaches the field handlers and the MechanicalDataChanged
        /// subscription, then deinitializes the controller.
        /// </summary>
        public void Deinitialize()
        {
            UnRegisterValueChanges();
            
            _configurationController.MechanicalDataChanged -= OnResultChanged;
            _controller.Deinitialize();
        }

        /// <summary>
        /// New mechanical data may change which parameters are valid, so validity is recomputed.
        /// </summary>
        private void OnResultChanged(object? sender, EventArgs e)
        {
            ValidateFields();
        }

        /// <summary>
        /// Handlers are detached so the values written here are not saved straight back to the
        /// controller. The incoming list is used only when editor data exists and the list is
        /// non-empty. Otherwise the controller is re-read.
        /// </summary>
        public void ParametersChanged(IList<ParameterValue> parameterValues)
        {
            UnRegisterValueChanges();
           
            if (!IsEditorHasValue || parameterValues == null || parameterValues.Count == 0)
                UpdateInputs();
            else
                UpdateInputs(parameterValues);

            UpdateToolTips();
            RegisterValueChanges();
        }

        /// <summary>
        /// Builds a fresh editor view model and fills it with the stored object rows and units.
        /// Close and Cancel deinitialize the editor and clear the active flag without saving. OK
        /// hands the editor to OnEditorOkCommand.
        /// </summary>
        private void OnOpenEditorExecute()
        {
            _isCalculatorActive = true;
           
            var objectEditorViewModel = new ObjectsEditorViewModel(_calculateObjectDataService, _sizerGlobalization);
            objectEditorViewModel.Initialize();

            _mechanicalSystem.TryGetObjectEditorData(out var editorData);
            _mechanicalSystem.TryGetObjectEditorUnits(out var objectUnits);
            
            objectEditorViewModel.InitObjectDataCollection(editorData);
            objectEditorViewModel.LoadUnitIds(objectUnits);
            
            _popupService.Show(new SizerPopupDefinition
            {
                Buttons = SizerPopupFooterButtons.Ok| SizerPopupFooterButtons.Cancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                Content = objectEditorViewModel,
                Size = SizerPopUpSize.Small,
                TitleTextId = "ID_ObjectsEditor",
                CloseCommand = new DelegateCommand(() =>
                {
                    objectEditorViewModel.Deinitialize();
                    _isCalculatorActive = false;
                }),
                CancelCommand = new DelegateCommand(() =>
                {
                    objectEditorViewModel.Deinitialize();
                    _isCalculatorActive = false;
                }),
                OkCommand = new DelegateCommand( () =>
                {
                    OnEditorOkCommand(objectEditorViewModel);
                })
            });
        }
        
        /// <summary>
        /// Resets the summary after all object rows are removed. The fields are rebuilt from the
        /// controller's current entries, then saved together with an empty object list and default
        /// editor units.
        /// </summary>
        private void OnDeleteAllRowExecute()
        {
            var empty = new List<ObjectData>();
            var emptyUnits = new ObjectEditorUnits();
            
            // Creating new field instances also makes them editable again wherever the controller
            // entry is not read-only.
            UpdateParameterValuesToEmptyStart();

            var emptyParams = GetParameterValues().Select(kvp => kvp.Value).ToList();
            _controller.SaveObjectEditorData(empty, emptyUnits, emptyParams);
            UpdateToolTips();
        }

        /// <summary>
        /// Takes only the valid object rows. When at least one exists, the four fields are
        /// overwritten with calculated values before all of them are saved along with the rows and
        /// units.
        /// </summary>
        private void OnEditorOkCommand(ObjectsEditorViewModel editorViewModel)
        {
            var editorData = editorViewModel.GetValidObjectData();
            var objectUnits = editorViewModel.GetUnits();
            
            UpdateValuesWithCalculated(editorData);

            // Collected after the calculation, so the saved parameters match the results just
            // shown.
            var parameterValues = GetParameterValues().Select(kvp => kvp.Value).ToList();

            _controller.SaveObjectEditorData(editorData, objectUnits, parameterValues);
            editorViewModel.Deinitialize();
            
            // Runs after the save, so IsEditorHasValue reflects the new rows. With rows present,
            // the tooltips are cleared.
            UpdateToolTips();
            _isCalculatorActive = false;
        }

        /// <summary>
        /// Writes calculated values into the fields and locks them.
        /// </summary>
        private void UpdateValuesWithCalculated(IList<ObjectData> objects)
        {
            // With no rows the service is not called, and the fields keep their values and
            // editability.
            if (objects.Count == 0)
                return;
            
            // Synchronous call; this method waits for the result before touching the fields.
            var result = _calculateObjectDataService.RequestSync(new CalculateObjectDataInput{Objects = objects});
            
            // The handlers are detached so these four writes do not each trigger a save. The
            // caller saves all of them together afterwards.
            UnRegisterValueChanges();
            _polarDistance.Value = result.CenterOfMassRadius;
            // Values derived from the object list are locked against manual entry.
            _polarDistance.IsEditable = false;
            
            _polarAngle.Value = result.CenterOfMassAngle;
            _polarAngle.IsEditable = false;
            
            _mass.Value = result.TotalMass;
            _mass.IsEditable = false;
            
            _momentOfInertia.Value = result.TotalInertia;
            _momentOfInertia.IsEditable = false;
            
            OnPropertyChanged(string.Empty);
            RegisterValueChanges();
        }

        /// <summary>
        /// Creates all four field view models from the controller entries. The min/max limits come
        /// from the mechanical system definition parameter with the same name, or are null if no
        /// such parameter exists.
        /// </summary>
        private void InitializeInputFields()
        {
            _mechanicalSystem.TryGetMechanicalSystemDefinition(out var mechanicalSystemDefinition);
            
            // The definition is looked up by exact parameter name. A name missing from the
            // definition leaves both limits null.
            var parameter = mechanicalSystemDefinition.Parameters.FirstOrDefault(x => x.Name.Equals("CenterOfMassPolarDistance"));
            
            _polarDistance = new NullablePinableDoubleViewModel(
                _controller.Distance?.DomainValue?.Value,
                _controller.Distance?.IsReadOnly != true, 
                false, 
                true, 
                true,
                _controller.Distance?.DomainValue?.SigDigits ?? 3,
                new(),
                parameter?.MinValue,
                parameter?.MaxValue);
            
             parameter = mechanicalSystemDefinition.Parameters.FirstOrDefault(x => x.Name.Equals("CenterOfMassPolarAngle"));
             
            _polarAngle = new NullablePinableDoubleViewModel(
                _controller.Angle?.DomainValue?.Value,
                _controller.Angle?.IsReadOnly != true, 
                false, 
                true, 
                true,
                _controller.Angle?.DomainValue?.SigDigits ?? 3,
                new(), 
                parameter?.MinValue,
                parameter?.MaxValue);
             
            parameter = mechanicalSystemDefinition.Parameters.FirstOrDefault(x => x.Name.Equals("TotalMass"));

            _mass = new NullablePinableDoubleViewModel(
                _controller.Mass?.DomainValue?.Value,
                _controller.Mass?.IsReadOnly != true, 
                false,  
                true, 
                true,
                _controller.Mass?.DomainValue?.SigDigits ?? 3,
                new(), 
                parameter?.MinValue,
                parameter?.MaxValue);
            
            parameter = mechanicalSystemDefinition.Parameters.FirstOrDefault(x => x.Name.Equals("TotalInertia"));
            _momentOfInertia = new NullablePinableDoubleViewModel(
                _controller.Inertia?.DomainValue?.Value,
                _controller.Inertia?.IsReadOnly != true,
                false, 
                true, 
                true,
                _controller.Inertia?.DomainValue?.SigDigits ?? 3,
                new(), 
                parameter?.MinValue,
                parameter?.MaxValue);
            
            // The new instances start with no validity set, so validity is applied straight away.
            ValidateFields();
        }

        /// <summary>
        /// Detaching before InitializeInputFields removes the handlers from the old instances.
        /// Registering afterwards attaches them to the new ones.
        /// </summary>
        private void UpdateParameterValuesToEmptyStart()
        {
            UnRegisterValueChanges();
            
            InitializeInputFields();
      
            RegisterValueChanges();
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Builds a fresh ParameterValue from each field's current value and significance, keyed by
        /// parameter name so one entry can be replaced by name.
        /// </summary>
        private Dictionary<string, ParameterValue> GetParameterValues()
        {
            return new Dictionary<string, ParameterValue>
            {
                { "CenterOfMassPolarDistance", CreateParameter("CenterOfMassPolarDistance", CenterOfMassPolarDistance) },
                { "CenterOfMassPolarAngle", CreateParameter("CenterOfMassPolarAngle", CenterOfMassPolarAngle) },
                { "TotalInertia", CreateParameter("TotalInertia", TotalInertia) },
                { "TotalMass", CreateParameter("TotalMass", TotalMass) },
            };
        }

        private void SaveParameters()
        {
            var parameterValues = GetParameterValues();
            _controller.SaveParameters(parameterValues.Select(kvp => kvp.Value).ToArray());
        }

        /// <summary>
        /// Used from a property setter before the backing field changes. The snapshot still holds
        /// the old instance, so the new value is patched in under its name.
        /// </summary>
        private void SaveParameters(string parameterName, double? value)
        {
            var parameterValues = GetParameterValues();
            parameterValues[parameterName].Value = value;
            _controller.SaveParameters(parameterValues.Select(kvp => kvp.Value).ToArray());
        }

        private void SaveParameter(string parameterName, NullablePinableDoubleViewModel storage, NullablePinableDoubleViewModel value)
        {
            // If either instance is null, nothing is saved.
            if (storage != null && value != null)
            {
                // Equals on nullable doubles treats two nulls as equal and null against a number
                // as a change, so clearing a value is saved.
                if (!storage.Value.Equals(value.Value))
                    SaveParameters(parameterName, value.Value);
            }
        }

        /// <summary>
        /// Saves only when the unit really changes. Re-assigning the same unit does nothing.
        /// </summary>
        private void SaveUnit(string parameterName, UnitId storageUnitId, UnitId newUnitId)
        {
            if (storageUnitId != newUnitId)
            {
                _controller.SaveUnit(parameterName, newUnitId);
            }
        }

        /// <summary>
        /// Requires a non-null field view model because it reads Value and Significance from it.
        /// </summary>
        private static ParameterValue CreateParameter(string parameterName, NullablePinableDoubleViewModel value)
        {
            return new ParameterValue
            {
                Name = parameterName,
                Value = value.Value,
                SigDigit = value.Significance
            };
        }

        /// <summary>
        /// With object editor data every field is valid, since the values are calculated. Otherwise
        /// each field copies the IsValid flag from the MechanicalData entry with its name. A field
        /// with no entry keeps its previous flag, and names not listed are ignored.
        /// </summary>
        private void ValidateFields()
        {
            if (IsEditorHasValue)
            {
                CenterOfMassPolarDistance.IsValid = true;
                CenterOfMassPolarAngle.IsValid = true;
                TotalMass.IsValid = true;
                TotalInertia.IsValid = true;
                return;
            }
            
            if (_configurationController.MechanicalData != null)
            {
                foreach (var parameterValue in _configurationController.MechanicalData)
                {
                    switch (parameterValue.Name)
                    {
                        case "CenterOfMassPolarDistance":
                            CenterOfMassPolarDistance.IsValid = parameterValue.IsValid;
                            break;
                        case "CenterOfMassPolarAngle":
                            CenterOfMassPolarAngle.IsValid = parameterValue.IsValid;
                            break;
                        case "TotalMass":
                            TotalMass.IsValid = parameterValue.IsValid;
                            break;
                        case "TotalInertia":
                            TotalInertia.IsValid = parameterValue.IsValid;
                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Registers one tooltip per field under the field's parameter name, holding its group's
        /// default unit, the current user unit and a text id.
        /// </summary>
        protected override void InitToolTip()
        {
            ToolTipInfos.Add("CenterOfMassPolarDistance", new ToolTipInfo(_unitGroupInfo.GetDefaultUnit4Tech(UnitGroupId.Distance),
                CenterOfMassPolarDistanceUnit, "ID_MechanicsRotary_CenterMassPolarDistance"));
            ToolTipInfos.Add("CenterOfMassPolarAngle", new ToolTipInfo(_unitGroupInfo.GetDefaultUnit4Tech(UnitGroupId.Angle),
                CenterOfMassPolarAngleUnit, "ID_MechanicsRotary_CenterMassPolarAngle"));
            ToolTipInfos.Add("TotalMass", new ToolTipInfo(_unitGroupInfo.GetDefaultUnit4Tech(UnitGroupId.Mass),
                TotalMassUnit, "ID_MechanicsRotary_TotalMass"));
            ToolTipInfos.Add("TotalInertia", new ToolTipInfo(_unitGroupInfo.GetDefaultUnit4Tech(UnitGroupId.Inertia),
                TotalInertiaUnit, "ID_MechanicsRotary_TotalMomentInertia"));
        }
        
        protected override void UpdateToolTips()
        {
            // Calculated values get no description. Clearing the descriptions stops stale tooltips
            // from remaining.
            if (IsEditorHasValue)
            {
                _polarDistance.Description = null;
                _polarAngle.Description = null;
                _mass.Description = null;
                _momentOfInertia.Description = null;
                return;
            }
            
            // The culture is read once and shared by all four tooltips.
            var culture = _sizerGlobalization.GetCurrentCulture();
            CenterOfMassPolarDistance.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("CenterOfMassPolarDistance"));
            CenterOfMassPolarAngle.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("CenterOfMassPolarAngle"));
            TotalMass.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("TotalMass"));
            TotalInertia.BuildToolTip(_sizerGlobalization, culture, GetToolTipInfo("TotalInertia"));
        }
        
        /// <summary>
        /// Rebuilds the tooltip for one key only. An unknown key changes nothing, except that
        /// editor data still clears all four descriptions.
        /// </summary>
        protected override void UpdateToolTips(string key)
        {
            if (IsEditorHasValue)
            {
                _polarDistance.Description = null;
                _polarAngle.Description = null;
                _mass.Description = null;
                _momentOfInertia.Description = null;
                return;
            }
            
            switch (key)
            {
                case "CenterOfMassPolarDistance":
                    CenterOfMassPolarDistance.BuildToolTip(_sizerGlobalization,
                        _sizerGlobalization.GetCurrentCulture(),
                        GetToolTipInfo("CenterOfMassPolarDistance"));
                    break;
                case "CenterOfMassPolarAngle":
                    CenterOfMassPolarAngle.BuildToolTip(_sizerGlobalization,
                        _sizerGlobalization.GetCurrentCulture(),
                        GetToolTipInfo("CenterOfMassPolarAngle"));
                    break;
                case "TotalMass":
                    TotalMass.BuildToolTip(_sizerGlobalization,
                        _sizerGlobalization.GetCurrentCulture(),
                        GetToolTipInfo("TotalMass"));
                    break;
                case "TotalInertia":
                    TotalInertia.BuildToolTip(_sizerGlobalization,
                        _sizerGlobalization.GetCurrentCulture(),
                        GetToolTipInfo("TotalInertia"));
                    break;
            }
        }
        
        /// <summary>
        /// Units are saved one at a time by the unit setters through SaveUnit, so this override
        /// does nothing.
        /// </summary>
        protected override void SaveUnits()
        {
        }

        /// <summary>
        /// Calls must alternate with UnRegisterValueChanges. Registering twice in a row would
        /// attach the handler twice, and every edit would then save twice.
        /// </summary>
        private void RegisterValueChanges()
        {
            
            if(_polarDistance == null || _polarAngle == null || _mass == null || _momentOfInertia == null)
                return;
            
            _polarDistance.PropertyChanged += OnSummaryEditorPropertyChanged;
            _polarAngle.PropertyChanged += OnSummaryEditorPropertyChanged;
            _mass.PropertyChanged += OnSummaryEditorPropertyChanged;
            _momentOfInertia.PropertyChanged += OnSummaryEditorPropertyChanged;
        }

        /// <summary>
        /// Also returns early while any field is null, so it is harmless before Initialize.
        /// </summary>
        private void UnRegisterValueChanges()
        {
            if(_polarDistance == null || _polarAngle == null || _mass == null || _momentOfInertia == null)
                return;
            
            _polarDistance.PropertyChanged -= OnSummaryEditorPropertyChanged;
            _polarAngle.PropertyChanged -= OnSummaryEditorPropertyChanged;
            _mass.PropertyChanged -= OnSummaryEditorPropertyChanged;
            _momentOfInertia.PropertyChanged -= OnSummaryEditorPropertyChanged;
        }
        
        /// <summary>
        /// Re-reads the controller. When ReadData reports success, value, editability and
        /// significance are refreshed for all four fields.
        /// </summary>
        private void UpdateInputs()
        {
            if (_controller.ReadData())
            {
                // Unlike InitializeInputFields, the controller entries are dereferenced here
                // without null checks, so they must exist after ReadData.
                _polarDistance.Value = _controller.Distance.DomainValue?.Value;
                _polarDistance.IsEditable = !_controller.Distance.IsReadOnly;
                _polarDistance.Significance = _controller.Distance.DomainValue?.SigDigits ?? 3;

                _polarAngle.Value = _controller.Angle.DomainValue?.Value;
                _polarAngle.IsEditable = !_controller.Angle.IsReadOnly;
                _polarAngle.Significance = _controller.Angle.DomainValue?.SigDigits ?? 3;

                _mass.Value = _controller.Mass.DomainValue?.Value;
                _mass.IsEditable = !_controller.Mass.IsReadOnly;
                _mass.Significance = _controller.Mass.DomainValue?.SigDigits ?? 3;

                _momentOfInertia.Value = _controller.Inertia.DomainValue?.Value;
                _momentOfInertia.IsEditable = !_controller.Inertia.IsReadOnly;
                _momentOfInertia.Significance = _controller.Inertia.DomainValue?.SigDigits ?? 3;
            }
            // The units are refreshed even when ReadData returns false. They go into the backing
            // fields, so they are not saved back.
            _totalInertiaUnit = _controller.Inertia.UserUnitId;
            _totalMassUnit = _controller.Mass.UserUnitId;
            _centerOfMassPolarPolarDistanceUnit = _controller.Distance.UserUnitId;
            _centerOfMassPolarPolarAngleUnit = _controller.Angle.UserUnitId;
            // Tells the base class about each new unit, since the setters that would normally do
            // this were bypassed.
            OnUnitChanged("CenterOfMassPolarAngle", _centerOfMassPolarPolarAngleUnit);
            OnUnitChanged("TotalMass", _totalMassUnit);
            OnUnitChanged("TotalInertia", _totalInertiaUnit);
            OnUnitChanged("CenterOfMassPolarDistance", _centerOfMassPolarPolarDistanceUnit);
            OnPropertyChanged(string.Empty);
        }
       
        /// <summary>
        /// Fills the fields from the given list, matching entries by name. A missing entry gives a
        /// null value, a non-editable field (null == false is false) and 3 significant digits.
        /// </summary>
        private void UpdateInputs(IList<ParameterValue> parameterValues)
        {
            var totalInertia = parameterValues.FirstOrDefault(pv => pv.Name == "TotalInertia");
            var totalMass = parameterValues.FirstOrDefault(pv => pv.Name == "TotalMass");
            var polarDistance = parameterValues.FirstOrDefault(pv => pv.Name == "CenterOfMassPolarDistance");
            var polarAngle = parameterValues.FirstOrDefault(pv => pv.Name == "CenterOfMassPolarAngle");
          
            _polarDistance.Value = polarDistance?.Value;
            // Example: if IsReadOnly is false the field is editable, but a true value or a missing
            // entry locks it.
            _polarDistance.IsEditable = polarDistance?.IsReadOnly == false;
            _polarDistance.Significance = polarDistance?.SigDigit ?? 3;
            
            _polarAngle.Value = polarAngle?.Value;
            _polarAngle.IsEditable = polarAngle?.IsReadOnly == false;
            _polarAngle.Significance = polarAngle?.SigDigit ?? 3;
            
            _mass.Value = totalMass?.Value;
            _mass.IsEditable = totalMass?.IsReadOnly == false;
            _mass.Significance = totalMass?.SigDigit ?? 3;
            
            _momentOfInertia.Value = totalInertia?.Value;
            _momentOfInertia.IsEditable = totalInertia?.IsReadOnly == false;
            _momentOfInertia.Significance = totalInertia?.SigDigit ?? 3;
            
            // Units still come from the controller, not from the list, and unlike the other
            // overload OnUnitChanged is not raised.
            _totalInertiaUnit = _controller.Inertia.UserUnitId;
            _totalMassUnit = _controller.Mass.UserUnitId;
            _centerOfMassPolarPolarDistanceUnit = _controller.Distance.UserUnitId;
            _centerOfMassPolarPolarAngleUnit = _controller.Angle.UserUnitId;
            
            OnPropertyChanged(string.Empty);
        }
    }
}
