/*
 * Builds the panel overview from the panel model that the update handler returns.
 * UpdatedExternally, which Update also calls, reads that model and sets PanelMlfb. It then
 * rebuilds the Accessories collection and afterwards Panels, which holds at most one
 * PanelViewModel built from those accessory view models. AddNewPanelCommand starts the add flow by
 * running the edit command of a fresh PanelViewModel. That view model hands the edited model to
 * the update handler itself; this class does not store it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.ViewModels
{
    internal class MasterViewModel : MasterViewModelBase
    {
        #region Fields

        private readonly CatalogDataProvider _dataProvider;
        private readonly ILocalizationService _localizationService;
        private readonly SinumerikPopupService _popupService;
        private readonly IProductService _productService;
        private readonly IUpdateHandler _updateHandler;
        /// <summary>
        /// Backing field for PanelMlfb. Null means no panel is set, which is what HasPanel and
        /// HasPanelOrAccessories test.
        /// </summary>
        private string _panelMlfb;

        #endregion

        #region Constructors

        public MasterViewModel(IUpdateHandler updateHandler, ILocalizationService localizationService,
                               CatalogDataProvider dataProvider, SinumerikPopupService popupService, IProductService productService)
        {
            _updateHandler = updateHandler;
            _localizationService = localizationService;
            _dataProvider = dataProvider;
            _popupService = popupService;
            _productService = productService;
            AddNewPanelCommand = new DelegateCommand(AddPanel);
        }

        #endregion

        #region Properties

        public ObservableCollection<PanelAccessoryViewModel> Accessories { get; } = new ObservableCollection<PanelAccessoryViewModel>();

        public System.Windows.Input.ICommand AddNewPanelCommand { get; }

        /// <summary>
        /// Computed on every read, but its change notification is raised only in
        /// UpdateAccessoryViewModels, not whenever Accessories changes.
        /// </summary>
        public bool HasAccessories => Accessories.Any();

        public bool HasPanel => PanelMlfb != null;

        /// <summary>
        /// True when a panel Mlfb is set or at least one accessory exists. UpdatedExternally uses
        /// it to decide whether a panel entry is shown.
        /// </summary>
        public bool HasPanelOrAccessories => PanelMlfb != null || Accessories.Any();

        public string PanelMlfb
        {
            get => _panelMlfb;

            // Raises HasPanel together with PanelMlfb. HasPanelOrAccessories is raised later, by
            // UpdateAccessoryViewModels within the UpdatedExternally sequence.
            set
            {
                _panelMlfb = value;
                OnPropertyChanged(nameof(PanelMlfb));
                OnPropertyChanged(nameof(HasPanel));
            }
        }

        public ObservableCollection<PanelViewModel> Panels { get; } = new ObservableCollection<PanelViewModel>();

        #endregion

        #region Methods

        /// <summary>
        /// Creates a temporary PanelViewModel with an empty Mlfb and no accessories only to run its
        /// edit flow. It is never added to Panels, so that list changes only when UpdatedExternally
        /// runs again.
        /// </summary>
        private void AddPanel()
        {
            var viewModel = new PanelViewModel(string.Empty, Enumerable.Empty<PanelAccessoryViewModel>(), _localizationService,
                                               _updateHandler, _popupService, _dataProvider, _productService);
            viewModel.EditPanelCommand.Execute();
        }

        public override void Update()
        {
            UpdatedExternally();
        }

        /// <summary>
        /// Replaces every accessory view model with a fresh one built from the model. Both
        /// notifications follow the rebuild because both flags depend on Accessories.
        /// </summary>
        private void UpdateAccessoryViewModels(PanelModel model)
        {
            Accessories.Clear();
            foreach(var accessory in model.Accessories)
            {
                Accessories.Add(new PanelAccessoryViewModel(accessory, _localizationService));
            }

            OnPropertyChanged(nameof(HasAccessories));
            OnPropertyChanged(nameof(HasPanelOrAccessories));
        }

        public override void UpdatedExternally()
        {
            // PanelMlfb is set before the accessories are rebuilt, so the HasPanelOrAccessories
            // check below sees both new values.
            var model = _updateHandler.GetPanelModelMc();
            PanelMlfb = model.Mlfb;
            UpdateAccessoryViewModels(model);
            Panels.Clear();
            // Example: a model with a null Mlfb and no accessories leaves Panels empty, while a
            // null Mlfb with two accessories still yields one entry.
            if(HasPanelOrAccessories)
            {
                // The entry copies the current accessory view models into its own Children
                // collection. Later changes to Accessories do not reach it without another
                // rebuild.
                Panels.Add(new PanelViewModel(model.Mlfb, Accessories, _localizationService, _updateHandler, _popupService, _dataProvider, _productService));
            }
        }

        #endregion
    }
}
