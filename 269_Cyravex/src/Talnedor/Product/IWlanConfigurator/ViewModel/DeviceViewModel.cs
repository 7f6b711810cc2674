/*
 * Drives the device area of a configurator page: the chosen device article, its picture, and up to
 * two interface rows. Editing opens a smart filter popup over the device catalog. Choosing an
 * article there sets the device option and opens an accessory popup. It then works out the
 * device's accessories and writes them into the model inside one core transaction. Whenever an
 * option changes, the picture is rebuilt and the two commands and DeviceExists are re-evaluated.
 * When the interface list changes, every interface property is raised again.
 */
using System;
using System.Linq;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Views;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;
using Cyravex.Talnedor.Product.IWlanConfigurator.View.Popups;
using Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel.Popups;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel
{
    public class DeviceViewModel : CompositionViewModel
    {
        /// <summary>
        /// Set only when the page name is "InterfacePage1"; it changes which row InterfaceBottom
        /// returns.
        /// </summary>
        private readonly bool _interfacePage1;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;

        public readonly ServiceWrapper ServiceWrapper;
        private IGraphicPresenterArea _articleImage;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

        public DeviceViewModel(IUserSelectionConfiguratorCore core, 
									ServiceWrapper serviceWrapper,
									UserSelectionConfiguratorComposition compositionModel, 
									String pageName, 
									IStateMachineClientBusiness stateMachineClientBusiness)
									: base(core, compositionModel)
        {
            ServiceWrapper = serviceWrapper;
            _productService = serviceWrapper.ProductService;
            _solutionGraph = serviceWrapper.GlobalSolutionGraph;
            EditDeviceCommand = new DelegateCommand(OnEditDeviceCommandExecute, OnEditDeviceCommandCanExecute);
            DeleteCommand = new DelegateCommand(OnDeleteCommandExecute, OnDeleteCommandCanExecute);
            _interfacePage1 = pageName == "InterfacePage1";
            _stateMachineClientBusiness = stateMachineClientBusiness;
        }

        public IGraphicPresenterArea ArticleImage
        {
            get { return _articleImage; }
            set
            {
                if (_articleImage == value) return;

                _articleImage = value;
                RaisePropertyChanged(() => ArticleImage);
            }
        }

        public DelegateCommand DeleteCommand { get; set; }

        public bool DeviceExists
        {
            get { return DeviceOption.HasValue; }
        }

        [UserSelectionTextOption("Device", OptionStringDisplayTypes.ModuleUserInterface)]
        public TextOptionViewModel DeviceOption { get; set; }

        public DelegateCommand EditDeviceCommand { get; }

        public ListElementViewModel InterfaceBottom
        {
            get
            {
                // A bottom row needs at least two rows. On InterfacePage1 it is row 0, so with two
                // rows top and bottom are the same row; on any other page it is row 1.
                if (!InterfaceBottomExists) return null;
                if (_interfacePage1 && InterfaceViewModels.Count >= 1) return InterfaceViewModels[0];
                if (!_interfacePage1 && InterfaceViewModels.Count >= 2) return InterfaceViewModels[1];
                return null;
            }
        }

        public bool InterfaceBottomExists
        {
            // True only from two rows on; InterfaceTopExists needs just one.
            get { return InterfaceViewModels.Count >= 2; }
        }

        public string InterfaceBottomName
        {
            get { return GetInterfaceName(InterfaceBottom); }
        }

        public ListElementViewModel InterfaceTop
        {
            get
            {
                if (!InterfaceTopExists) return null;
                return InterfaceViewModels[0];
            }
        }

        public bool InterfaceTopExists
        {
            get { return InterfaceViewModels.Any(); }
        }

        public string InterfaceTopName
        {
            get { return GetInterfaceName(InterfaceTop); }
        }

        [UserSelectionList("InterfaceList")]
        public ObservableUserSelectionList InterfaceViewModels { get; set; }

        private void CreateImage()
        {
            // With no device chosen, a null article number is passed to the image helper.
            var mlfb = DeviceOption.HasValue ? DeviceOption.SelectedValue : null;
            ArticleImage = IwlanCalculationHelper.CreateImage(_solutionGraph, _productService, mlfb);
        }

        private String GetInterfaceName(ListElementViewModel interfaceViewModel)
        {
            // Row 0 gets the first interface's text key; any other index gets the second's.
            return InterfaceViewModels.IndexOf(interfaceViewModel) == 0
                ? "IwlanConfigurator.Interface1"
                : "IwlanConfigurator.Interface2";
        }

        private bool OnDeleteCommandCanExecute()
        {
            return DeviceExists;
        }

        public void OnDeleteCommandExecute()
        {
            // The device option is looked up again from the core model rather than through
            // DeviceOption, and nothing happens if none is found.
            var deviceOption = IwlanStructureHelper.GetDeviceOption(Core.Model, CompositionModel);
            if (null == deviceOption) return;

            deviceOption.ClearValue();
        }

        private bool OnEditDeviceCommandCanExecute()
        {
            return true;
        }

        private void OnEditDeviceCommandExecute()
        {
            OpenSmartFilterPopup();
        }
        
        /// <summary>
        /// The interface getters read the list directly, so all six properties are raised after any
        /// list change.
        /// </summary>
        protected override void OnListChanged(ObservableUserSelectionList sender)
        {
            base.OnListChanged(sender);

            RaisePropertyChanged("InterfaceTopExists");
            RaisePropertyChanged("InterfaceBottomExists");
            RaisePropertyChanged("InterfaceTop");
            RaisePropertyChanged("InterfaceBottom");
            RaisePropertyChanged("InterfaceBottomName");
            RaisePropertyChanged("InterfaceTopName");
        }

        /// <summary>
        /// Any option change can alter the device, so the picture, both commands' enabled state and
        /// DeviceExists are refreshed together.
        /// </summary>
        protected override void OnOptionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);

            CreateImage();
            EditDeviceCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
            RaisePropertyChanged("DeviceExists");
        }

        private void OpenSmartFilterPopup()
        {
            var folderWithSmartFilter = _productService.GetCatalog("IWLAN")
                                                      .GetSubCatalog("Devices");
            // Only catalog items marked as articles are offered. Their article numbers key the
            // technical data map, and ToDictionary throws if an article number, or a data key
            // within one article, occurs twice.
            var mlfbs = folderWithSmartFilter.GetAllItems(d => d.IsArticle).Select(d => d.Mlfb).ToList();
            var catalogData = mlfbs.ToDictionary(mlfb => mlfb, mlfb => _productService.GetTechnicalDatas(mlfb)
                                                                               .ToDictionary(td => td.Item1, td => td.Item2));
            // The selected device's type id and the catalog root's position are passed to the
            // filter, and OnCreateArticleWithMultiplier is called back when an article is chosen.
            var deviceTypeId = _stateMachineClientBusiness.GetSelectedDevice().DeviceTypeId;
            var vm = new SmartFilterPopupViewModel(new SmartFilterParameter(new SmartFilterServiceParameter(mlfbs.ToList(), catalogData,deviceTypeId, folderWithSmartFilter.Root.Position, AllowMultiSelection(folderWithSmartFilter.Root)), OnCreateArticleWithMultiplier));

            vm.Refresh();

            // 3. Öffnen des Popups
            ServiceWrapper.PopupService?.ShowModal<SmartFilterPopupView>(vm);
        }

        private bool AllowMultiSelection(ICatalogItem folderWithSmartFilter)
        {
            // Multi-selection is allowed unless the folder's "SmartFilterSingleSelectionOnly"
            // property reads as true.
            return _productService.GetArticlePropertyValue(folderWithSmartFilter.Id, "SmartFilterSingleSelectionOnly").AsBool().IsFalsy();
        }

        private void OnCreateArticleWithMultiplier(String articleMlfb, bool withMultiplier)
        {
            // The device is set before the accessory popup opens, so the popup and the calculation
            // below work on the new article.
            DeviceOption.SelectedValue = articleMlfb;

            OpenDeviceSelectionPopup();

            // The accessory calculation and the writes that follow run inside one core
            // transaction, which is closed only after SetAccessories.
            Core.OpenTransaction();

            var deviceOptions = IwlanStructureHelper.GetDeviceOption(Core.Model, CompositionModel);
            var calculator = new AccessoryCalculator(Core.Model, deviceOptions, null, _productService);
            calculator.StartCalculationDeviceAccessories(CompositionModel);
            // The calculator's accessory map is turned into a list of (article, count) tuples for
            // SetAccessories.
            var dicList = calculator.AccessoryList.Select(dicElement => new Tuple<string, int>(dicElement.Key, dicElement.Value)).ToList();

            IwlanStructureHelper.SetAccessories(Core, Core.Model, CompositionModel, dicList);

            Core.CloseTransaction();
        }

        private void OpenDeviceSelectionPopup()
        {
            // The popup works on the composition that owns the device option and shows its entries
            // under the accessory text key.
            var vm = new DeviceAccesssorySelectionViewModel(Core, DeviceOption.CompositionModel);
            var p = new SelectionPopupViewModelBase(vm, ServiceWrapper, "IwlanConfigurator.DeviceAccessory.Accessory");

            vm.Refresh();

            // 3. Öffnen des Popups
            ServiceWrapper.PopupService?.ShowModal<SelectionPopup>(p);

            // This view model is refreshed after the ShowModal call, so it picks up whatever the
            // accessory popup changed.
            Refresh();
        }

        public override void Refresh()
        {
            base.Refresh();

            // The picture is rebuilt after the base refresh so that it shows the device option's
            // current value.
            CreateImage();
        }
    }
}
