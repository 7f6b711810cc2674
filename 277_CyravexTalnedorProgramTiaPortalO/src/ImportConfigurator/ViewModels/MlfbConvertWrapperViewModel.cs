/*
 * Lists each invalid MLFB of the local solution graph as its own MlfbConvertItemViewModel and
 * keeps one of them selected. All items share one catalog of MLFBs and the ServiceWrapper's
 * substitute dictionary. Refresh queries MlfbHelper for the invalid MLFBs, appends one item per
 * result and selects the first. Reset empties the list and clears the selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Windows.Prism;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.ViewModels
{
    public class MlfbConvertWrapperViewModel : ViewModelBase
    {
        #region Fields

        private readonly ServiceWrapper _serviceWrapper;
        private readonly IUserSelectionConfiguratorCore _core;
        private ObservableCollection<MlfbConvertItemViewModel> _invalidMlfbs;

        #endregion Fields

        #region Constructors

        public MlfbConvertWrapperViewModel(ServiceWrapper serviceWrapper, IUserSelectionConfiguratorCore core)
        {
            _serviceWrapper = serviceWrapper;
            _core = core;
        }

        public ObservableCollection<MlfbConvertItemViewModel> InvalidMlfbs
        {
            // Created lazily, so after Reset nulls the field the next access yields a fresh, empty
            // collection.
            get => _invalidMlfbs ?? (_invalidMlfbs = new ObservableCollection<MlfbConvertItemViewModel>());
        }

        private MlfbConvertItemViewModel _selectedInvalidMlfb;
        public MlfbConvertItemViewModel SelectedInvalidMlfb
        {
            get => _selectedInvalidMlfb;
            set
            {
                _selectedInvalidMlfb = value;
                // Selecting an item refreshes it, but the item searches again only when it has no
                // candidate list.
                _selectedInvalidMlfb?.Refresh();
                RaisePropertyChanged(nameof(SelectedInvalidMlfb));
            }
        }

        #endregion Constructors

        #region Methods

        private void CreateSubViewModels(IEnumerable<ProductStatus> substitutes)
        {
            if (substitutes == null)
            {
                return;
            }

            // Fetched once per call with no edition filtering and materialized, so every item gets
            // the same list instead of querying again.
            var allMlfbs = _serviceWrapper.ProductService.GetAllMlfb(EditionsFilterMode.None).ToList();

            foreach (var substitute in substitutes)
            {
                InvalidMlfbs.Add(new MlfbConvertItemViewModel(substitute, allMlfbs, _serviceWrapper, _core));
            }

            if (InvalidMlfbs.Any())
            {
                SelectedInvalidMlfb = InvalidMlfbs.First();
            }
        }

        private void Init()
        {
            var substitutes = MlfbHelper.GetInvalidMlfbs(_serviceWrapper.LocalSolutionGraph, _serviceWrapper.ProductService);

            // Items are appended to the existing collection, not swapped in; only Reset empties
            // it.
            CreateSubViewModels(substitutes);
        }
        public override void Refresh()
        {
            base.Refresh();

            Init();
        }


        public override void Reset()
        {
            // Clearing the collection before dropping the field notifies any view still bound to
            // the old collection that it is now empty.
            InvalidMlfbs.Clear();
            _invalidMlfbs = null;
            // Goes through the setter so the view is notified; the null-conditional call skips the
            // item refresh.
            SelectedInvalidMlfb = null;
            base.Reset();
        }

        #endregion Methods
    }
}
