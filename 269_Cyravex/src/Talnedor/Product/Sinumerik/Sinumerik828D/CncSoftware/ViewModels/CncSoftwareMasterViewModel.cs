/*
 * Shows 828D CNC software items in a master list. On each update it takes the 828D filter model
 * from the update handler and rebuilds SoftwareItems from a CncSoftwareList. Only items whose
 * filter entry's SoftwareType equals the model's are enabled; the rest get a localized tooltip.
 * BlockUpdates prevents a rebuild from starting while one runs, and ShowInfoCommand opens an
 * article popup for a chosen item.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Windows.Prism.Dialogs;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.BasicDevice;
using Cyravex.Windows.Prism.Popup;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.ViewModels
{
    internal sealed class CncSoftwareMasterViewModel : MasterViewModelBase, IUpdatingViewModel
    {
        private readonly ILocalizationService _localizationService;
        private readonly ISinumerikDataProvider _provider;
        private readonly IUpdateHandler _updateHandler;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly ICncSoftwareFilterLoader _loader;

        public FastObservableCollection<CncSoftwareItemViewModel> SoftwareItems { get; } = new FastObservableCollection<CncSoftwareItemViewModel>();

        public CncSoftwareMasterViewModel(
            ISinumerikDataProvider dataProvider,
            ILocalizationService localizationService,
            IUpdateHandler updateHandler,
            IDialogService dialogService,
            IPopupService popupService,
            ICncSoftwareFilterLoader loader)
        {
            _localizationService = localizationService;
            _updateHandler = updateHandler;
            _dialogService = dialogService;
            _popupService = popupService;
            _loader = loader;
            _provider = dataProvider;
            // The command parameter is the item view model whose Mlfb the popup shows.
            ShowInfoCommand = new DelegateCommand<CncSoftwareItemViewModel>(ShowSoftwareInfo);
        }

        public ArticleListMode ArticleListMode => ArticleListMode.ArticleSelection;
        public ICommand ShowInfoCommand { get; }
        /// <summary>
        /// Set for the length of a rebuild; its public setter also lets other code suppress
        /// rebuilds.
        /// </summary>
        public bool BlockUpdates { get; set; }

        public override void Update()
        {
            // Routes both update entry points through one method, so both honour BlockUpdates.
            UpdatedExternally();
        }

        public override void UpdatedExternally()
        {
            // A call that arrives while a rebuild runs, or while other code holds the flag, does
            // nothing.
            if (BlockUpdates)
            {
                return;
            }

            BlockUpdates = true;

            var model = _updateHandler.GetFilterModel828D();
            // Cleared before the new list is built, so the collection stays empty until AddRange.
            SoftwareItems.Clear();
            var tooltipText = _localizationService
                .GetProgramText("Sinumerik.CncSoftware.RequiresApplicationAndSWToolTip")
                .Text;

            // Loaded once into a list so the per-item lookup below searches the same entries.
            var filters = _loader.LoadItems().ToList();
            var listToAdd = new CncSoftwareList(model, _provider, filters)
                .Values.Select(m =>
                {
                    // Each item gets its MaxSoftware limit from the provider for the selected PPU
                    // and that item's Mlfb.
                    var cncSoftwareItemViewModel = new CncSoftwareItemViewModel(_localizationService, _updateHandler, m, _provider.MaxSoftware(model.SelectedPpu, m.Mlfb), _dialogService, _popupService);
                    return cncSoftwareItemViewModel;
                }).ToList();

            foreach (var item in listToAdd)
            {
                // An item with no filter entry compares model.SoftwareType with null, so it is
                // enabled only when the model's SoftwareType is null too.
                item.IsEnabled = model.SoftwareType == filters.FirstOrDefault(x => x.Mlfb == item.Mlfb)?.SoftwareType;
                if (!item.IsEnabled)
                {
                    item.TooltipText = tooltipText;
                }
            }

            // Adds the fully prepared items in one batch, so enabled state and tooltips are
            // already set when they appear.
            SoftwareItems.AddRange(listToAdd);

            BlockUpdates = false;
        }

        private void ShowSoftwareInfo(CncSoftwareItemViewModel softwareItemViewModel)
        {
            // Shows the article popup for the item's Mlfb through this view model's dialog and
            // popup services.
            InformationHelper.ShowArticlePopup(softwareItemViewModel.Mlfb, false, _dialogService, _popupService);
        }
    }
}
