/*
 * Drives three commands whose availability follows the catalog selection held by a shared
 * ConfiguratorCore: pin assignment, accessory chooser, and cables and plugs. The constructor
 * creates the commands and subscribes to the core's SelectedCatalogItemsChanged event. Each event
 * stores the new selection and makes all three commands re-evaluate CanExecute. The CanExecute
 * checks filter the selection down to non-null articles and query services through ServiceHelper.
 * The execute handlers open popups or run a navigation command, and Dispose detaches the handler
 * before clearing its references.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog
{
    /// <summary>
    /// Bottom area
    /// </summary>
    public class BottonCommandAreaViewModel : MdcBaseViewModel
    {
        #region Fields & Constants

        /// <summary>
        /// Shared with the rest of the configurator; set to null by Dispose, which is why the event
        /// methods test it first.
        /// </summary>
        private ConfiguratorCore _core;
        /// <summary>
        /// Latest selection pushed by the core; null until the first event and after Dispose, and
        /// it may contain null entries.
        /// </summary>
        private IEnumerable<CatalogItem> _selectedCatalogItems;
        private readonly AccessorySelectionFactory _accessorySelectionFactory;

        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="core"></param>
        public BottonCommandAreaViewModel(ConfiguratorCore core)
        {
            _core = core;

            RegistCommands();
            RegistEvents();
            
            _accessorySelectionFactory = new AccessorySelectionFactory(new TstServiceWrapper(ServiceLocator.Current));
        }

        #region Commands

        public DelegateCommand AccessoriesChooserCommand { get; private set; }
        public DelegateCommand CablesAndPlugsCommand { get; private set; }
        /// <summary>
        /// Always empty; the change notification raised in the accessory check only makes bindings
        /// re-read it.
        /// </summary>
        public string CurrentAccessoryType => string.Empty;
        /// <summary>
        /// Pin Assignment Befehl
        /// </summary>
        public DelegateCommand PinAssignmentCommand { get; private set; }

        #endregion
        #endregion


        /// <summary>
        /// Freigaberoutine
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // Must run before _core is nulled, because UnregistEvents skips unsubscribing when
            // _core is null and the handler would stay attached.
            UnregistEvents();
            UnregistCommands();

            _core = null;
            _selectedCatalogItems = null;
        }

        private List<CatalogItem> GetArticles()
        {
            // Returns null when no selection has arrived, so callers compare with ?.Count != 1,
            // which treats null as "not one". For example, [null, article A, non-article B] yields
            // [A].
            return _selectedCatalogItems?.Where(item => null != item).Where(item => item.IsArticle).ToList();
        }

        private bool IsOneItemSelected()
        {
            // Counts every entry, including null and non-article items, unlike GetArticles.
            return _selectedCatalogItems != null && _selectedCatalogItems.Count() == 1;
        }

        private bool OnAccessoriesChooserCommandCanExecute()
        {
            RaisePropertyChanged(nameof(CurrentAccessoryType));

            var articles = GetArticles();
            if (articles?.Count != 1)
                return false;

            var catalogItem = articles.First();
            // Evaluated before the slot count is checked, so the service may receive a null slot
            // when nothing is selected.
            var hasDirectAccessory = ServiceHelper.AccessoryTypeService.HasAccessoriesType(ServiceHelper.SolutionGraph, catalogItem.Mlfb, _core.SelectedSlots.FirstOrDefault());
            var hasAdvancedAccessory = _accessorySelectionFactory.HasAccessorySelection(catalogItem.Mlfb);
            if (!hasDirectAccessory && !hasAdvancedAccessory)
                return false;

            // The accessory is offered for exactly one selected slot, checked in this order: a
            // right-half module blocks it, an empty slot allows it, and otherwise the article must
            // match the MLFB of the slot's source or target module.
            if (_core.SelectedSlots.Count() != 1) 
                return false;

            var slot = _core.SelectedSlots.First();
            var pluggedModule = slot.PluggedModule(ServiceHelper.SolutionGraph);

            if (PluggedModuleIsRightHalfModule(pluggedModule))
                return false;

            if (!slot.HasModule(ServiceHelper.SolutionGraph))
                return true;

            if ((slot.Source as Module)?.Mlfb == catalogItem.Mlfb)
                return true;

            return (slot.Target as Module)?.Mlfb == catalogItem.Mlfb;
        }

        private static bool PluggedModuleIsRightHalfModule(Module module)
        {
            // A null module gives a null value, which Convert.ToBoolean turns into false.
            return System.Convert.ToBoolean(module?.GetProperty("RightHalfModule"));
        }

        private void OnAccessoriesChooserCommandExecute()
        {
            // Only the total count is re-checked here, not whether the item is an article.
            if (!IsOneItemSelected())
                return;

            var selectedItem = _selectedCatalogItems.First();
            PopupTypes popupType = PopupTypes.AccessoriesChooser;
            // The selection-engine variant of the popup is used when the factory has an accessory
            // selection for the MLFB; otherwise the plain chooser opens. Either popup receives the
            // whole selection.
            if (_accessorySelectionFactory.HasAccessorySelection(selectedItem.Mlfb))
            {
                popupType = PopupTypes.AccessoriesChooserSelectionEngine;
            }
            ConfiguratorLayoutHelper.RaiseOpenInfoPopup(popupType, PopupAreas.Full, _selectedCatalogItems);
        }

        private bool OnPinAssignmentCommandCanExecute()
        {
            // Like GetArticles, null entries in the selection are skipped when counting articles.
            if (_selectedCatalogItems?.Count(item => null != item && item.IsArticle) != 1)
                return false;

            // The MLFB is read from the first entry, so [null, article A] passes the count but is
            // refused here.
            if (null == _selectedCatalogItems.First())
                return false;

            // Enabled only when the product service returns at least one pin assignment entry.
            return ServiceHelper.ProductService.GetArticlePinAssignment(_selectedCatalogItems.First().Mlfb).Any();
        }

        private void OnPinAssignmentCommandExecute()
        {
            if (!IsOneItemSelected())
                return;

            // Passes the MLFBs of all article entries, which is at most one when the count check
            // above held.
            PinAssignmentHelper.DisplayPopup(GetArticles().Select(item => item.Mlfb));
        }

        private void OnSelectedCatalogItemsChanged(IEnumerable<CatalogItem> catalogItems)
        {
            _selectedCatalogItems = catalogItems;
            // The stored selection is what every CanExecute method reads, so it must be updated
            // before refreshing.
            RefreshCommands();
        }

        private void RefreshCommands()
        {
            // Null-conditional because UnregistCommands sets the commands to null.
            PinAssignmentCommand?.RaiseCanExecuteChanged();
            AccessoriesChooserCommand?.RaiseCanExecuteChanged();
            CablesAndPlugsCommand?.RaiseCanExecuteChanged();
        }

        internal sealed override void RegistCommands()
        {
            #region "Pin Assignment"

            PinAssignmentCommand = new DelegateCommand(OnPinAssignmentCommandExecute, OnPinAssignmentCommandCanExecute);

            #endregion

            #region "Accessories Chooser"

            AccessoriesChooserCommand = new DelegateCommand(OnAccessoriesChooserCommandExecute, OnAccessoriesChooserCommandCanExecute);

            #endregion

            #region "Cable _ Cables&Plugs"
            
            CablesAndPlugsCommand = new DelegateCommand(OnCablesAndPlugsCommandExecute, OnCablesAndPlugsCommandCanExecute);

            #endregion
        }

        private bool OnCablesAndPlugsCommandCanExecute()
        {
            // A current device is required because it becomes the source of the navigation
            // command.
            if (null == _core?.CurrentDevice)
            {
                return false;
            }

            var articles = GetArticles();
            if (articles?.Count != 1)
                return false;

            var item = articles.First();
            if (null == item)
            {
                return false;
            }

            // check, if a networking port exists
            var ports = ServiceHelper.ProductService.GetNetworkInterfacesWithNetworkPorts(item.Mlfb);
            // Articles without network interfaces that have network ports cannot have cables and
            // plugs.
            if (!ports.Any())
                return false;

            // The final decision is delegated to a throwaway navigation command built for the
            // current device.
            var cmd = new GoToConnectedCablesAndPlugsDeviceCommand()
            {
                SourceDevice = _core.CurrentDevice
            };
            return cmd.CanExecute(null);
        }

        private void OnCablesAndPlugsCommandExecute()
        {
            // Repeats the full check, because the selection or device may have changed since the
            // command was last evaluated.
            if (!OnCablesAndPlugsCommandCanExecute())
                return;

            var cmd = new GoToConnectedCablesAndPlugsDeviceCommand()
            {
                SourceDevice = _core.CurrentDevice
            };
            cmd.Execute(null);
        }

        internal sealed override void RegistEvents()
        {
            // The subscription is skipped when the constructor received a null core.
            if (_core != null)
                _core.SelectedCatalogItemsChanged += OnSelectedCatalogItemsChanged;
        }

        internal override void UnregistCommands()
        {
            PinAssignmentCommand = null;
            AccessoriesChooserCommand = null;
            CablesAndPlugsCommand = null;
        }

        internal override void UnregistEvents()
        {
            if (_core != null)
                _core.SelectedCatalogItemsChanged -= OnSelectedCatalogItemsChanged;
        }
    }
}
