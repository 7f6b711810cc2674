/*
 * Backs one accessory group entry. It exposes whether the group is enabled, whether it is
 * selectable, and a command that opens the accessory chooser. The command marks the group as
 * selected in the manager and then shows a ChooseAccessoryViewModel inside a modal
 * ChooseArticleView. On a confirmed choice it hands the picked article number to the manager and
 * releases the group selection.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.Views;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
    internal class AccessoryGroupViewModel : ViewModelBase
    {
        private readonly ILocaleAppComponent _locale;
        private readonly IManager _manager;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IPopupService _popupService;
        private readonly IProductService _productService;
        /// <summary>
        /// Backing field for IsSelectable.
        /// </summary>
        private bool _isSelectable;
        private readonly ITextProvider<string> _textProvider;
        private readonly IDialogService _dialogService;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        public AccessoryGroupViewModel(
            IPopupService popupService,
            IProductService productService,
            ILocaleAppComponent locale,
            IManager manager,
            string id,
            IUserSelectionService userSelectionService,
            ITextProvider<string> textProvider,
            IDialogService dialogService,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService)
        {
            _popupService = popupService;
            _productService = productService;
            _locale = locale;
            _manager = manager;
            _userSelectionService = userSelectionService;
            _textProvider = textProvider;
            _dialogService = dialogService;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            Id = id;
            ChooseAccessoryCommand = new SynchronousDelegateCommand<string>(ChooseAccessory);
            // Computed once, after Id is assigned, because CalculateEnabled reads Id. The property
            // is get-only and raises no notification, so later changes in the manager's state are
            // not reflected here.
            IsEnabled = CalculateEnabled();
        }

        public SynchronousDelegateCommand<string> ChooseAccessoryCommand { get; }
        public string Id { get; }
        public bool IsEnabled { get; }

        /// <summary>
        /// PropertyChanged is raised only when the value actually changes; assigning the current
        /// value does nothing.
        /// </summary>
        public bool IsSelectable
        {
            get => _isSelectable;
            set
            {
                if (_isSelectable == value)
                {
                    return;
                }

                _isSelectable = value;
                OnPropertyChanged();
            }
        }

        private bool CalculateEnabled()
        {
            return _manager.IsAccessoryGroupEnabled(Id);
        }

        private void ChooseAccessory(string mlfb = null)
        {
            // The group is selected before the chooser is built and refreshed, so the manager
            // holds this group for the whole time the popup is open.
            _manager.SelectAccessoryGroup(Id);

            // An empty slot name is passed; ChooseAccessoryViewModel forwards it to
            // Manager.GetSelectableAccessories.
            var vm = new ChooseAccessoryViewModel("", _popupService, _productService, _locale, _manager, _userSelectionService, _textProvider, _dialogService, _commercialService, _technicalCompareService);
            vm.Refresh();
            try
            {
                // With no popup service the null-conditional yields null, and the method returns
                // below without selecting anything.
                var popupResult = _popupService?.ShowModal<ChooseArticleView>(vm);
                // Only a close via CloseButton with an article picked selects an accessory. Any
                // other close state, or a null SelectedMlfb, returns early from inside the try. On
                // that path Reset still runs, but DeselectAccessoryGroup below is not reached.
                if (popupResult == null || popupResult.ResultState != PopupCloseStates.CloseButton ||
                    vm.SelectedMlfb == null)
                {
                    return;
                }

                _manager.SelectAccessory(vm.SelectedMlfb, null);
            }
            finally
            {
                // Runs on every exit from the try, including early returns and exceptions thrown
                // by ShowModal or SelectAccessory.
                vm.Reset();
            }

            _manager.DeselectAccessoryGroup();
        }
    }
}
