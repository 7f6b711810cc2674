/*
 * Builds the grouped list of mechanical system choices for a load selector popup and turns the
 * user's pick into a new device, optionally followed by navigation. The constructor reads
 * definitions from the loader, optionally narrowed to one model type. It wraps each in a Mechanics
 * entry with a translated image and preselects the first entry. OkCommand and MechanicsSelected
 * both go through CreateSelectedMechanic, which asks LoadSelectorController to create the device.
 * When navigation is enabled, it then picks a configure module and target id by device type;
 * MechanicsSelected also closes the popup.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.UI.SelectorBackend;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.SelectorFrontend.ViewModels
{
    /// <summary>
    /// One selectable entry per mechanical system definition; GroupName holds the key the list view
    /// groups by, as set in the constructor.
    /// </summary>
    public sealed class Mechanics
    {
        public System.Guid DeviceTypeId { get; set; }
        public string DisplayName { get; set; }
        public BitmapSource Image { get; set; }
        public MechanicalSystemDefinition  MechanicalSystemDefinition { get; set; }
        public string GroupName { get; set; }
    }


    public sealed class SelectLoadViewModel : BindableBase
    {
        private readonly ILoadAdapter _loadAdapter;

        private Mechanics _selectedMechanic;

        private readonly ObservableCollection<Mechanics> _mechanicsDeviceTypesList;

        private readonly LoadSelectorController _loadSelectorController;

        private readonly ISizerNavigationService _navigationService;

        private readonly ISizerModuleNameResolver _moduleNameResolver;

        /// <summary>
        /// When false, CreateSelectedMechanic still creates the device but skips module resolution
        /// and navigation entirely.
        /// </summary>
        private readonly bool _navigationEnabled;

        private readonly ISizerPluginPopUpService _popupService;

        public SelectLoadViewModel(ILoadAdapter loadAdapter, IMechanicalSystemsLoader mechanicalLoader, ISizerNavigationService navigationService,
          ISizerModuleNameResolver moduleNameResolver, ISizerDesktopGlobalization sizerGlobalization,
          ISizerPluginPopUpService popupService, bool navigationEnabled, ModelType? filterForSpecificModel = null)         
        {
            _loadAdapter = loadAdapter;
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;
            _popupService = popupService;
            _navigationEnabled = navigationEnabled;
            OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
            CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);
            MechanicsSelected = new DelegateCommand(OnMechanicsSelectedExecute);


            _mechanicsDeviceTypesList = new ObservableCollection<Mechanics>();

            // "GroupName" is resolved by name against the Mechanics property, so renaming that
            // property without updating this string silently drops the grouping.
            var view = CollectionViewSource.GetDefaultView(MechanicsDeviceTypesList);
            view.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));

            // The result is a lazy query, enumerated once by the loop below.
            var filteredMechanicalDefinitions = GetFilteredMechanicalDefinitions(mechanicalLoader, filterForSpecificModel);
            
            foreach (var mechDef in filteredMechanicalDefinitions)
            {
                // DisplayName is filled from SystemNameId, and the icon is fetched with the
                // invariant culture rather than the current one.
                _mechanicsDeviceTypesList.Add(new Mechanics{ DeviceTypeId = mechDef.DeviceTypeId,
                    DisplayName = mechDef.SystemNameId,
                    Image = sizerGlobalization.GetTranslatedPicture(mechDef.IconId, CultureInfo.InvariantCulture),
                    MechanicalSystemDefinition = mechDef,
                    GroupName = GetGroupName(mechDef)});
            }
            _loadSelectorController = new LoadSelectorController(loadAdapter);
            // Preselecting the first entry lets Ok run at once; with an empty list this is null
            // and OnOkCanExecute returns false. Assigning the field directly raises no change
            // notification.
            _selectedMechanic = MechanicsDeviceTypesList.FirstOrDefault();
        }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand MechanicsSelected { get; }
        

        public ObservableCollection<Mechanics> MechanicsDeviceTypesList
        {
            get { return _mechanicsDeviceTypesList; }
        }

        public Mechanics SelectedMechanic
        {
            get { return _selectedMechanic; }
            set
            {
                // After SetProperty, the Ok command must re-query OnOkCanExecute, otherwise a
                // bound button would keep its old enabled state when the selection becomes null or
                // non-null.
                SetProperty(ref _selectedMechanic, value);
                (OkCommand as DelegateCommand)?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Checks run in order, so a special device id wins even if its model type is
        /// LinearDrivenModel. The returned value is one of the constant keys below, not display
        /// text.
        /// </summary>
        internal string GetGroupName(MechanicalSystemDefinition mechDef)
        {
            if (Guids4Plugin.SpecialMechanicalSystemDeviceIds.Contains(mechDef.DeviceTypeId))
            {
                return sSize5460;
            }

            if (mechDef.ModelType == ModelType.LinearDrivenModel)
            {
                return sSize5458;
            }

            return sSize5387;
        }
  

        internal void OnOkExecute()
        {
            CreateSelectedMechanic();
        }

        /// <summary>
        /// With a filter, special device ids are dropped, only the given model type is kept, and
        /// loader order is preserved. Without one, everything is kept and sorted by Name, then
        /// ModelType, then the special flag. Because false sorts before true, a special entry
        /// follows a non-special one with the same Name and ModelType.
        /// </summary>
        private IEnumerable<MechanicalSystemDefinition> GetFilteredMechanicalDefinitions(IMechanicalSystemsLoader mechanicalLoader, ModelType? filterForSpecificModel)
        {
            if (filterForSpecificModel != null)
            {
                return mechanicalLoader.GetMechanicalSystemDefinitions().Where(mechanics => 
                                !Guids4Plugin.SpecialMechanicalSystemDeviceIds.Contains(mechanics.DeviceTypeId)
                                && mechanics.ModelType == filterForSpecificModel.Value);
            }
            return mechanicalLoader.GetMechanicalSystemDefinitions().OrderBy(x => x.Name).ThenBy(x => x.ModelType)
                    .ThenBy(x => Guids4Plugin.SpecialMechanicalSystemDeviceIds.Contains(x.DeviceTypeId));
        }

        private bool OnCancelCanExecute()
        {
            return true;
        }

        private void OnCancelExecute()
        {

        }

        private bool OnOkCanExecute()
        {
            return SelectedMechanic != null;
        }

        /// <summary>
        /// Unlike OnOkExecute, this path also closes the popup through the popup service after the
        /// device is created.
        /// </summary>
        private void OnMechanicsSelectedExecute()
        {
            CreateSelectedMechanic();
            _popupService.Close(this);
        }

        /// <summary>
        /// Does nothing when no entry is selected.
        /// </summary>
        private void CreateSelectedMechanic()
        {
            if (SelectedMechanic != null)
            {
                // A missing load group or a missing motion profile both make this false; the flag
                // is passed to CreateDevice.
                var motionProfileAvailable = _loadAdapter.GetLoadGroup()?.GetMotionProfile() != null;
                _loadSelectorController.CreateDevice(SelectedMechanic.DeviceTypeId, SelectedMechanic.MechanicalSystemDefinition, motionProfileAvailable);

                if (_navigationEnabled)
                {
                    string targetId, moduleName;
                    // The load cycle, load cycle import, constant load and load characteristic
                    // types all navigate to their own configure module but share the load cycle id
                    // as target. The spindle type targets the spindle object, and every other type
                    // falls back to the mechanics module and the mechanical system id. These ids
                    // are read only after CreateDevice has run.
                    if (Guids4Plugin.LoadCycleDeviceTypeId == SelectedMechanic.DeviceTypeId)
                    {
                        moduleName = _moduleNameResolver.ResolveFullName(SizerModule.LoadCycleConfigure);
                        targetId = _loadAdapter.GetLoadGroup().GetLoadCycle().Id;
                    }
                    else if (Guids4Plugin.LoadCycleImportDeviceTypeId == SelectedMechanic.DeviceTypeId)
                    {
                        moduleName = _moduleNameResolver.ResolveFullName(SizerModule.LoadCycleImportConfigure);
                        targetId = _loadAdapter.GetLoadGroup().GetLoadCycle().Id;                           
                    }
                    else if (Guids4Plugin.ConstantLoadDeviceTypeId == SelectedMechanic.DeviceTypeId)
                    {
                        moduleName = _moduleNameResolver.ResolveFullName(SizerModule.ConstantLoadConfigure);
                        targetId = _loadAdapter.GetLoadGroup().GetLoadCycle().Id;
                    }
                    else if (Guids4Plugin.LoadCharacteristicDeviceTypeId == SelectedMechanic.DeviceTypeId)
                    {
                        moduleName = _moduleNameResolver.ResolveFullName(SizerModule.LoadCharacteristicConfigure);
                        targetId = _loadAdapter.GetLoadGroup().GetLoadCycle().Id;
                    }
                    else if (Guids4Plugin.SpindleWithLoadPointsDeviceTypeId == SelectedMechanic.DeviceTypeId)
                    {
                        moduleName = _moduleNameResolver.ResolveFullName(SizerModule.SpindleWithLoadPointsConfigure);
                        targetId = _loadAdapter.GetLoadGroup().GetSpindleWithLoadPoints().Id;
                    }
                    else
                    {
                        moduleName = _moduleNameResolver.ResolveFullName(SizerModule.MechanicsConfigure);
                        targetId = _loadAdapter.GetLoadGroup().GetMechanicalSystem().Id;
                    }
                    // Navigation happens only when both the target id and the module name are
                    // non-empty, and is skipped if no navigation service was supplied.
                    if (!string.IsNullOrEmpty(targetId) && !string.IsNullOrEmpty(moduleName))
                    {
                        _navigationService?.Navigate(targetId, moduleName);
                    }                    
                }
            }
        }

        #region Strings
        /// <summary>
        /// These keys are returned by GetGroupName and end up as GroupName values on the list
        /// entries.
        /// </summary>
        private const string sSize5387 = "ID_LoadSelector_MechanicalSystems";
        private const string sSize5458 = "ID_LoadSelector_LinearDrivenMechanicalSystems";
        private const string sSize5460 = "ID_LoadSelector_AdditionalSystems";
        #endregion
    }
}
