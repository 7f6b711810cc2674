/*
 * Shows the CNC software choices for the selected PPU as two lists of item view models.
 * UpdatedExternally, which Update also calls, reads the filter model from the update handler. It
 * builds a CncSoftwareList from that model, the data provider and filters loaded from a JSON
 * resource, then replaces both collections and raises change notifications for them. Items in
 * Software get a maximum of 1, while items in SoftwareWithCount get the maximum the provider
 * returns for the selected PPU and their Mlfb. The Sinumerik popup service shows the eco package
 * hint, and the base popup service is passed to each item for article popups.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.CncSoftware.ViewModels
{
    internal class MasterViewModel : MasterViewModelBase
    {
        private readonly ILocalizationService _localizationService;
        /// <summary>
        /// Used only for the eco package hint; the items' article popups go through
        /// _basePopupService.
        /// </summary>
        private readonly ISinumerikPopupService _popupService;
        private readonly ISinumerikDataProvider _provider;
        private readonly IUpdateHandler _updateHandler;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _basePopupService;

        public MasterViewModel(ILocalizationService localizationService, IUpdateHandler updateHandler, ISinumerikPopupService popupService, IDialogService dialogService, IPopupService basePopupService, ISinumerikDataProvider dataProvider)
        {
            _localizationService = localizationService;
            _updateHandler = updateHandler;
            _popupService = popupService;
            _dialogService = dialogService;
            _basePopupService = basePopupService;
            _provider = dataProvider;

            ShowEcoPackageHint = new DelegateCommand(OnShowEcoPackageHint);
        }

        public ProgramText AdditionalSubHeader { get; } = new ProgramText("Sinumerik.CncSoftware.AdditionalSubHeader");

        public ProgramText EcoPackageHint { get; } = new ProgramText("Sinumerik.CncSoftware.EcoPackageHint");

        public ProgramText Header { get; } = new ProgramText("Sinumerik.CncSoftware.Header");

        public ProgramText SubHeader { get; } = new ProgramText("Sinumerik.CncSoftware.SubHeader");
        
        public ICommand ShowEcoPackageHint { get; }

        /// <summary>
        /// Replaced as a whole on every rebuild rather than changed in place, so bindings see new
        /// content only through the notifications raised at the end of UpdatedExternally.
        /// </summary>
        public ObservableCollection<CncSoftwareItemViewModel> Software { get; private set; }
        
        public ObservableCollection<CncSoftwareItemViewModel> SoftwareWithCount { get; private set; }

        private void OnShowEcoPackageHint()
        {
            _popupService.ShowEcoPackageHint();
        }

        public override void Reset()
        {
            base.Reset();

            // Only Software is cleared here; the next UpdatedExternally with a selected PPU fills
            // it again.
            Software = null;
        }

        public override void Update()
        {
            UpdatedExternally();
        }

        public override void UpdatedExternally()
        {
            var model = _updateHandler.GetFilterModelMc();

            // With no PPU selected there is nothing to list, and both collections keep what the
            // last completed rebuild produced.
            if (model.SelectedPpu == null)
            {
                return;
            }

            // The filter resource is loaded again on every rebuild.
            var toReadSoftware = new CncSoftwareList(model, _provider, GenericJsonLoader
                .LoadItems<CncSoftwareFilter>("Cyravex.Tst.Product.Sinumerik.SinumerikMc.CncSoftware.Structure.CncSoftwareFilters.json"));
            
            Software = new ObservableCollection<CncSoftwareItemViewModel>(toReadSoftware.Values.Select(m => new CncSoftwareItemViewModel(_updateHandler, m, 1, _dialogService, _basePopupService ,_localizationService)));
            SoftwareWithCount = new ObservableCollection<CncSoftwareItemViewModel>(toReadSoftware.ValuesWithCount.Select(m =>
                new CncSoftwareItemViewModel(_updateHandler, m, _provider.MaxSoftware(model.SelectedPpu, m.Mlfb), _dialogService, _basePopupService ,_localizationService)));
            OnPropertyChanged(nameof(Software));
            OnPropertyChanged(nameof(SoftwareWithCount));
        }
    }
}
