/*
 * Presents the power cable choices of one connection, all read from the power cable controller:
 * basic, first to third extension and adapter cable products, the power connector, mounting
 * components and the site images. UpdateView reads the selection environment and replaces the
 * product lists. It then copies the current selections and minimum lengths, and only at the end
 * turns each selection into a combobox index by order number. The index setters send a user's
 * choice back to the controller. They skip this while RefreshContentIsRunning or
 * UpdateAvailableProductsIsRunning is set, so values written during a reload are not echoed back
 * as new choices.
 */
using Desktop.Cable.Infrastructure.Globalization;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Frontend.Common;
using Desktop.Common.UI.WpfDesignerHelper;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.GuardClauses;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Power
{
    /// <summary>
    /// ViewModel for working with power cables
    /// </summary>
    public class PowerConnectionSelectionCableViewModel : ConnectionSelectionCableViewModelBase<PowerCable, PowerCableViewModel>, IDialogUpdateViewModel
    {
        #region Members

        /// <summary>
        /// Controller with cable data for power connections
        /// </summary>
        public IPowerConnectionSelectionCableController PowerConnectionSelectionCableController { get; }

        /// <summary>
        /// Member for property PowerConnectorAvailable
        /// </summary>
        private bool _powerConnectorAvailable;

        /// <summary>
        /// Member for property SelectedPowerConnectorIndex
        /// </summary>
        private int _selectedPowerConnectorIndex;

        /// <summary>
        /// Member for property ShowGroupDriveHint
        /// </summary>
        private bool _showGroupDriveHint;

        /// <summary>
        /// Starts at 1 until the first UpdateSelectedCableIndices overwrites it with the matched
        /// position or with -1.
        /// </summary>
        private int _selectedBasicCableProductIndex = 1;

        /// <summary>
        /// Replaced as a whole by its setter. GetSelectedCableIndex and the index setter read it by
        /// position.
        /// </summary>
        private List<PowerCableViewModel> _availableBasicCableProducts;

        #endregion

        #region Constructor 

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="powerConnectionSelectionCableController">Controller with cable data for power connections</param>
        public PowerConnectionSelectionCableViewModel(IPowerConnectionSelectionCableController powerConnectionSelectionCableController)
            : base(CableConnectionType.Power, CableConnectionColorType.ConnectionColorPower, powerConnectionSelectionCableController)
        {
            // The base constructor has already received the same controller. This typed reference
            // is used on every call to UpdateView.
            Precondition.IsNotNull(powerConnectionSelectionCableController, nameof(powerConnectionSelectionCableController));
            PowerConnectionSelectionCableController = powerConnectionSelectionCableController;
        }

        #endregion

        #region Cable selection

        /// <summary>
        /// Updates the available cables
        /// </summary>
        protected override void UpdateView()
        {
            // All five product lists and the cabinet wall flag come from this single environment
            // read.
            var cableSelectionEnvironment = PowerConnectionSelectionCableController.GetSelectionEnvironment();

            // The lists are replaced before the selected cables are copied further down, because
            // UpdateSelectedCableIndices needs both to find positions.
            this.AvailableBasicCableProducts = PowerCableViewModel.CreateViewModelList(cableSelectionEnvironment.AvailableBasicCables);
            this.AvailableFirstExtensionCableProducts = PowerCableViewModel.CreateViewModelList(cableSelectionEnvironment.AvailableFirstExtensionCables);
            this.AvailableSecondExtensionCableProducts = PowerCableViewModel.CreateViewModelList(cableSelectionEnvironment.AvailableSecondExtensionCables);
            this.AvailableThirdExtensionCableProducts = PowerCableViewModel.CreateViewModelList(cableSelectionEnvironment.AvailableThirdExtensionCables);
            this.AvailableAdapterCableProducts = PowerCableViewModel.CreateViewModelList(cableSelectionEnvironment.AvailableAdapterCables);
            this.HasCabinetWall = cableSelectionEnvironment.HasCabinetWall;
            UpdateCableSegmentation();

            this.MountingComponentsEnabled = this.PowerConnectionSelectionCableController.AreMountingComponentsAvailable();
            this.AddMountingComponents = this.PowerConnectionSelectionCableController.GetAddMountingComponents();

            PowerConnectorAvailable = PowerConnectionSelectionCableController.IsPowerConnectorAvailable();
            S120MoMoPowerConnectorType currentSelectedPowerConnector = PowerConnectionSelectionCableController.GetPowerConnector();
            // Each pass reads PowerConnectorValueList, which builds a new collection on every
            // access. The fixed entry order keeps an index valid across those builds; for example,
            // SpringLoadedTerminals matches at i = 2.
            for (int i = 0; i < PowerConnectorValueList.Count; i++)
            {
                if (PowerConnectorValueList[i].Key == currentSelectedPowerConnector)
                {
                    SelectedPowerConnectorIndex = i;
                    // If no entry matches, the loop ends without a write and the previous index
                    // stays.
                    break;
                }
            }

            // These properties are not declared in this class. Raising them after the lists change
            // lets bindings re-read them, but because they are passed as strings, a rename would
            // not be caught by the compiler.
            OnPropertyChanged("BasicCableVisible");
            OnPropertyChanged("FirstExtensionCableVisible");
            OnPropertyChanged("SecondExtensionCableVisible");
            OnPropertyChanged("ThirdExtensionCableVisible");
            OnPropertyChanged("AdapterCableVisible");

            // visualize it
            this.ImageIdMotorSite = this.PowerConnectionSelectionCableController.GetImageIdMotorSite();
            this.ImageIdConverterSite = this.PowerConnectionSelectionCableController.GetImageIdConverterSite();
            this.SmxTextConverterSite = PowerConnectionSelectionCableController.GetSmxTextConverterSite();

            ShowGroupDriveHint = PowerConnectionSelectionCableController.GetShowGroupDriveHint();

            // Minimum lengths and selected cables are copied in segment order, before any index is
            // derived from them.
            this.BasicCableMinLength = this.PowerConnectionSelectionCableController.GetBasicCableMinLength();
            this.SelectedBasicCable = this.PowerConnectionSelectionCableController.GetSelectedBasicCable();
            this.FirstExtensionCableMinLength = this.PowerConnectionSelectionCableController.GetFirstExtensionCableMinLength();
            this.SelectedFirstExtensionCable = this.PowerConnectionSelectionCableController.GetSelectedFirstExtensionCable();
            this.SecondExtensionCableMinLength = this.PowerConnectionSelectionCableController.GetSecondExtensionCableMinLength();
            this.SelectedSecondExtensionCable = this.PowerConnectionSelectionCableController.GetSelectedSecondExtensionCable();
            this.ThirdExtensionCableMinLength = this.PowerConnectionSelectionCableController.GetThirdExtensionCableMinLength();
            this.SelectedThirdExtensionCable = this.PowerConnectionSelectionCableController.GetSelectedThirdExtensionCable();
            this.AdapterCableMinLength = this.PowerConnectionSelectionCableController.GetAdapterCableMinLength();
            this.SelectedAdapterCable = this.PowerConnectionSelectionCableController.GetSelectedAdapterCable();

            // This call has to stay last, because it maps each selected cable to its position in
            // the lists set above. Every write it makes goes through the index setters and their
            // guards.
            UpdateSelectedCableIndices();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets, if power connector is visible
        /// </summary>
        public bool PowerConnectorAvailable
        {
            get
            {
                return this._powerConnectorAvailable;
            }

            set
            {
                SetProperty(ref this._powerConnectorAvailable, value);
            }
        }

        /// <summary>
        /// Gets the available values for the power connector
        /// </summary>
        public ObservableCollection<KeyValuePair<S120MoMoPowerConnectorType, string>> PowerConnectorValueList
        {
            get
            {
                // Not cached: each get returns a new collection with the same three entries in the
                // same order.
                return FillPowerConnectorValueList();
            }
        }

        /// <summary>
        /// Fills the collection with all power connector enum values
        /// </summary>
        private static ObservableCollection<KeyValuePair<S120MoMoPowerConnectorType, string>> FillPowerConnectorValueList()
        {
            // This order defines the index used by SelectedPowerConnectorIndex: 0 is
            // NoPowerConnector, 1 is ScrewTerminals and 2 is SpringLoadedTerminals. Each entry
            // carries the text ID from GetTextId as its display value.
            return new ObservableCollection<KeyValuePair<S120MoMoPowerConnectorType, string>>
                                             {               new(S120MoMoPowerConnectorType.NoPowerConnector, S120MoMoPowerConnectorType.NoPowerConnector.GetTextId()),
                                                             new(S120MoMoPowerConnectorType.ScrewTerminals, S120MoMoPowerConnectorType.ScrewTerminals.GetTextId()),
                                                             new(S120MoMoPowerConnectorType.SpringLoadedTerminals, S120MoMoPowerConnectorType.SpringLoadedTerminals.GetTextId())};
        }

        /// <summary>
        /// Gets or sets the selected index of the power connector
        /// </summary>
        public int SelectedPowerConnectorIndex
        {
            get { return this._selectedPowerConnectorIndex; }

            set
            {
                // SetProperty returns true only for a changed value. The controller is told only
                // about such a change, and only when no refresh is running; a value set during a
                // refresh is kept locally. The value indexes into the three-entry list.
                if (SetProperty(ref this._selectedPowerConnectorIndex, value) && !RefreshContentIsRunning)
                {
                    ((IPowerConnectionSelectionCableController)PowerConnectionSelectionCableController).SetPowerConnector(PowerConnectorValueList[value].Key);
                }
            }
        }

        /// <summary>
        /// Gets or sets, if the hint for a group-drive cable is visible
        /// </summary>
        public bool ShowGroupDriveHint
        {
            get
            {
                return this._showGroupDriveHint;
            }

            set
            {
                SetProperty(ref this._showGroupDriveHint, value);
            }
        }

        #region BasicCable combobox

        /// <summary>
        /// Gets or sets the selected index of the product BasicCable value
        /// </summary>
        public int SelectedBasicCableProductIndex
        {
            get
            {
                return this._selectedBasicCableProductIndex;
            }
            set
            {
                // Four conditions must all hold before the controller is told: the index changed,
                // no refresh is running, the list is not being replaced, and the index is not -1.
                // For example, GetSelectedCableIndex returns -1 for an unmatched cable. That -1 is
                // stored for the combobox, but nothing is sent, because
                // AvailableBasicCableProducts has no entry at -1.
                if (SetProperty(ref this._selectedBasicCableProductIndex, value) && !RefreshContentIsRunning && !UpdateAvailableProductsIsRunning && value > -1)
                {
                    ((IPowerConnectionSelectionCableController)PowerConnectionSelectionCableController).SetSelectedBasicCable(AvailableBasicCableProducts[value]);
                }
            }
        }

        /// <summary>
        /// Available product type for BasicCable
        /// </summary>
        public List<PowerCableViewModel> AvailableBasicCableProducts
        {
            get { return this._availableBasicCableProducts; }

            set
            {
                // The flag brackets only the SetProperty call. Any index write set off by this
                // change notification, such as a bound combobox resetting its selection, is stored
                // without reaching the controller.
                UpdateAvailableProductsIsRunning = true;
                SetProperty(ref _availableBasicCableProducts, value);
                UpdateAvailableProductsIsRunning = false;
            }
        }
        #endregion

        /// <summary>
        /// Gets the selected index of the specified cable within the list of available cables
        /// </summary>
        /// <param name="availableProducts">List of available products</param>
        /// <param name="selectedProduct">The product</param>
        /// <returns>Index value or -1 if the product is null or the list is empty</returns>
        private static int GetSelectedCableIndex(List<PowerCableViewModel> availableProducts, UiCable selectedProduct)
        {
            // The list must not be null, since Any() throws on null. An empty list or a null
            // product gives -1.
            if (availableProducts.Any() && selectedProduct != null)
            {
                for (int idx = 0; idx < availableProducts.Count; idx++)
                {
                    // Cables match by OrderNumber, not by reference, and the first match wins. For
                    // example, order numbers [A, B, C] with B selected give 1, and a cable missing
                    // from the list gives -1.
                    if (availableProducts[idx].OrderNumber == selectedProduct.OrderNumber)
                    {
                        return idx;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Updates the indices of the 5 cable-comboboxes
        /// </summary>
        private void UpdateSelectedCableIndices()
        {
            // The basic cable goes through the index setter declared here. The other four index
            // properties belong to the base class.
            SelectedBasicCableProductIndex = GetSelectedCableIndex(this.AvailableBasicCableProducts, SelectedBasicCable);

            UpdateSelectedExtensionCableIndices();
        }

        /// <summary>
        /// Updates the indices of the extension-cable-comboboxes
        /// </summary>
        private void UpdateSelectedExtensionCableIndices()
        {
            SelectedFirstExtensionCableProductIndex = GetSelectedCableIndex(AvailableFirstExtensionCableProducts, SelectedFirstExtensionCable);
            SelectedSecondExtensionCableProductIndex = GetSelectedCableIndex(AvailableSecondExtensionCableProducts, SelectedSecondExtensionCable);
            SelectedThirdExtensionCableProductIndex = GetSelectedCableIndex(AvailableThirdExtensionCableProducts, SelectedThirdExtensionCable);
            SelectedAdapterCableProductIndex = GetSelectedCableIndex(AvailableAdapterCableProducts, SelectedAdapterCable);
        }

        #endregion

        #region Ctors

        /// <summary>
        /// for WPF designer only
        /// </summary>
        [System.Obsolete("use only for design mode", true)]
        public PowerConnectionSelectionCableViewModel() : base(CableConnectionType.Power, CableConnectionColorType.ConnectionColorPower, null)
        {
            // The designer path passes a null controller to the base and skips the guard, so
            // UpdateView must not run on this instance.
            BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(nameof(PowerConnectionSelectionCableViewModel));
        }

        #endregion

    }
}
