/*
 * Builds and keeps current the top level of the library tree. On construction and on each Changed
 * event from the library service, Setup clears Items and refills it from the sorted children of
 * the library solution. Projects and devices are wrapped in their own view models, and other child
 * kinds are dropped. As a drop target, it accepts a project or device tagged "Navigation" and adds
 * it to the library through AddToLibraryCommand.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.DragAndDrop;
using Microsoft.Practices.Prism.Mvvm;

namespace Cyravex.SelectionTool.Product.Library.ViewModels
{
    /// <summary>
    /// View model for Master view
    /// </summary>
    public class MasterViewModel : ModuleViewModelBase, IDataReceiver
    {
        internal const string ApplicationModuleName = "Library";
        private readonly ILibraryService _libraryService;
        private readonly IProjectTreeSortService _projectTreeSortService;
        private readonly INavigationObjectFactory _navigationObjectFactory;
        private readonly IKeyboardService _keyboardService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IProductService _productService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IDialogService _dialogService;

        private ObservableCollection<LibraryItemViewModel> _items = new ObservableCollection<LibraryItemViewModel>();

        /// <summary>
        /// Creates the master view model of the library.
        /// </summary>
        /// <param name="productService">Fetches the needed product information</param>
        public MasterViewModel(
            IProductService productService,
            ILocaleAppComponent localeAppComponent,
            ITextAppComponent textAppComponent,
            ILibraryService libraryService,
            IProjectTreeSortService projectTreeSortService,
            INavigationObjectFactory navigationObjectFactory,
            IDialogService dialogService,
            IKeyboardService keyboardService)
            : base(ApplicationModuleName)
        {
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            _textAppComponent = textAppComponent;
            _libraryService = libraryService;
            _projectTreeSortService = projectTreeSortService;
            _navigationObjectFactory = navigationObjectFactory;
            _dialogService = dialogService;
            _keyboardService = keyboardService;
            // Each Changed event rebuilds the whole list from a freshly fetched solution graph
            // rather than patching individual items.
            _libraryService.Changed += OnLibraryChanged;
            // Initial population; it uses the same path as later change notifications, so the
            // first and later lists are built identically.
            Setup(_libraryService.GetLibrarySolutionGraph());
        }

        /// <summary>
        /// Gets or sets list of child view models.
        /// </summary>
        public ObservableCollection<LibraryItemViewModel> Items
        {
            get { return _items; }
            set
            {
                // Reference comparison, so assigning the same collection instance raises no
                // PropertyChanged.
                if (_items == value)
                {
                    return;
                }

                _items = value;
                RaisePropertyChanged(nameof(Items));
            }
        }

        private void OnLibraryChanged(object sender, EventArgs e)
        {
            Setup(_libraryService.GetLibrarySolutionGraph());
        }

        private void Setup(ISolutionGraph librarySolutionGraph)
        {
            // The existing collection is cleared in place so bound views see the removals. When
            // the graph has no solution, the list is left empty rather than holding stale items.
            Items.Clear();
            var librarySolution = librarySolutionGraph.GetSolution();
            if (librarySolution == null)
            {
                return;
            }

            // Children are requested relative to the navigation object of the solution itself. The
            // sort service alone decides their order, and the Select and Where keep that order.
            var libraryGo = _navigationObjectFactory.Create(librarySolution);
            // ToList builds every child view model before the first Add. Null results for
            // unsupported node kinds are filtered out first, so Items holds only project and
            // device view models.
            foreach (var item in _projectTreeSortService.GetSortedChildren(librarySolutionGraph, libraryGo)
                                                        .Select(child => GetViewModel(child, librarySolutionGraph))
                                                        .Where(c => c != null)
                                                        .ToList())
            {
                Items.Add(item);
            }
        }

        private LibraryItemViewModel GetViewModel(IProjectNavigationObject navObj, ISolutionGraph librarySolutionGraph)
        {
            if (navObj is IProjectNavigationProject projectNav)
            {
                // Root-level view models get no Parent, unlike those created in
                // ProjectViewModel.GetViewModel. ProjectViewModel.IsParent therefore stops its
                // upward walk at these nodes.
                var projectVm = new ProjectViewModel(
                    librarySolutionGraph,
                    _productService,
                    _localeAppComponent,
                    _textAppComponent,
                    _libraryService,
                    projectNav.Project,
                    _projectTreeSortService,
                    _navigationObjectFactory,
                    _dialogService,
                    _keyboardService
                );
                // Root items are refreshed here before being returned, whereas children created by
                // ProjectViewModel.GetViewModel are not refreshed at creation.
                projectVm.Refresh();
                return projectVm;
            }

            if (navObj is IProjectNavigationDevice deviceNav)
            {
                var deviceVm = new DeviceViewModel(
                    librarySolutionGraph,
                    _productService,
                    _localeAppComponent,
                    _textAppComponent,
                    _libraryService,
                    _dialogService,
                    _keyboardService,
                    deviceNav.Device
                );
                deviceVm.Refresh();
                return deviceVm;
            }

            // Any other navigation object kind yields null, which Setup drops.
            return null;
        }

        public bool CanReceiveData(ReceiverData data)
        {
            // Only the first entry of Datas is inspected. Null data, null Datas, an empty list or
            // an entry of another type all reject the drop.
            if (data?.Datas?.FirstOrDefault() is not Tuple<Identifiable, string> selection)
            {
                return false;
            }

            // The string is the drag source tag. Items dragged inside the library carry "Library"
            // and are rejected at the root; only "Navigation" drags are taken here.
            if (selection.Item2 != "Navigation")
            {
                return false;
            }

            // Type tests with is, so subclasses of Device or Project are accepted as well.
            return selection.Item1 is Device || selection.Item1 is Project;
        }

        public void ReceiveData(ReceiverData data)
        {
            // The check is repeated, so a direct call with unsuitable data does nothing instead of
            // failing the cast below.
            if (!CanReceiveData(data))
            {
                return;
            }

            var firstData = (Tuple<Identifiable, string>) data.Datas.First();
            if (firstData.Item2 == "Navigation")
            {
                // No Target is set, unlike ProjectViewModel.ReceiveData, which passes its own
                // project as Target.
                new AddToLibraryCommand().Execute(firstData.Item1);
            }
        }
    }
}
