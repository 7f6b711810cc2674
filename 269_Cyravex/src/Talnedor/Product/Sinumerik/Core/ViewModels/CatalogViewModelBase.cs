/*
 * Runs the shared logic of a controller catalog, while derived classes supply the controllers in
 * AllControllers, the Mlfbs that pass the filter, the current selection, a disclaimer check and
 * the selection action. UpdateFilteredControllers intersects AllControllers with the Mlfbs from
 * FilterControllers; it runs whenever the search text changes and on each Update call. The select
 * command skips repeated choices and asks CheckDisclaimer before selecting; if the check fails, it
 * calls RevertChanges on the update handler. The compare command builds a comparison popup from
 * the checked controllers that are currently visible.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism;
using CatalogItem = Cyravex.Business.SelectionTool.Model.CatalogItem;
using IPopupService = Cyravex.Windows.Prism.Popup.IPopupService;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels
{
    internal abstract class CatalogViewModelBase : SinumerikViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly ObservableCollection<ProductViewModel> _selectedControllers = new ObservableCollection<ProductViewModel>();
        private string _searchText;

        /// <summary>
        /// The Cyravex IPopupService is passed on to the comparison and info popups, while the
        /// ISinumerikPopupService handles catalog notices and the comparison display.
        /// </summary>
        protected CatalogViewModelBase(ILocalizationService localizationService, ISinumerikPopupService popupService,
            IUpdateHandler updateHandler, IDialogService dialogService, IPopupService basePopupService, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
        {
            _dialogService = dialogService;
            _popupService = basePopupService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            LocalizationService = localizationService;
            PopupService = popupService;
            UpdateHandler = updateHandler;
            
            CompareSelectedControllersCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(CompareSelectedControllers);
            SelectItemCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<ProductViewModel>(OnSelectControllerCommand);
            ShowInfoCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<ArticleListItemViewModel>(ShowArticleInfo);
        }

        public bool HasSelection => SelectedController != null;
        protected List<ProductViewModel> AllControllers { get; } = new();
        public ObservableCollection<ProductViewModel> FilteredControllers { get; private set; } = new();
        protected ILocalizationService LocalizationService { get; }
        protected ISinumerikPopupService PopupService { get; }

        public string SearchText
        {
            // The getter turns null into "", but the setter compares the raw field, so setting ""
            // while the field is null counts as a change and refilters once.
            get => _searchText ?? string.Empty;
            set
            {
                if (_searchText == value) return;

                _searchText = value;
                // This method does not read the search text itself; the text can affect the result
                // only through the derived FilterControllers.
                UpdateFilteredControllers();

                OnPropertyChanged(nameof(FilteredControllers));
                OnPropertyChanged(nameof(SelectedControllers));
            }
        }

        public ICommand CompareSelectedControllersCommand { get; set; }
        public ICommand SelectItemCommand { get; set; }
        public ICommand ShowInfoCommand { get; }

        public ProductViewModel SelectedController => GetSelectedController();

        public ObservableCollection<ProductViewModel> SelectedControllers
        {
            get
            {
                // Each read brings the collection in line with SelectedController: it is empty
                // when there is no selection and otherwise holds exactly one element. Replacing
                // index 0 keeps the same instance and raises a Replace change instead of a reset.
                if (SelectedController == null)
                {
                    _selectedControllers.Clear();
                }
                else if (_selectedControllers.Count == 0)
                {
                    _selectedControllers.Add(SelectedController);
                }
                else if (_selectedControllers[0] != SelectedController)
                {
                    _selectedControllers[0] = SelectedController;
                }

                return _selectedControllers;
            }
        }

        protected IUpdateHandler UpdateHandler { get; }

        protected abstract bool CheckDisclaimer();
        protected abstract ProductViewModel GetSelectedController();
        protected abstract void SelectController(ArticleListItemViewModel value);
        protected abstract IEnumerable<string> FilterControllers();

        private bool CheckSelectionChangeDisclaimer()
        {
            if (SelectedController == null) return true;
            return PopupService.RequestCatalogAcknowledgement();
        }

        private void CompareSelectedControllers()
        {
            // Only filtered controllers with IsSelected set are compared, so checked controllers
            // that the search hides are left out.
            var vm = new CompareWrapperViewModel(
                FilteredControllers.Where(c =>
                    c.IsSelected).Select(a => new CatalogItem(a.Mlfb, a.Text.Name, "M", "Article", null, true)),
                _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService);
            PopupService.ShowArticleComparison(vm);
            // The view model is disposed as soon as ShowArticleComparison returns.
            vm.Dispose();
        }

        private void OnSelectControllerCommand(ProductViewModel obj)
        {
            // Choosing the same Mlfb again does nothing. Null against null also returns, so a null
            // choice with no current selection exits here.
            if (GetSelectedController()?.Mlfb == obj?.Mlfb) return;

            if (obj != null)
            {
                // A null choice with an existing selection skips this block and changes nothing;
                // only the notifications below are raised.
                if (CheckDisclaimer())
                {
                    SelectController(obj);
                }
                else
                {
                    // If the disclaimer is declined, SelectController is not called, and the
                    // update handler is asked to revert.
                    UpdateHandler.RevertChanges();
                }
            }

            // These notifications are raised after a revert too, so bindings read the selection
            // again whatever the outcome.
            OnPropertyChanged(nameof(SelectedController));
            OnPropertyChanged(nameof(HasSelection));
        }
        
        private void ShowArticleInfo(ArticleListItemViewModel articleListItemViewModel)
        {
            InformationHelper.ShowArticlePopup(articleListItemViewModel.Mlfb, false, _dialogService, _popupService);
        }

        public override void Update(IUpdateHandler updateHandler)
        {
            UpdateFilteredControllers();
            // A null property name tells WPF bindings that all properties of this object may have
            // changed.
            OnPropertyChanged((string)null);
        }

        protected virtual void UpdateFilteredControllers()
        {
            // A HashSet makes each lookup cheap and merges duplicate Mlfbs. The result keeps the
            // order of AllControllers: for [A,B,C] with a filter of [C,A,A], the result is [A,C].
            var filteredCatalogItems = FilterControllers().ToHashSet();
            var filteredController = AllControllers.Where(v => filteredCatalogItems.Contains(v.Mlfb)).ToList();
            // The same collection instance is cleared and refilled, so anything bound to
            // FilteredControllers keeps its reference.
            FilteredControllers.Clear();
            FilteredControllers.AddRange(filteredController);
        }
    }
}
