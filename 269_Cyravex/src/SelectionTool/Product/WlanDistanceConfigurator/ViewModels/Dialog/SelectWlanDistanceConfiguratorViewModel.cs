/*
 * Drives the device or antenna selection dialog. The constructor picks and translates texts by
 * selection mode, builds the commands and the top-level tree nodes (each of which builds its own
 * filtered subtree), and finally creates the details view model. Choosing an article sets Mlfb,
 * which is mirrored into the details view model and re-evaluates the create command. Confirming or
 * cancelling sets CloseSignal, and IsCancel tells the two apart. SetCurrentObject preselects an
 * existing article by searching the built tree.
 */
using Microsoft.Practices.Prism.Commands;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core;
using Cyravex.ServiceLocation;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Dialog
{
    public class SelectWlanDistanceConfiguratorViewModel : PageViewModel
    {
        #region Member Variables
        const string DeviceTypeId = "IWLAN_DistanceCalculator";
        /// <summary>
        /// Name raised by CloseSignal's change notification. It equals the property name, so
        /// bindings to CloseSignal see the change.
        /// </summary>
        public const string CloseSignalChanged = "CloseSignal";

        /// <summary>
        /// Top-level catalog ids used to hide whole folders depending on the selection mode.
        /// </summary>
        private const string Antennas = "Antennas";
        private const string Accessories = "Accessories_Folder";
        private const string AccessPoint = "WlanDistanceCalculator.Catalogue.AccessPoint";
        private const string ClientModules = "WlanDistanceCalculator.Catalogue.ClientModules";

        /// <summary>
        /// Text keys that SetDialogPropertys replaces with translated strings.
        /// </summary>
        private const string ParticipantArticleDescriptionText = "WlanDistanceCalculator.SelectDeviceDialog.Device";
        private const string AntennaArticleDescriptionText = "WlanDistanceCalculator.SelectDeviceDialog.Antenna";

        private const string ParticipantAddButtonText = "WlanDistanceCalculator.SelectDeviceDialog.AddDevice";
        private const string AntennaAddButtonText = "WlanDistanceCalculator.SelectDeviceDialog.AddAntenna";

        private const string ParticipantDialogHeaderText = "WlanDistanceCalculator.Properties.ChooseDevice";
        private const string AntennaDialogHeaderText = "WlanDistanceCalculator.Properties.ChooseAntenna";

        private readonly IUserSelectionConfiguratorCore _core;

        private readonly string _participantMlfb;

        private readonly IProductService _productService;
        private readonly Dictionary<string, List<RadioLicenceObject>> _radioLicences;

        private readonly SelectionModeArticleType _selectionMode;

        private ObservableCollection<SelectWlanDistanceConfiguratorTreeItemViewModel> _articles;

        private bool _closeSignal;

        /// <summary>
        /// Set only by the close button, so a confirmed selection leaves it false.
        /// </summary>
        private bool _isCancel;

        private ILocaleAppComponent _localeAppComponent;
        private string _mlfb;

        private ObservableCollection<SelectWlanDistanceConfiguratorTreeItemViewModel> _objects;
        #endregion
        #region Constructor

        /// <summary>
        /// Order matters here. The texts must be translated before the details view model copies
        /// ArticleDescriptionText. The commands must exist before Mlfb is set, because its setter
        /// raises CanExecuteChanged on CreateDeviceCommand.
        /// </summary>
        public SelectWlanDistanceConfiguratorViewModel(SelectionModeArticleType selectionMode, IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition pageModel, string participantMlfb, IProductService productService, Dictionary<string, List<RadioLicenceObject>> radioLicences)
            : base(core, pageModel, "WlanDistanceConfigurator", "/Tst.Product;component/WlanDistanceConfigurator/Views/Icons/")
        {
            this._selectionMode = selectionMode;
            this._core = core;
            this._participantMlfb = participantMlfb;
            this._productService = productService;
            this._radioLicences = radioLicences;

            SetDialogPropertys();
            CreateCommands();
            CreateTreeItems();

            SelectWlanDistanceCalculatorDetailsViewModel = new SelectWlanDistanceConfiguratorDetailsViewModel(ArticleDescriptionText, this._productService);
        }

        #endregion


        #region Properties

        public string AddArticleButtonText
        {
            get;
            set;
        }

        public string ArticleDescriptionText
        {
            get;
            set;
        }

        public ObservableCollection<SelectWlanDistanceConfiguratorTreeItemViewModel> Articles => _articles ?? (_articles = new ObservableCollection<SelectWlanDistanceConfiguratorTreeItemViewModel>());

        public DelegateCommand ButtonCloseCommand { get; private set; }

        public bool CloseSignal
        {
            get
            {
                return _closeSignal;
            }
            set
            {
                // Equal values are ignored, and nothing here resets the flag to false, so the
                // close notification fires only on the first change to true.
                if (_closeSignal == value)
                { return; }
                _closeSignal = value;

                RaisePropertyChanged(CloseSignalChanged);
            }
        }
        public DelegateCommand CreateDeviceCommand { get; private set; }

        public DelegateCommand<SelectWlanDistanceConfiguratorTreeItemViewModel> CreateDeviceTypeCommand { get; private set; }

        public string DialogHeaderText
        {
            get;
            set;
        }

        public bool IsCancel => _isCancel;

        public ILocaleAppComponent LocaleAppComponent => _localeAppComponent ?? (_localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>());

        public string Mlfb
        {
            get
            {
                return _mlfb;
            }

            set
            {
                // The setter relies on both the details view model and CreateDeviceCommand, which
                // exist only once the constructor has finished.
                if (_mlfb == value)
                { return; }

                _mlfb = value;
                // Keeps the details pane in step with the selection. Its own setter also ignores
                // equal values.
                SelectWlanDistanceCalculatorDetailsViewModel.Mlfb = value;
                CreateDeviceCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged("Mlfb");
            }
        }

        public ObservableCollection<SelectWlanDistanceConfiguratorTreeItemViewModel> Objects => _objects ?? (_objects = new ObservableCollection<SelectWlanDistanceConfiguratorTreeItemViewModel>());

        public DelegateCommand<SelectWlanDistanceConfiguratorTreeItemViewModel> SelectDeviceTypeCommand { get; private set; }

        public SelectWlanDistanceConfiguratorDetailsViewModel SelectWlanDistanceCalculatorDetailsViewModel
        {
            get;
            set;
        }
        #endregion
        #region Methods

        private void CreateCommands()
        {
            CreateDeviceTypeCommand = new DelegateCommand<SelectWlanDistanceConfiguratorTreeItemViewModel>(OnCreateDeviceTypeCommandExecute);
            SelectDeviceTypeCommand = new DelegateCommand<SelectWlanDistanceConfiguratorTreeItemViewModel>(OnSelectDeviceTypeCommandExecute);
            ButtonCloseCommand = new DelegateCommand(OnButtonCloseCommandExecute);
            CreateDeviceCommand = new DelegateCommand(OnCreateDeviceCommandExecute, OnCreateDeviceCommandCanExecute);
        }

        /// <summary>
        /// Rebuilds the top-level list from the children of a root item made from the device family
        /// name. Outside antenna mode the antenna and accessories folders are skipped. In antenna
        /// mode the access point, client modules and accessories folders are skipped, so
        /// accessories never appear. A missing family leaves the list empty.
        /// </summary>
        private void CreateTreeItems()
        {
            ResetDevicesList();

            var deviceFamily = _productService.GetDeviceFamily(DeviceTypeId);
            if (null == deviceFamily)
            { return; }

            var deviceFamilyCatalogItem = new CatalogItem(deviceFamily.Name, string.Empty) { Position = "0" };
            foreach (var catalogItem in _productService.GetCatalog(DeviceTypeId, deviceFamilyCatalogItem).ToList())
            {
                if (_selectionMode != SelectionModeArticleType.Antenna && (catalogItem.Id == Antennas || catalogItem.Id == Accessories))
                {
                    continue;
                }
                
                if (_selectionMode == SelectionModeArticleType.Antenna && (catalogItem.Id == AccessPoint || catalogItem.Id == ClientModules || catalogItem.Id == Accessories))
                {
                    continue;
                }

                Objects.Add(new SelectWlanDistanceConfiguratorTreeItemViewModel(catalogItem, DeviceTypeId, _selectionMode, _participantMlfb, _core.Model, _productService, _radioLicences));
            }

            if (Objects.Any())
            {
                // The first top-level folder opens by default.
                Objects.First().IsExpanded = true;
            }
        }

        /// <summary>
        /// Depth-first search below one node for an article whose identifier equals mlfb. Folders
        /// are searched recursively, and on a hit both the folder and the node above it are
        /// expanded, so every folder on the path is open once the recursion unwinds. The first
        /// match is selected and the search stops.
        /// </summary>
        private static bool DigForAndSelectLastArticle(SelectWlanDistanceConfiguratorTreeItemViewModel selectWlanDistanceCalculatorTreeItemViewModel, string mlfb)
        {
            foreach (SelectWlanDistanceConfiguratorTreeItemViewModel viewModel in selectWlanDistanceCalculatorTreeItemViewModel.Articles)
            {
                if (!viewModel.IsArticle)
                {
                    if (DigForAndSelectLastArticle(viewModel, mlfb))
                    {
                        viewModel.IsExpanded = true;
                        selectWlanDistanceCalculatorTreeItemViewModel.IsExpanded = true;
                        return true;
                    }
                    continue;
                }

                if (viewModel.IsArticle && viewModel.CurrentIdentifiable == mlfb)
                {
                    viewModel.IsSelected = true;
                    // Also set explicitly, since the IsSelected setter returns early when the
                    // article was already selected.
                    viewModel.SelectedArticleMlfb = mlfb;
                    return true;
                }
            }
            return false;
        }

        private void OnButtonCloseCommandExecute()
        {
            // Cancel path: the dialog is marked as cancelled before the close is signalled.
            _isCancel = true;
            CloseSignal = true;
        }

        private bool OnCreateDeviceCommandCanExecute()
        {
            return !string.IsNullOrEmpty(Mlfb);
        }

        private void OnCreateDeviceCommandExecute()
        {
            // Confirm path: the dialog closes with the current Mlfb. This command is enabled only
            // while Mlfb is non-empty.
            CloseSignal = true;
        }

        private void OnCreateDeviceTypeCommandExecute(SelectWlanDistanceConfiguratorTreeItemViewModel treeItemViewModel)
        {
            // Null items and null article values are ignored. An empty value is not filtered here,
            // so it would close the dialog with an empty Mlfb.
            if (treeItemViewModel?.SelectedArticleMlfb == null)
            { return; }

            Mlfb = treeItemViewModel.SelectedArticleMlfb;
            CloseSignal = true;
        }

        private void OnSelectDeviceTypeCommandExecute(SelectWlanDistanceConfiguratorTreeItemViewModel treeItemViewModel)
        {
            // Updates the selection without closing, and ignores empty article values.
            if (string.IsNullOrEmpty(treeItemViewModel.SelectedArticleMlfb))
            { return; }

            Mlfb = treeItemViewModel.SelectedArticleMlfb;
        }

        private void ResetDevicesList()
        {
            // Each top-level node is reset, which resets its whole subtree, before the list is
            // cleared.
            foreach (SelectWlanDistanceConfiguratorTreeItemViewModel selectWlanDistanceCalculatorTreeItemViewModel in Objects)
            {
                selectWlanDistanceCalculatorTreeItemViewModel.Reset();
            }

            Objects.Clear();
        }

        public void SetCurrentObject(string mlfb)
        {
            // Mlfb is assigned first even when null or empty, which clears the details and
            // disables the create command without searching the tree. Otherwise the top-level
            // nodes are searched in order, and the first one holding a match ends the loop.
            Mlfb = mlfb;
            if (string.IsNullOrEmpty(mlfb))
            { return; }

            foreach (SelectWlanDistanceConfiguratorTreeItemViewModel selectWlanDistanceCalculatorTreeItemViewModel in Objects)
            {
                if (DigForAndSelectLastArticle(selectWlanDistanceCalculatorTreeItemViewModel, mlfb))
                {
                    return;
                }
            }
        }

        private void SetDialogPropertys()
        {
            // Text keys are chosen by mode first, and each one is then overwritten with its
            // translation from the core's text component, so the properties end up holding display
            // text rather than keys.
            AddArticleButtonText = _selectionMode == SelectionModeArticleType.Antenna ? AntennaAddButtonText : ParticipantAddButtonText;
            ArticleDescriptionText = _selectionMode == SelectionModeArticleType.Antenna ? AntennaArticleDescriptionText : ParticipantArticleDescriptionText;
            DialogHeaderText = _selectionMode == SelectionModeArticleType.Antenna ? AntennaDialogHeaderText : ParticipantDialogHeaderText;
            AddArticleButtonText = _core.TextAppComponent.GetText(AddArticleButtonText);
            ArticleDescriptionText = _core.TextAppComponent.GetText(ArticleDescriptionText);
            DialogHeaderText = _core.TextAppComponent.GetText(DialogHeaderText);
        }

        #endregion
    }
}
