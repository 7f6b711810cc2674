/*
 * Shows which drive or controller one axis is assigned to and which axis type it uses, and passes
 * the user's choices back. A MotionControlController built in SetAxisId owns the data. Each
 * DataChanged event runs OnMotionControlDataChanged. That handler rebuilds the drive list and
 * re-selects the current entries. It then picks one of two layouts: a single-axis layout with a
 * CPU selector, or a multi-axis layout that links to the connected control unit. The two index
 * setters call the controller only when the chosen item differs from the controller's own
 * selection, so refreshes that set these indexes do not echo back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Axis.UI.Backend;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Axis.UI.Frontend.ViewModels
{
    public class AxisMotionControlViewModel : NavigatableViewModelBase
    {
        private readonly IProject _project;
        private readonly ISizerGlobalization _globalization;
        private readonly ISizerNavigationService _navigationService;
        
        /// <summary>
        /// Non-null when the view is shown as a modal popup; NavigateToControlUnit hands it to the
        /// popup service to close that popup before navigating.
        /// </summary>
        private readonly object _modalCallbackObject;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly ISizerModuleNameResolver _moduleNameResolver;
        private string _assignAxisText;

        public string AssignAxisText
        {
            get => _assignAxisText;
            set => SetProperty(ref _assignAxisText, value);
        }

        /// <summary>
        /// Created in SetAxisId; its MotionControlInformations is what the refresh handler reads,
        /// and its Set methods receive the user's selections.
        /// </summary>
        private MotionControlController _motionControlController;
        private ObservableCollection<MotionControlModel> _axisAssignDriveList;

        public ObservableCollection<MotionControlModel> AxisAssignDriveList
        {
            get => _axisAssignDriveList;
            set => SetProperty(ref _axisAssignDriveList, value);
        }
        
        private ObservableCollection<AxisTypeModel> _axisTypeList;
        public ObservableCollection<AxisTypeModel> AxisTypeList
        {
            get => _axisTypeList;
            set => SetProperty(ref _axisTypeList, value);
        }

        private int _selectedAxisTypeIndex;
        public int SelectedAxisTypeIndex
        {
            get => _selectedAxisTypeIndex;
            set
            {
                if (SetProperty(ref _selectedAxisTypeIndex, value))
                {
                    // Acts only when the index really changed; -1 (no selection) and indexes past
                    // the end of AxisTypeList are ignored.
                    if (value > -1 && AxisTypeList.Count > 0 && _selectedAxisTypeIndex < AxisTypeList.Count)
                    {
                        // The call is skipped when the controller already holds this type, so a
                        // refresh that sets this index does not call SetAxisType again.
                        if (_motionControlController?.MotionControlInformations?.SelectedAxisType != AxisTypeList[_selectedAxisTypeIndex].TstAxisType)
                        {
                            _motionControlController?.SetAxisType(AxisTypeList[_selectedAxisTypeIndex]);
                        }
                    }
                }
            }
        }

        private int _selectedAxisAssignDriveIndex;
        public int SelectedAxisAssignDriveIndex
        {
            get => _selectedAxisAssignDriveIndex;

            set
            {
                 if (SetProperty(ref _selectedAxisAssignDriveIndex, value)) 
                {
                    if (value > -1)
                    {  
                        // Selections go to the controller only while the axis is not assignable to
                        // a control unit. The item is taken from MotionControllers at the same
                        // index, which matches AxisAssignDriveList because that list is copied
                        // from MotionControllers in the same order.
                        if (!_isAssignableToCu && AxisAssignDriveList.Count > 0 && _selectedAxisAssignDriveIndex < AxisAssignDriveList.Count) 
                            if (_motionControlController?.MotionControlInformations?.SelectedMotionControlId != AxisAssignDriveList[_selectedAxisAssignDriveIndex].Id)
                                _motionControlController?.SetMotionController(_motionControlController.MotionControlInformations?.MotionControllers.ElementAt(_selectedAxisAssignDriveIndex));
                    }
                }
            }
        }

        private bool _isAxisTypeComboAvailable;

        public bool IsAxisTypeComboAvailable
        {
            get => _isAxisTypeComboAvailable;

            set => SetProperty(ref _isAxisTypeComboAvailable, value);
        }

        private bool _isAxisTypeSupported;

        public bool IsAxisTypeSupported
        {
            get => _isAxisTypeSupported;
            set => SetProperty(ref _isAxisTypeSupported, value);
        }

        private bool _isAssignableToCu;
        public bool IsAssignableToCu
        {
            get => _isAssignableToCu;
            set => SetProperty(ref _isAssignableToCu, value);
        }
        

        public ICommand NavigateToCUCommand { get; }


        public AxisMotionControlViewModel(IProject project, string axisId, ISizerGlobalization globalization, ISizerNavigator sizerNavigator, ISizerNavigationService navigationService, ISizerPluginPopUpService popupService, ISizerModuleNameResolver moduleNameResolver, IChangeObserver changeObserver, object modalCallbackObject = null) :
            base(project.GetAxis(axisId), sizerNavigator, SizerModule.AxisMotionControl)
        {
            _project = project;
            _globalization = globalization;
            _navigationService = navigationService;

            _modalCallbackObject = modalCallbackObject;
            _popupService = popupService;
            _moduleNameResolver = moduleNameResolver;

            SetAxisId(axisId, changeObserver);
            // Created once here; later refreshes change this same instance through
            // UpdateAxisTypeCollectionIfNeeded rather than replacing it.
            AxisTypeList = new ObservableCollection<AxisTypeModel>();

            // The not-assigned text is shown until the first data update supplies a name.
            AssignAxisText = _globalization.GetTranslatedText("ID_Not_Assigned", true);
            NavigateToCUCommand = new DelegateCommand(NavigateToControlUnit);
        }

        public override void Deinitialize()
        {
            _motionControlController?.Deinitialize();
        }

        public override void Initialize()
        {
            _motionControlController.Initialize();
        }

        internal void SetAxisId(string axisId, IChangeObserver changeObserver)
        {
            // Each call builds a new controller for the given axis and subscribes to its
            // DataChanged; both combo flags stay true until a refresh recomputes them.
            _motionControlController = new MotionControlController(_project, axisId, _globalization, changeObserver);
            _motionControlController.DataChanged += OnMotionControlDataChanged;
            IsAxisTypeComboAvailable = true;
            IsAxisTypeSupported = true;
        }

        /// <summary>
        /// Handles every controller update, in a set order: first the drive list and its selection,
        /// then whether the type combo is available, then the type list and its selection, and last
        /// the layout chosen by IsAssignableToCu.
        /// </summary>
        private void OnMotionControlDataChanged(object sender, EventArgs e)
        {
            // A missing controller list gives an empty drive list, so the later Count checks never
            // meet null.
            if (_motionControlController?.MotionControlInformations?.MotionControllers == null)
            {
                AxisAssignDriveList = new ObservableCollection<MotionControlModel>();
            }
            else
            {
                AxisAssignDriveList =
                    new ObservableCollection<MotionControlModel>(_motionControlController?
                        .MotionControlInformations?.MotionControllers);
            }

            MotionControlModel preSelectedMotionControl = null;
            if (!string.IsNullOrEmpty(_motionControlController?.MotionControlInformations?.SelectedMotionControlId))
            {
                // Example: with entries A, B and C and a stored id of B, index 1 is selected. If
                // no entry matches the id, the old index stays and preSelectedMotionControl stays
                // null, so the layout shows the not-assigned text.
                preSelectedMotionControl = AxisAssignDriveList.FirstOrDefault(model => model.Id == _motionControlController.MotionControlInformations.SelectedMotionControlId);
                if (preSelectedMotionControl != null)
                {
                    SelectedAxisAssignDriveIndex = AxisAssignDriveList.IndexOf(preSelectedMotionControl);
                }
            }
            else
            {
                // With no stored id the first entry is selected. If the index was not already 0,
                // the setter may send that entry to the controller. Its _isAssignableToCu check
                // still sees the previous update's value, because IsAssignableToCu is refreshed
                // further down.
                SelectedAxisAssignDriveIndex = 0;
            }

            // The type combo is enabled only when the selected entry exists and has a non-null Id;
            // an empty list or an out-of-range index disables it.
            if (AxisAssignDriveList.Count > 0 && SelectedAxisAssignDriveIndex > -1 && SelectedAxisAssignDriveIndex < AxisAssignDriveList.Count)
                IsAxisTypeComboAvailable = AxisAssignDriveList[SelectedAxisAssignDriveIndex].Id != null;
            else
                IsAxisTypeComboAvailable = false;


            var newAxisTypeList = _motionControlController?.MotionControlInformations?.AxisTypeList == null ? new ObservableCollection<AxisTypeModel>() : new ObservableCollection<AxisTypeModel>(_motionControlController.MotionControlInformations.AxisTypeList);
            UpdateAxisTypeCollectionIfNeeded(AxisTypeList, newAxisTypeList);

            // The item is found by matching SelectedAxisType, so the index setter sees no
            // difference and does not call SetAxisType back.
            if (_motionControlController?.MotionControlInformations?.SelectedAxisType != null)
            {
                var autoSelectItem = AxisTypeList.FirstOrDefault(model => model.TstAxisType == _motionControlController.MotionControlInformations.SelectedAxisType);
                if(autoSelectItem != null)
                {
                    SelectedAxisTypeIndex = AxisTypeList.IndexOf(autoSelectItem);
                }
            }
              
            // Missing information counts as a supported axis type and leads to the single-axis
            // layout.
            IsAxisTypeSupported = _motionControlController?.MotionControlInformations?.IsAxisTypeSupported ?? true;
            IsAssignableToCu = _motionControlController?.MotionControlInformations?.IsAssignableToCu ?? false;

            if (IsAssignableToCu)
            {
                SetupForMultiAxis(preSelectedMotionControl);
            }
            else
            {
                SetupForSingleAxis(preSelectedMotionControl);
            }
        }

        private bool _showCpuSelector;
        public bool ShowCpuSelector
        {
            get => _showCpuSelector;
            set => SetProperty(ref _showCpuSelector, value);
        }

        private bool _showNavigatorToCu;
        public bool ShowNavigatorToCu
        {
            get => _showNavigatorToCu;
            set => SetProperty(ref _showNavigatorToCu, value);
        }

        private bool _showNoAssignedCu;
        public bool ShowNoAssignedCu
        {
            get => _showNoAssignedCu;
            set => SetProperty(ref _showNoAssignedCu, value);
        }

        private void SetupForMultiAxis(MotionControlModel motionControl)
        {
            ShowCpuSelector = false;

            // A connected control unit id decides the display: either the assigned name with a
            // link to the unit, or the no-assigned-unit hint.
            if (!string.IsNullOrEmpty(_motionControlController?.GetConnectedControlUnitId()))
            {
                AssignAxisText = motionControl != null ? motionControl.Name : _globalization.GetTranslatedText("ID_Not_Assigned", true);
                ShowNavigatorToCu = true;
                ShowNoAssignedCu = false;
            }
            else
            {
                AssignAxisText = _globalization.GetTranslatedText("ID_Not_Assigned", true);
                ShowNavigatorToCu = false;
                ShowNoAssignedCu = true;
            }
        }

        private void SetupForSingleAxis(MotionControlModel motionControl)
        {
            // The CPU selector is shown and both control-unit hints are hidden; the name comes
            // from the preselected entry, or else the not-assigned text.
            ShowCpuSelector = true;
            ShowNavigatorToCu = false;
            ShowNoAssignedCu = false;
            AssignAxisText = motionControl != null ? motionControl.Name : _globalization.GetTranslatedText("ID_Not_Assigned", true);
        }

        /// <summary>
        /// Brings collection in line with newValueList without replacing it, so observers of that
        /// instance see removals, replacements and additions. Nothing changes when the counts match
        /// and every position passes the != check of AxisTypeModel.
        /// </summary>
        private void UpdateAxisTypeCollectionIfNeeded(ObservableCollection<AxisTypeModel> collection,
            ObservableCollection<AxisTypeModel> newValueList)
        {
            var isChanged = collection.Count != newValueList.Count;

            if (!isChanged)
            {
                for (int counter = 0; counter < newValueList.Count; counter++)
                {
                    if (newValueList[counter] != collection[counter]) isChanged = true;
                }
            }

            if (isChanged)
            {
                int currentCount = collection.Count;
                int newCount = newValueList.Count;

                // 1) If new collection is smaller, remove items from old
                if (newCount < currentCount)
                {
                    // Example: 5 current items and 3 new ones remove the last two, then positions
                    // 0 to 2 are overwritten.
                    while (newCount < collection.Count)
                    {
                        collection.RemoveAt(collection.Count - 1);
                    }
                }

                // 2) Update existing items up to newCount
                for (int i = 0; i < newValueList.Count; i++)
                {
                    if (i < collection.Count)
                    {
                        collection[i] = newValueList[i];
                    }
                    else
                    {
                        // Example: 2 current items and 4 new ones overwrite positions 0 and 1 and
                        // append the items at positions 2 and 3.
                        collection.Add(newValueList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Runs from NavigateToCUCommand and does nothing when the controller reports no connected
        /// control unit. Otherwise it resolves the full module name for the control unit
        /// properties, closes the hosting popup if there is one, and navigates to the unit by its
        /// id.
        /// </summary>
        internal void NavigateToControlUnit()
        {
            //Check if selected drive is assigned to a CU
            string moduleId = _motionControlController?.GetConnectedControlUnitId();
            if (!string.IsNullOrEmpty(moduleId))
            {
                var moduleName = _moduleNameResolver.ResolveFullName(SizerModule.ControlUnitProperties);

                if (_modalCallbackObject != null)
                {
                    _popupService.Close(_modalCallbackObject);
                }

                _navigationService.Navigate(moduleId, moduleName);
            }
        }
    }
}
