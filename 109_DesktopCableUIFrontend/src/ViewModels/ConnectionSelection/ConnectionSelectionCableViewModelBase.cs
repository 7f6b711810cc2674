/*
 * Holds the bindable state of a cable selection dialog for one connection: the segmentation type,
 * the basic cable, up to three extension cables and an adapter cable, each with a product list,
 * selected index and minimum length. User edits flow from property setters straight to the
 * controller. RefreshContent sets RefreshContentIsRunning and calls the derived UpdateView, so
 * values pushed from the controller into these properties only raise change notifications and are
 * not written back. Product lists are swapped under UpdateAvailableProductsIsRunning, so index
 * changes during a swap are not forwarded either. Visibility flags are read live from the
 * controller.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Frontend.Common;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Commons.NumericValue;
using System.Collections.Generic;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection
{
    /// <summary>
    /// TCableViewModel derives from TCable, so an item taken from an Available...Products list can
    /// be handed straight to the controller's setter for that cable slot.
    /// </summary>
    public abstract class ConnectionSelectionCableViewModelBase<TCable, TCableViewModel> : BindableBase where TCable : UiCable where TCableViewModel : TCable
    {
        #region Constructor.

        protected ConnectionSelectionCableViewModelBase(CableConnectionType cableConnectionType, CableConnectionColorType cableConnectionColorType, IConnectionSelectionCableControllerBase<TCable> controller)
        {
            CableConnectionType = cableConnectionType;
            CableConnectionColorType = cableConnectionColorType;
            Controller = controller;
        }

        #endregion Constructor.

        #region Properties.

        public CableConnectionType CableConnectionType { get; }

        public CableConnectionColorType CableConnectionColorType { get; }

        /// <summary>
        /// Private, so every controller call in this class goes through it and derived classes get
        /// no access to it here.
        /// </summary>
        private IConnectionSelectionCableControllerBase<TCable> Controller { get; }

        #endregion Properties.

        #region IDialogUpdateViewModel

        /// <summary>
        /// True only for the span of RefreshContent. Each setter that forwards to the controller
        /// checks it, so values written during UpdateView update the bindings without calling back
        /// into the controller.
        /// </summary>
        public bool RefreshContentIsRunning { get; set; }

        /// <summary>
        /// Not virtual: derived classes change refresh behaviour through UpdateView. If UpdateView
        /// throws, the flag is left true and the setters keep skipping their controller calls.
        /// </summary>
        public void RefreshContent()
        {
            RefreshContentIsRunning = true;
            UpdateView();
            RefreshContentIsRunning = false;
        }

        /// <summary>
        /// Set by each Available...Products setter around its list swap, and the matching index
        /// setters ignore changes while it is true.
        /// </summary>
        protected bool UpdateAvailableProductsIsRunning { get; set; }

        #endregion IDialogUpdateViewModel

        #region CableSegmentation

        /// <summary>
        /// Reads the current type before rebuilding the list, then selects it by position; IndexOf
        /// gives -1 when the type is absent. When this runs outside RefreshContent, a changed index
        /// is passed back to the controller through the index setter.
        /// </summary>
        protected void UpdateCableSegmentation()
        {
            var cableSegmentationType = Controller.GetCableSegmentationType();
            // Clearing first makes the next assignment a change even when the controller returns
            // the same list instance. SetProperty then still raises PropertyChanged and the bound
            // list reloads.
            CableSegmentationTypes = null;
            CableSegmentationTypes = Controller.GetCableSegmentationTypeValueList();
            SelectedCableSegmentationTypeIndex = CableSegmentationTypes.IndexOf(cableSegmentationType);

            // Custom cables are offered when the current segmentation type has no cable.
            UseCustomCables = !Controller.GetCableSegmentationType().HasCable();

            // Depends only on the connection type, not on the segmentation just read.
            ShowCableSegmentation = CableConnectionType.HasCableSelection();
        }

        public List<CableSegmentationType> CableSegmentationTypes
        {
            get
            {
                return _cableSegmentationTypes;
            }
            set
            {
                SetProperty(ref _cableSegmentationTypes, value);
            }
        }
        private List<CableSegmentationType> _cableSegmentationTypes;

        /// <summary>
        /// Starts at 0. The setter forwards the type at the new index to the controller only on a
        /// real change made outside a refresh.
        /// </summary>
        public int SelectedCableSegmentationTypeIndex
        {
            get
            {
                return _selectedCableSegmentationTypeIndex;
            }
            set
            {
                if (SetProperty(ref _selectedCableSegmentationTypeIndex, value) && !RefreshContentIsRunning)
                {
                    Controller.SetCableSegmentationType(CableSegmentationTypes[value]);
                }
            }
        }
        private int _selectedCableSegmentationTypeIndex = 0;

        public bool ShowCableSegmentation
        {
            get
            {
                return _showCableSegmentation;
            }
            set
            {
                SetProperty(ref _showCableSegmentation, value);
            }
        }
        private bool _showCableSegmentation = true;

        public bool CableExtensionsAvailable
        {
            get
            {
                return _cableExtensionsAvailable;
            }
            set
            {
                SetProperty(ref _cableExtensionsAvailable, value);
            }
        }
        private bool _cableExtensionsAvailable;

        public bool HasCabinetWall
        {
            get
            {
                return _hasCabinetWall;
            }
            set
            {
                SetProperty(ref _hasCabinetWall, value);
            }
        }
        private bool _hasCabinetWall;

        /// <summary>
        /// Plain notifying property with no controller call, unlike AddMountingComponents; nothing
        /// in this class reads or assigns it.
        /// </summary>
        public bool MountingComponentsEnabled
        {
            get
            {
                return _mountingComponentsEnabled;
            }
            set
            {
                SetProperty(ref _mountingComponentsEnabled, value);
            }
        }
        private bool _mountingComponentsEnabled;

        /// <summary>
        /// Forwards the new flag to the controller only when it changes outside a refresh.
        /// </summary>
        public bool AddMountingComponents
        {
            get
            {
                return _addMountingComponents;
            }
            set
            {
                if (SetProperty(ref _addMountingComponents, value) && !RefreshContentIsRunning)
                {
                    Controller.SetAddMountingComponents(value);
                }
            }
        }
        private bool _addMountingComponents;

        /// <summary>
        /// This property and the two after it only notify the view. Nothing in this class assigns
        /// them, and they are never sent to the controller.
        /// </summary>
        public string ImageIdMotorSite
        {
            get
            {
                return _imageIdMotorSite;
            }
            set
            {
                SetProperty(ref _imageIdMotorSite, value);
            }
        }
        private string _imageIdMotorSite;

        public string ImageIdConverterSite
        {
            get
            {
                return _imageIdConverterSite;
            }
            set
            {
                SetProperty(ref _imageIdConverterSite, value);
            }
        }
        private string _imageIdConverterSite;

        public string SmxTextConverterSite
        {
            get
            {
                return _smxTextConverterSite;
            }
            set
            {
                SetProperty(ref _smxTextConverterSite, value);
            }
        }
        private string _smxTextConverterSite;

        #endregion CableSegmentation

        #region BasicCable

        /// <summary>
        /// Kept for derived classes; it raises no change notification, as do the other
        /// Selected...Cable properties.
        /// </summary>
        protected TCable SelectedBasicCable { get; set; }

        /// <summary>
        /// Assigned in UpdateCableSegmentation from the controller, and its setter never calls the
        /// controller.
        /// </summary>
        public bool UseCustomCables
        {
            get
            {
                return _useCustomCables;
            }
            set
            {
                SetProperty(ref _useCustomCables, value);
            }
        }
        private bool _useCustomCables;

        /// <summary>
        /// Like the other MinLength properties, it passes the stored value to the controller only
        /// when it changes outside a refresh.
        /// </summary>
        public NumericInputValue BasicCableMinLength
        {
            get
            {
                return _basicCableMinLength;
            }
            set
            {
                if (SetProperty(ref _basicCableMinLength, value) && !RefreshContentIsRunning)
                {
                    Controller.SetBasicCableMinLength(_basicCableMinLength);
                }
            }
        }
        private NumericInputValue _basicCableMinLength;

        #endregion BasicCable

        #region FirstExtensionCable

        /// <summary>
        /// Raises the swap flag so that any index change raised while the list is being replaced is
        /// not sent to the controller.
        /// </summary>
        public List<TCableViewModel> AvailableFirstExtensionCableProducts
        {
            get
            {
                return _availableFirstExtensionCableProducts;
            }
            set
            {
                UpdateAvailableProductsIsRunning = true;
                SetProperty(ref _availableFirstExtensionCableProducts, value);
                UpdateAvailableProductsIsRunning = false;
            }
        }
        private List<TCableViewModel> _availableFirstExtensionCableProducts;

        /// <summary>
        /// Forwards the chosen item only when the index changed, no refresh or list swap is
        /// running, and the index is not -1, the no-selection value. Example: moving from 1 to 0
        /// outside a refresh sends item 0; moving to -1 sends nothing.
        /// </summary>
        public int SelectedFirstExtensionCableProductIndex
        {
            get
            {
                return _selectedFirstExtensionCableProductIndex;
            }
            set
            {
                if (SetProperty(ref _selectedFirstExtensionCableProductIndex, value) && !RefreshContentIsRunning && !UpdateAvailableProductsIsRunning && value > -1)
                {
                    Controller.SetSelectedFirstExtensionCable(AvailableFirstExtensionCableProducts[value]);
                }
            }
        }
        /// <summary>
        /// Starts at 1, as do the other extension and adapter product indexes, while the
        /// segmentation index starts at 0.
        /// </summary>
        private int _selectedFirstExtensionCableProductIndex = 1;

        /// <summary>
        /// Read from the controller on every access with no backing field, and this class raises no
        /// PropertyChanged for it. Example: an extension count of 2 shows the first and second
        /// cables and hides the third.
        /// </summary>
        public bool FirstExtensionCableVisible
        {
            get
            {
                return Controller.GetCableExtensionCount() >= 1;
            }
        }

        protected TCable SelectedFirstExtensionCable { get; set; }

        public NumericInputValue FirstExtensionCableMinLength
        {
            get
            {
                return _firstExtensionCableMinLength;
            }
            set
            {
                if (SetProperty(ref _firstExtensionCableMinLength, value) && !RefreshContentIsRunning)
                {
                    Controller.SetFirstExtensionCableMinLength(_firstExtensionCableMinLength);
                }
            }
        }
        private NumericInputValue _firstExtensionCableMinLength;

        #endregion FirstExtensionCable

        #region SecondExtensionCable

        public List<TCableViewModel> AvailableSecondExtensionCableProducts
        {
            get
            {
                return _availableSecondExtensionCableProducts;
            }
            set
            {
                UpdateAvailableProductsIsRunning = true;
                SetProperty(ref _availableSecondExtensionCableProducts, value);
                UpdateAvailableProductsIsRunning = false;
            }
        }
        private List<TCableViewModel> _availableSecondExtensionCableProducts;

        public int SelectedSecondExtensionCableProductIndex
        {
            get
            {
                return _selectedSecondExtensionCableProductIndex;
            }
            set
            {
                // Same guards as the first extension index, applied to the second extension slot.
                if (SetProperty(ref _selectedSecondExtensionCableProductIndex, value) && !RefreshContentIsRunning && !UpdateAvailableProductsIsRunning && value > -1)
                {
                    Controller.SetSelectedSecondExtensionCable(AvailableSecondExtensionCableProducts[value]);
                }
            }
        }
        private int _selectedSecondExtensionCableProductIndex = 1;

        public bool SecondExtensionCableVisible
        {
            get
            {
                // True when the controller reports at least two extensions.
                return Controller.GetCableExtensionCount() >= 2;
            }
        }

        protected TCable SelectedSecondExtensionCable { get; set; }

        public NumericInputValue SecondExtensionCableMinLength
        {
            get
            {
                return _extensionCableTwoMinLength;
            }
            set
            {
                if (SetProperty(ref _extensionCableTwoMinLength, value) && !RefreshContentIsRunning)
                {
                    Controller.SetSecondExtensionCableMinLength(_extensionCableTwoMinLength);
                }
            }
        }
        private NumericInputValue _extensionCableTwoMinLength;

        #endregion SecondExtensionCable

        #region ThirdExtensionCable

        public List<TCableViewModel> AvailableThirdExtensionCableProducts
        {
            get
            {
                return _availableThirdExtensionCableProducts;
            }
            set
            {
                UpdateAvailableProductsIsRunning = true;
                SetProperty(ref _availableThirdExtensionCableProducts, value);
                UpdateAvailableProductsIsRunning = false;
            }
        }
        private List<TCableViewModel> _availableThirdExtensionCableProducts;

        public int SelectedThirdExtensionCableProductIndex
        {
            get
            {
                return _selectedThirdExtensionCableProductIndex;
            }
            set
            {
                if (SetProperty(ref _selectedThirdExtensionCableProductIndex, value) && !RefreshContentIsRunning && !UpdateAvailableProductsIsRunning && value > -1)
                {
                    Controller.SetSelectedThirdExtensionCable(AvailableThirdExtensionCableProducts[value]);
                }
            }
        }
        private int _selectedThirdExtensionCableProductIndex = 1;

        public bool ThirdExtensionCableVisible
        {
            get
            {
                // Needs three or more extensions, and it shares the live, unnotified behaviour of
                // the other visibility flags.
                return Controller.GetCableExtensionCount() >= 3;
            }
        }

        protected TCable SelectedThirdExtensionCable { get; set; }

        public NumericInputValue ThirdExtensionCableMinLength
        {
            get
            {
                return _thirdExtensionCableMinLength;
            }
            set
            {
                if (SetProperty(ref _thirdExtensionCableMinLength, value) && !RefreshContentIsRunning)
                {
                    Controller.SetThirdExtensionCableMinLength(_thirdExtensionCableMinLength);
                }
            }
        }
        private NumericInputValue _thirdExtensionCableMinLength;

        #endregion ThirdExtensionCable

        #region AdapterCable

        public List<TCableViewModel> AvailableAdapterCableProducts
        {
            get
            {
                return _availableAdapterCableProducts;
            }
            set
            {
                UpdateAvailableProductsIsRunning = true;
                SetProperty(ref _availableAdapterCableProducts, value);
                UpdateAvailableProductsIsRunning = false;
            }
        }
        private List<TCableViewModel> _availableAdapterCableProducts;

        public int SelectedAdapterCableProductIndex
        {
            get
            {
                return _selectedAdapterCableProductIndex;
            }
            set
            {
                // Same guards as the extension indexes, picking from the adapter product list.
                if (SetProperty(ref _selectedAdapterCableProductIndex, value) && !RefreshContentIsRunning && !UpdateAvailableProductsIsRunning && value > -1)
                {
                    Controller.SetSelectedAdapterCable(AvailableAdapterCableProducts[value]);
                }
            }
        }
        private int _selectedAdapterCableProductIndex = 1;

        public bool BasicCableVisible
        {
            get
            {
                // This flag and AdapterCableVisible ask the controller for its current
                // segmentation type on every read.
                return Controller.GetCableSegmentationType().HasBasicCable();
            }
        }

        public bool AdapterCableVisible
        {
            get
            {
                return Controller.GetCableSegmentationType().HasAdapterCable();
            }
        }

        protected TCable SelectedAdapterCable { get; set; }

        public NumericInputValue AdapterCableMinLength
        {
            get
            {
                return _adapterCableMinLength;
            }
            set
            {
                if (SetProperty(ref _adapterCableMinLength, value) && !RefreshContentIsRunning)
                {
                    Controller.SetAdapterCableMinLength(_adapterCableMinLength);
                }
            }
        }
        private NumericInputValue _adapterCableMinLength;

        #endregion AdapterCable

        #region Show/Hide Methods

        /// <summary>
        /// Implemented by derived classes and called in this class only from RefreshContent, with
        /// RefreshContentIsRunning true. Assignments made in it reach the view without echoing back
        /// to the controller.
        /// </summary>
        protected abstract void UpdateView();

        #endregion Show/Hide Methods
    }
}
