/*
 * Main view model of the products configurator, building its single page from the selected
 * device's type. The device and the configurator core are supplied as callbacks by the owning
 * module, so every Refresh reads the current selection again. With no device, Refresh marks the
 * view as loaded with no current identifiable. Otherwise it resets and hands a freshly built core
 * to the base class's Refresh overload. GetPages yields one device-specific page and also stores
 * it in MainPageViewModel.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;
using Cyravex.Windows.Prism;
using System;
using System.Collections.Generic;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.ViewModels
{
    public class ProductsConfiguratorMainViewModel : UserSelectionConfiguratorMainViewModel
    {
        /// <summary>
        /// The module registers under this name and compares incoming state and message module
        /// names against it, so changing it affects both.
        /// </summary>
        public const string ApplikationModuleName = "ProductsConfigurator";
        private readonly ProductsConfiguratorMetaInfos _metaInfos;
        private readonly Func<Device?> _selectedDevice;
        private readonly Func<IUserSelectionConfiguratorCore?> _userSelectionConfiguratorCore;

        private PageViewModel? _mainPageViewModel;

        public ProductsConfiguratorMainViewModel(Func<IUserSelectionConfiguratorCore?> userSelectionConfiguratorCore, Func<Device?> selectedDevice, ProductsConfiguratorMetaInfos metaInfos, IUserSelectionService userSelectionService, IPopupService popupService) : base(ApplikationModuleName, userSelectionService, popupService, null!, null!)
        {
            _userSelectionConfiguratorCore = userSelectionConfiguratorCore;
            _selectedDevice = selectedDevice;
            _metaInfos = metaInfos;
        }

        /// <summary>
        /// Equal values are ignored; a new page is refreshed before the change notification is
        /// raised.
        /// </summary>
        public PageViewModel? MainPageViewModel
        {
            get => _mainPageViewModel;
            set
            {
                if (Equals(value, _mainPageViewModel))
                {
                    return;
                }

                _mainPageViewModel = value;
                _mainPageViewModel?.Refresh();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// An iterator, so this body runs only when the result is enumerated. Setting
        /// MainPageViewModel and the exception for unsupported types happen at enumeration, not at
        /// the call. No device yields no pages.
        /// </summary>
        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            var device = _selectedDevice();
            if (device == null)
            {
                yield break;
            }

            switch (device.DeviceTypeId)
            {
                case "S7_1500_Software_Controller":
                    MainPageViewModel = new Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.ViewModels.MainPageViewModel(core, _metaInfos);
                    yield return MainPageViewModel;
                    break;
                case "OpenDevelopmentKit":
                    MainPageViewModel = new Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.ViewModels.MainPageViewModel(core, _metaInfos);
                    yield return MainPageViewModel;
                    break;
                default:
                    throw new ProductsConfiguratorException("DeviceType " + device.DeviceTypeId + " is not supported.");
            }
        }

        /// <summary>
        /// SelectedDevice on the meta infos is updated before the null check, so it is cleared as
        /// well when nothing is selected. A null core returns without resetting or setting Loaded.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            var device = _selectedDevice();
            _metaInfos.SelectedDevice = device;
            if (null == device)
            {
                Loaded = true;
                HasNoCurrentIdentifiable = true;
                return;
            }

            var core = _userSelectionConfiguratorCore();
            if (core == null)
            {
                return;
            }

            Reset();
            Loaded = true;
            Refresh(core);
        }
    }
}
