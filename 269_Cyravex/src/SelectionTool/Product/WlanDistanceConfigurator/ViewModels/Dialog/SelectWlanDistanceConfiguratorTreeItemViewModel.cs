/*
 * Builds one node of the article selection tree and, recursively, every node below it. Each
 * constructor asks the product service for the node's child catalog items and drops articles that
 * don't fit the model's country, IEEE standard, ProfiNet, frequency and radio licence settings
 * read from the graph. Each remaining item is wrapped in a new node: articles become selectable
 * nodes linked to this parent, and other items become non-selectable folders. Selecting an article
 * stores its own identifier in SelectedArticleMlfb and its parent's identifier in
 * CurrentDeviceTypeId, and the dialog reads these values. Reset tears the subtree down
 * depth-first.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.ObjectModel;
using System.Linq;
using System;
using System.Collections.Concurrent;
using Cyravex.Base.Locale;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
using Cyravex.Windows.Prism;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.Business.Services;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Dialog
{
    public class SelectWlanDistanceConfiguratorTreeItemViewModel : ViewModelBase
    {
        #region Member Variables
        /// <summary>
        /// Graph from which the country, ISO code, IEEE standard, frequency, ProfiNet and device
        /// page options are read.
        /// </summary>
        private readonly IGraph _model;

        /// <summary>
        /// Mlfb of the participant the dialog is choosing for. It is passed unchanged to every
        /// child node and used by the client and antenna licence checks.
        /// </summary>
        private readonly string _participantMlfb;

        private readonly IProductService _productService;

        /// <summary>
        /// The same dictionary instance is handed to every node in the tree.
        /// </summary>
        private readonly Dictionary<string, List<RadioLicenceObject>> _radioLicences;

        /// <summary>
        /// Antenna mode switches the article filter from the access point and client rules to the
        /// frequency and antenna licence checks.
        /// </summary>
        private readonly SelectionModeArticleType _selectionMode;

        private ObservableCollection<SelectWlanDistanceConfiguratorTreeItemViewModel> _articles;

        private string _currentIdentifiable;

        private bool _isArticle;

        private bool _isDeviceType;

        private bool _isExpanded;

        private bool _isSelectable;

        private bool _isSelected;

        private ILocaleAppComponent _localeAppComponent;

        /// <summary>
        /// Set only by the article constructor, so folder and top-level nodes keep it null until
        /// Reset clears it everywhere.
        /// </summary>
        private SelectWlanDistanceConfiguratorTreeItemViewModel _parentViewModel;
        #endregion
        #region Constructor

        /// <summary>
        /// Constructor for article nodes. It keeps the parent link, builds whatever children the
        /// catalog lists below the item, and then marks the node as a selectable article.
        /// </summary>
        public SelectWlanDistanceConfiguratorTreeItemViewModel(CatalogItem catalogItem, string deviceTypeId, SelectWlanDistanceConfiguratorTreeItemViewModel selectWlanDistanceCalculatorTreeItemViewModel, SelectionModeArticleType selectionMode, string mlfb, IGraph model, IProductService productService, Dictionary<string, List<RadioLicenceObject>> radioLicences)
        {
            this._selectionMode = selectionMode;
            this._participantMlfb = mlfb;
            this._model = model;
            this._productService = productService;
            this._radioLicences = radioLicences;
            _parentViewModel = selectWlanDistanceCalculatorTreeItemViewModel;

            CheckSelectableState(catalogItem, deviceTypeId);

            IsArticle = true;
            IsSelectable = true;
        }

        /// <summary>
        /// Constructor for folder and top-level nodes. They have no parent link and are neither
        /// articles nor selectable, so setting IsSelected on them has no effect.
        /// </summary>
        public SelectWlanDistanceConfiguratorTreeItemViewModel(CatalogItem catalogItem, string deviceTypeId, SelectionModeArticleType selectionMode, string mlfb, IGraph model, IProductService productService, Dictionary<string, List<RadioLicenceObject>> radioLicences)
        {
            this._selectionMode = selectionMode;
            this._participantMlfb = mlfb;
            this._model = model;
            this._productService = productService;
            this._radioLicences = radioLicences;

            CheckSelectableState(catalogItem, deviceTypeId);

            IsArticle = false;
            IsSelectable = false;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Created on first access. The constructors fill it while building the subtree.
        /// </summary>
        public ObservableCollection<SelectWlanDistanceConfiguratorTreeItemViewModel> Articles => _articles ?? (_articles = new ObservableCollection<SelectWlanDistanceConfiguratorTreeItemViewModel>());

        /// <summary>
        /// Written only when the node becomes selected. For an article, it receives the parent's
        /// identifier.
        /// </summary>
        public string CurrentDeviceTypeId
        {
            get;
            set;
        }

        public string CurrentIdentifiable
        {
            get
            {
                return _currentIdentifiable;
            }

            set
            {
                _currentIdentifiable = value;
                RaisePropertyChanged("CurrentIdentifiable");
            }
        }

        /// <summary>
        /// Always true for articles. A folder counts only when at least one child survived
        /// filtering; for example, a folder whose three articles all fail the country check reports
        /// false.
        /// </summary>
        public bool HasArticles => !IsArticle && Articles.Any() || IsArticle;

        /// <summary>
        /// Display text for CurrentIdentifiable, looked up through the base product service
        /// interface in the current culture.
        /// </summary>
        public string IdentifiableName => ((IBaseProductService)_productService).GetIdText(CurrentIdentifiable, LocaleAppComponent.CurrentCulture);

        public bool IsArticle
        {
            get
            {
                return _isArticle;
            }

            set
            {
                _isArticle = value;
                RaisePropertyChanged("IsArticle");
            }
        }

        public bool IsDeviceType
        {
            get
            {
                return _isDeviceType;
            }

            set
            {
                _isDeviceType = value;
                RaisePropertyChanged("IsDeviceType");
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                _isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        public bool IsSelectable
        {
            get
            {
                return _isSelectable;
            }

            set
            {
                _isSelectable = value;
                RaisePropertyChanged("IsSelectable");
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // Unchanged values and nodes that aren't selectable are ignored, so folder nodes
                // never change state through this setter.
                if (_isSelected == value)
                {
                    return;
                }

                if (!IsSelectable)
                {
                    return;
                }

                _isSelected = value;

                // A selected node without a parent uses its own identifier as the device type and
                // clears the article. A selected article takes its parent's identifier as the
                // device type and its own as the article. Deselection leaves both values
                // untouched.
                if (_isSelected && _parentViewModel == null)
                {
                    SelectedArticleMlfb = string.Empty;
                    CurrentDeviceTypeId = CurrentIdentifiable;
                }
                else if (_isSelected && _parentViewModel != null)
                {
                    CurrentDeviceTypeId = _parentViewModel.CurrentIdentifiable;
                    SelectedArticleMlfb = CurrentIdentifiable;
                }

                RaisePropertyChanged("IsSelected");
            }
        }

        public ILocaleAppComponent LocaleAppComponent => _localeAppComponent ?? (_localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>());

        /// <summary>
        /// Only article nodes hold a parent link, so this is meant to be read on those.
        /// </summary>
        public string ParentIdentifiable => _parentViewModel.CurrentIdentifiable;

        public string SelectedArticleMlfb
        {
            get;
            set;
        }
        #endregion
        #region Methods

        private void CheckSelectableState(CatalogItem catalogItem, string deviceTypeId)
        {
            // A node's identifier is its catalog item id. The children are built right after,
            // which recurses through the constructors.
            CurrentIdentifiable = catalogItem.Id;
            DefineSubCatalogItems(catalogItem, deviceTypeId);
        }

        private void DefineSubCatalogItems(CatalogItem parentCatalogItem, string deviceTypeId)
        {
            if (parentCatalogItem == null)
            {
                // A null catalog item fails with ArgumentNullException before any catalog query
                // runs.
                throw new ArgumentNullException("parentCatalogItem");
            }

            IEnumerable<CatalogItem> filteredSubCatalog = CreateFilteredSubCatalog(parentCatalogItem, deviceTypeId);

            CreateArticlesTreeView(deviceTypeId, filteredSubCatalog);
        }

        private void CreateArticlesTreeView(string deviceTypeId, IEnumerable<CatalogItem> filteredSubCatalog)
        {
            foreach (var catalogItem in filteredSubCatalog)
            {
                // Articles receive this node as parent and become selectable. Every other item
                // becomes a folder without a parent link.
                if (catalogItem.IsArticle)
                {
                    Articles.Add(new SelectWlanDistanceConfiguratorTreeItemViewModel(catalogItem, deviceTypeId, this, _selectionMode, _participantMlfb, _model, _productService, _radioLicences));
                }
                else
                {
                    Articles.Add(new SelectWlanDistanceConfiguratorTreeItemViewModel(catalogItem, deviceTypeId, _selectionMode, _participantMlfb, _model, _productService, _radioLicences));
                }
            }
        }

        /// <summary>
        /// Decides whether client articles may be listed. The device options on both device pages
        /// are collected, and if neither holds a client, clients are shown. If one does, clients
        /// are shown only when the participant being chosen for is set and is not an access point.
        /// Example: page one holds a client and the participant is an access point, so clients are
        /// hidden.
        /// </summary>
        private bool ShowClients()
        {
            UserSelectionConfiguratorOptionalString deviceMlfb = WlanDistanceStructureHelper.GetDeviceMlfbOption(_model, "DevicePage1");
            UserSelectionConfiguratorOptionalString deviceMlfbPageB = WlanDistanceStructureHelper.GetDeviceMlfbOption(_model, "DevicePage2");

            List<string> participants = new List<string>();
            if (deviceMlfb.HasValue)
            {
                participants.Add(deviceMlfb.Value);
            }
            if (deviceMlfbPageB.HasValue)
            {
                participants.Add(deviceMlfbPageB.Value);
            }

            bool showClients = !HaveAClient(participants);
            if (!showClients)
            {
                showClients = !string.IsNullOrEmpty(_participantMlfb) && !WlanDistanceConfigurationHelper.IsAccessPoint(_productService, _participantMlfb);
            }
            return showClients;
        }

        private IEnumerable<CatalogItem> CreateFilteredSubCatalog(CatalogItem parentCatalogItem, string deviceTypeId)
        {
            // The three options are read once per node and reused for every child tested below.
            UserSelectionConfiguratorOptionalString countryOption = WlanDistanceStructureHelper.GetCountryOption(_model);
            UserSelectionConfiguratorOptionalString countryIsoCodeOption = WlanDistanceStructureHelper.GetCountryIsoOption(_model);
            UserSelectionConfiguratorOptionalString ieeeStandardOption = WlanDistanceStructureHelper.GetIeeeStandardOption(_model);

            // The catalog is materialised before filtering, and the filtered result is a list, so
            // the checks run once per child rather than on each enumeration.
            List<CatalogItem> filteredSubCatalog = _productService.GetCatalog(deviceTypeId, parentCatalogItem).ToList()
               .Where(c => IsValidArticle(c, countryOption, countryIsoCodeOption, ieeeStandardOption)).ToList();
            return filteredSubCatalog;
        }

        private bool IsValidArticle(CatalogItem catalogItem, UserSelectionConfiguratorOptionalString countryOption, UserSelectionConfiguratorOptionalString countryIsoCodeOption, UserSelectionConfiguratorOptionalString ieeeStandardOption)
        {
            // Folders and articles without an Mlfb always pass, so only real articles are tested.
            if (!catalogItem.IsArticle || string.IsNullOrEmpty(catalogItem.Mlfb))
            {
                return true;
            }

            if (_selectionMode == SelectionModeArticleType.Antenna)
            {
                return IsValidAntenna(catalogItem, countryIsoCodeOption);
            }

            return IsValidAccessPointOrClient(catalogItem, countryOption, countryIsoCodeOption, ieeeStandardOption);
        }

        /// <summary>
        /// An antenna passes only when its frequency fits the frequency derived from the model. It
        /// also needs at least one radio licence for the participant under the chosen country ISO
        /// code to allow it.
        /// </summary>
        private bool IsValidAntenna(CatalogItem catalogItem, UserSelectionConfiguratorOptionalString countryIsoCodeOption)
        {
            if (WlanDistanceConfigurationHelper.FrequencyFits(WlanDistanceConfigurationHelper.GetFrequency(_model, _productService), catalogItem.Mlfb, _productService))
            {
                return IwlanFilterHelper.FilterByAntennaLicence(_productService, _participantMlfb, countryIsoCodeOption.Value,
                  new List<string> { catalogItem.Mlfb }, _radioLicences).Any();
            }
            return false;
        }

        private bool IsValidAccessPointOrClient(CatalogItem catalogItem, UserSelectionConfiguratorOptionalString countryOption, UserSelectionConfiguratorOptionalString countryIsoCodeOption, UserSelectionConfiguratorOptionalString ieeeStandardOption)
        {
            // ShowClients and the ProfiNet flag are recomputed for every article tested.
            bool showClients = ShowClients();
            bool hasProfiNet = WlanDistanceConfigurationHelper.HasProfiNet(_model);

            List<string> filteredByCountry = IwlanFilterHelper.FilterByCountry(new List<string> { catalogItem.Mlfb }, countryOption.Value).ToList();

            bool isAccessPoint = WlanDistanceConfigurationHelper.IsAccessPoint(_productService, catalogItem.Mlfb);

            // Access points are always candidates. Other articles are candidates only when clients
            // may be shown and their parent folder is not the client modules folder.
            if (isAccessPoint || showClients && catalogItem.ParentCatalogItem.Id != "WlanDistanceCalculator.Catalogue.ClientModules")
            {
                // A candidate must survive the country filter, the access point country group
                // filter and the IEEE standard check. The ProfiNet rule then decides the result,
                // and every other path returns false.
                if (filteredByCountry.Any() &&
                    IwlanFilterHelper.FilterByApCountryGroup(_productService, filteredByCountry, countryIsoCodeOption.Value, _radioLicences).Any() &&
                    WlanDistanceConfigurationHelper.IsIeeeStandardSupportedByMlfb(_productService, catalogItem.Mlfb, ieeeStandardOption))
                {
                    return WlanDistanceConfigurationHelper.CheckProfinetAllowsParticipant(_productService, catalogItem.Mlfb, hasProfiNet);
                }
            }

            return false;
        }

        private bool HaveAClient(IEnumerable<string> participants)
        {
            // True when any participant is not an access point, and an empty list gives false. The
            // loop doesn't stop early, so every participant is checked.
            bool haveClients = false;

            foreach (string mlfb in participants)
            {
                if (!WlanDistanceConfigurationHelper.IsAccessPoint(_productService, mlfb))
                {
                    haveClients = true;
                }
            }

            return haveClients;
        }

        public override void Reset()
        {
            // Children are reset depth-first before the list is cleared, and the parent link is
            // dropped afterwards.
            foreach (SelectWlanDistanceConfiguratorTreeItemViewModel selectWlanDistanceCalculatorTreeItemViewModel in Articles)
            {
                selectWlanDistanceCalculatorTreeItemViewModel.Reset();
            }

            Articles.Clear();
            _parentViewModel = null;
        }

        public void SetSelectionState(bool selectionState)
        {
            // A node with children passes the state to its first child, which only takes effect if
            // that child is selectable. A childless node applies the state to itself.
            if (Articles.Any())
            {
                Articles.First().IsSelected = selectionState;
            }
            else
            {
                IsSelected = selectionState;
            }
        }

        #endregion
    }
}
