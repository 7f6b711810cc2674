/*
 * Drives cable selection for one signal connection: the basic cable, up to three extension cables
 * and an adapter cable. UpdateView pulls the selection environment from the controller into the
 * available product lists, then loads the flags, images, minimum lengths and selected cables.
 * Last, it converts each selected cable into a list index by matching order numbers. Only the
 * basic-cable index and list live in this class; the extension and adapter ones come from the base
 * class. A basic-cable index change is forwarded to the controller only when it comes from outside
 * a refresh or list update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Cable.UI.Frontend.Common;
using Desktop.Common.UI.WpfDesignerHelper;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal
{
    public class SignalConnectionSelectionCableViewModel : ConnectionSelectionCableViewModelBase<SignalCable, SignalCableViewModel>, IDialogUpdateViewModel
    {
        /// <summary>
        /// -1 means no basic cable is selected in the list.
        /// </summary>
        private int _selectedBasicCableProductIndex = -1;
        private List<SignalCableViewModel> _availableBasicCableProducts = new List<SignalCableViewModel>();
        public ISignalConnectionSelectionCableController SignalConnectionSelectionCableController { get; }

        public SignalConnectionSelectionCableViewModel(
            CableConnectionType cableConnectionType,
            ISignalConnectionSelectionCableController signalConnectionSelectionCableController)
            : base(
                cableConnectionType,
                cableConnectionType.GetCableConnectionColorType(),
                signalConnectionSelectionCableController)
        {
            Precondition.IsNotNull(signalConnectionSelectionCableController, nameof(signalConnectionSelectionCableController));

            SignalConnectionSelectionCableController = signalConnectionSelectionCableController;
        }

        /// <summary>
        /// The order matters: the available lists are replaced first and the selected cables read
        /// next, so that UpdateSelectedCableIndices at the end finds each selected cable in the new
        /// lists, not the old ones.
        /// </summary>
        protected override void UpdateView()
        {
            AvailableBasicCableProducts =
                SignalCableViewModel.CreateViewModelList(SignalConnectionSelectionCableController.GetSelectionEnvironment()
                    .AvailableBasicCables);
            AvailableFirstExtensionCableProducts =
                SignalCableViewModel.CreateViewModelList(SignalConnectionSelectionCableController.GetSelectionEnvironment()
                    .AvailableFirstExtensionCables);
            AvailableSecondExtensionCableProducts =
                SignalCableViewModel.CreateViewModelList(SignalConnectionSelectionCableController.GetSelectionEnvironment()
                    .AvailableSecondExtensionCables);
            AvailableThirdExtensionCableProducts =
                SignalCableViewModel.CreateViewModelList(SignalConnectionSelectionCableController.GetSelectionEnvironment()
                    .AvailableThirdExtensionCables);
            AvailableAdapterCableProducts =
                SignalCableViewModel.CreateViewModelList(SignalConnectionSelectionCableController.GetSelectionEnvironment()
                    .AvailableAdapterCables);
            UpdateCableSegmentation();
            CableExtensionsAvailable = SignalConnectionSelectionCableController.GetSelectionEnvironment()
                .CableExtensionsAvailable;
            HasCabinetWall = SignalConnectionSelectionCableController.GetSelectionEnvironment().HasCabinetWall;
            var segmentationType = SignalConnectionSelectionCableController.GetCableSegmentationType();
            segmentationType.HasExtension();
            MountingComponentsEnabled = SignalConnectionSelectionCableController.AreMountingComponentsAvailable();
            AddMountingComponents = SignalConnectionSelectionCableController.GetAddMountingComponents();
            // The visibility properties are not set here, but they are announced again so bindings
            // re-read them after the environment has changed.
            OnPropertyChanged(nameof(BasicCableVisible));
            OnPropertyChanged(nameof(FirstExtensionCableVisible));
            OnPropertyChanged(nameof(SecondExtensionCableVisible));
            OnPropertyChanged(nameof(ThirdExtensionCableVisible));
            OnPropertyChanged(nameof(AdapterCableVisible));
            ImageIdMotorSite = SignalConnectionSelectionCableController.GetImageIdMotorSite();
            ImageIdConverterSite = SignalConnectionSelectionCableController.GetImageIdConverterSite();
            SmxTextConverterSite = SignalConnectionSelectionCableController.GetSmxTextConverterSite();
            BasicCableMinLength = SignalConnectionSelectionCableController.GetBasicCableMinLength();
            SelectedBasicCable = SignalConnectionSelectionCableController.GetSelectedBasicCable();
            FirstExtensionCableMinLength = SignalConnectionSelectionCableController.GetFirstExtensionCableMinLength();
            SelectedFirstExtensionCable = SignalConnectionSelectionCableController.GetSelectedFirstExtensionCable();
            SecondExtensionCableMinLength =
                SignalConnectionSelectionCableController.GetSecondExtensionCableMinLength();
            SelectedSecondExtensionCable = SignalConnectionSelectionCableController.GetSelectedSecondExtensionCable();
            ThirdExtensionCableMinLength = SignalConnectionSelectionCableController.GetThirdExtensionCableMinLength();
            SelectedThirdExtensionCable = SignalConnectionSelectionCableController.GetSelectedThirdExtensionCable();
            AdapterCableMinLength = SignalConnectionSelectionCableController.GetAdapterCableMinLength();
            SelectedAdapterCable = SignalConnectionSelectionCableController.GetSelectedAdapterCable();
            // This must run after both the lists and the selected cables have been loaded, because
            // each index is looked up from them.
            UpdateSelectedCableIndices();
        }

        public int SelectedBasicCableProductIndex
        {
            get => _selectedBasicCableProductIndex;

            set
            {
                // The controller is called only when the value actually changed, no refresh or
                // list replacement is running, and the index is not -1. Indices set by
                // UpdateSelectedCableIndices, or arriving while the list is swapped, therefore
                // only move the bound value.
                if (SetProperty(ref _selectedBasicCableProductIndex, value) && !RefreshContentIsRunning && !UpdateAvailableProductsIsRunning && value > -1)
                {
                    SignalConnectionSelectionCableController.SetSelectedBasicCable((SignalCable) AvailableBasicCableProducts[value]);
                }
            }
        }

        public List<SignalCableViewModel> AvailableBasicCableProducts
        {
            get => _availableBasicCableProducts;

            set
            {
                // The flag is held around the list swap, so any index write that arrives meanwhile
                // is not sent to the controller.
                UpdateAvailableProductsIsRunning = true;
                SetProperty(ref _availableBasicCableProducts, value);
                UpdateAvailableProductsIsRunning = false;
            }
        }

        /// <summary>
        /// Returns the position of the first product whose order number equals the selected
        /// cable's, or -1 when the list is empty, nothing is selected or no order number matches.
        /// For example, with order numbers A, B and C and a selection with order number B, the
        /// result is 1.
        /// </summary>
        private static int GetSelectedCableIndex(List<SignalCableViewModel> availableProducts, UiCable selectedProduct)
        {
            if (availableProducts.Any() && selectedProduct is not null)
            {
                for (int i = 0; i < availableProducts.Count; i++)
                {
                    if (((UiCable) availableProducts[i]).OrderNumber == selectedProduct.OrderNumber)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        private void UpdateSelectedCableIndices()
        {
            SelectedBasicCableProductIndex = GetSelectedCableIndex(AvailableBasicCableProducts, SelectedBasicCable);
            UpdateSelectedExtensionCableIndices();
        }

        /// <summary>
        /// Uses the same order-number lookup for each extension and the adapter; a missing
        /// selection leaves that index at -1.
        /// </summary>
        private void UpdateSelectedExtensionCableIndices()
        {
            SelectedFirstExtensionCableProductIndex = GetSelectedCableIndex(AvailableFirstExtensionCableProducts, SelectedFirstExtensionCable);
            SelectedSecondExtensionCableProductIndex = GetSelectedCableIndex(AvailableSecondExtensionCableProducts, SelectedSecondExtensionCable);
            SelectedThirdExtensionCableProductIndex = GetSelectedCableIndex(AvailableThirdExtensionCableProducts, SelectedThirdExtensionCable);
            SelectedAdapterCableProductIndex = GetSelectedCableIndex(AvailableAdapterCableProducts, SelectedAdapterCable);
        }

        #region Design time

        /// <summary>
        /// A compiled call to this constructor is a build error, so it can only be reached through
        /// reflection. It passes a null controller to the base class, so only the designer-facing
        /// setup runs.
        /// </summary>
        [System.Obsolete("use only for design mode", true)]
        public SignalConnectionSelectionCableViewModel()
            : base(
                CableConnectionType.Signal,
                CableConnectionColorType.ConnectionColorSignal,
                null)
        {
            BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(
                nameof(SignalConnectionSelectionCableViewModel));
        }

        #endregion
    }
}
