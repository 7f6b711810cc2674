/*
 * Backs the converter dialog. Init must run after construction: it registers the commands, runs
 * ProductStatusExtractor on the graph, and creates one InvalidMlfbViewModel per status. All rows
 * share a single list of MLFB strings, and the first row is selected. GetMlfbRelations maps each
 * invalid MLFB to its row's current relation. Both accept and cancel close the popup with that
 * dictionary, using the Finished and Exception states respectively.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.MlfbConverter.ViewModels
{
    public class MasterViewModel : BasePopupViewModel
    {
        #region Constants

        public const string ApplikationModuleName = "MlfbConverter";

        #endregion Constants

        #region Fields

        private readonly ICommercialService _commercialService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IPluginRepository _pluginRepository;
        private ISolutionGraph _graph;
        private ObservableCollection<InvalidMlfbViewModel> _invalidMlfbs;
        private IProductService _productService;
        private InvalidMlfbViewModel _selectedInvalidMlfb;

        #endregion Fields

        #region Constructors

        public MasterViewModel(ISolutionGraph graph, ILocaleAppComponent localeAppComponent, IProductService productService, ICommercialService commercialService, IPluginRepository pluginRepository)
        {
            // Only the graph, locale component and product service are checked. If any is null,
            // the popup is closed at once and none of the fields are assigned.
            if (graph is null || localeAppComponent is null || productService is null)
            {
                ClosePopup(PopupCloseStates.Exception, null);
                return;
            }

            this._graph = graph;
            this._localeAppComponent = localeAppComponent;
            this._productService = productService;
            this._commercialService = commercialService;
            this._pluginRepository = pluginRepository;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Created on first read. After Dispose clears the field, a later read yields a fresh empty
        /// collection, so GetMlfbRelations then returns an empty dictionary.
        /// </summary>
        public ObservableCollection<InvalidMlfbViewModel> InvalidMlfbs => _invalidMlfbs ??= new();

        public InvalidMlfbViewModel SelectedInvalidMlfb
        {
            get => _selectedInvalidMlfb;
            set
            {
                _selectedInvalidMlfb = value;
                // Refreshing on selection lets a row whose candidate search found nothing try
                // again.
                _selectedInvalidMlfb?.Refresh();
                OnPropertyChanged(nameof(SelectedInvalidMlfb));
            }
        }

        #endregion Properties

        #region Methods

        private void CreateSubViewModels(IEnumerable<ProductStatus> substitutes)
        {
            if (substitutes is null)
                return;

            // Fetched once with EditionsFilterMode.Use and shared by every row, rather than
            // queried once per row.
            var allMlfbs = _productService.GetAllMlfb(EditionsFilterMode.Use).ToList();

            foreach (var substitute in substitutes)
            {
                this.InvalidMlfbs.Add(new InvalidMlfbViewModel(substitute, allMlfbs, this._commercialService, this._localeAppComponent));
            }

            if (InvalidMlfbs.Any())
            {
                // Selecting the first row also triggers its Refresh through the setter.
                SelectedInvalidMlfb = InvalidMlfbs.First();
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // If InvalidMlfbs was never read, there are no rows to dispose.
            if (_invalidMlfbs is null)
                return;

            foreach (var invalidMlfbViewModel in _invalidMlfbs)
            {
                invalidMlfbViewModel.Dispose();
            }

            _invalidMlfbs.Clear();
            _invalidMlfbs = null;
            _selectedInvalidMlfb = null;
            _graph = null;
            _productService = null;
        }

        public Dictionary<string, object> GetMlfbRelations()
        {
            // Rows are made distinct by InvalidMlfb so that ToDictionary sees each key only once.
            // The values are the rows' relations and may be null.
            return InvalidMlfbs.Distinct((x1, x2) => x1.InvalidMlfb == x2.InvalidMlfb).ToDictionary(invalidMlfbViewModel => invalidMlfbViewModel.InvalidMlfb, invalidMlfbViewModel => (object)invalidMlfbViewModel.GetCurrentRelation());
        }

        public void Init()
        {
            RegistCommands();
            var m_statusExtractor = new ProductStatusExtractor(this._productService, this._pluginRepository);
            var substitutes = m_statusExtractor.ExtractProductStatuses(_graph);
            this.CreateSubViewModels(substitutes);
        }

        #endregion Methods

        #region Override

        protected override void OnCancelCommandExecute()
        {
            var mlfbRelations = GetMlfbRelations();
            // Relations are still handed over on cancel, but the module treats any state other
            // than Finished as a cancel and does not read them.
            base.ClosePopup(PopupCloseStates.Exception, mlfbRelations);
        }

        protected override void OnAcceptCommandExecute()
        {
            var mlfbRelations = GetMlfbRelations();
            base.ClosePopup(PopupCloseStates.Finished, mlfbRelations);
        }

        #endregion Override
    }
}
