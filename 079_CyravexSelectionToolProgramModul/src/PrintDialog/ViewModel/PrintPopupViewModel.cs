/*
 * Drives a print and export popup. Refresh chooses the mode and the root identifiables, copies the
 * shared selection and format caches into local working caches, and rebuilds two check-box lists:
 * one row per print provider, plus title page, table of contents and, when printable, author
 * properties. Row selection changes arrive through the PrintObjectViewModel event, are recorded in
 * the local cache and update the two select-all states; the chosen format is cached the same way
 * under one key. On accept, the local caches are written back to the shared ones, print options
 * are built from the rows, and a result message with the selected providers is published before
 * the popup closes. Refresh has to run before accept, since it sets Roots.
 */
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Cache;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Cyravex.SelectionTool.Program.Modules.PrintDialog.ViewModel
{
    public class PrintPopupViewModel : BasePopupViewModel
    {
        /// <summary>
        /// This key and the next two each serve three roles: text lookup key for the row label, Id
        /// and AutomationId of an additional row, and key in the selection caches.
        /// </summary>
        private const string AuthorProperties = "PrintDialog.AuthorProperties";
        private const string TitlePage = "PrintDialog.TitlePage";
        private const string TableOfContent = "PrintDialog.TableOfContent";
        /// <summary>
        /// Single key under which the chosen print format is stored in both format caches.
        /// </summary>
        private const string PrintFormat = "PrintFormat";
        public const string ApplicationModuleName = "PrintDialog";

        private readonly IMessenger _messenger;
        private readonly IPrintManager _printManager;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly ITextAppComponent _textAppComponent;
        private PrintFormats _chosenPrintFormat;
        private IOptimizeOrderListPresenter _optimizeOrderListPresenter;
        private Visibility _optimizeOrderListVisibility;
        private ObservableCollection<PrintObjectViewModel> _printObjects;
        private Visibility _printViewVisibility;
        private readonly IProjectTreeSortChildrenService _projectTreeSortChildrenService;
        /// <summary>
        /// Shared caches passed in by the caller; this class reads them into the local caches on
        /// Refresh and writes them back only on accept, so a dialog closed any other way leaves
        /// them unchanged here.
        /// </summary>
        private ICache<string, bool> _printDialogCache;
        private ICache<string, PrintFormats> _printFormatCache;
        /// <summary>
        /// Working copies for one dialog session, keyed by row AutomationId for selections and by
        /// PrintFormat for the format; row creation reads them to restore earlier choices.
        /// </summary>
        private readonly ICache<string, bool> _localPrintDialogCache;
        private readonly ICache<string, PrintFormats> _localPrintFormatCache;

        public DelegateCommand PrintObjectsSelectedCommand { get; private set; }

        public DelegateCommand AdditionalPrintObjectsSelectedCommand { get; private set; }

        private bool _isAllPrintObjectsSelected;
        private bool _isAllAdditionalObjectsSelected;

        public bool IsAllPrintObjectsSelected
        {
            get => _isAllPrintObjectsSelected;
            set
            {
                _isAllPrintObjectsSelected = value;
                OnPropertyChanged(nameof(IsAllPrintObjectsSelected));
            }
        }

        public bool IsAllAdditionalObjectsSelected
        {
            get => _isAllAdditionalObjectsSelected;
            set
            {
                _isAllAdditionalObjectsSelected = value;
                OnPropertyChanged(nameof(IsAllAdditionalObjectsSelected));
            }
        }

        public bool IsAllPrintObjectsEnabled { get; set; }

        public bool IsAllAdditionalPrintObjectsEnabled { get; set; }

        public PrintPopupViewModel(ICache<string, bool> printDialogCache, ICache<string, PrintFormats> printFormatCache,
            IStateMachineClientBusiness stateMachineClientBusiness)
        {
            _messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _printManager = ServiceLocator.Current.GetInstance<IPrintManager>();
            _stateMachineClientApplication = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
            _textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            _projectTreeSortChildrenService = ServiceLocator.Current.GetInstance<IProjectTreeSortChildrenService>();

            _printDialogCache = printDialogCache;
            _printFormatCache = printFormatCache;
            _localPrintDialogCache = new Cache<string, bool>();
            _localPrintFormatCache = new Cache<string, PrintFormats>();

            // Subscribes once on the PrintObjectViewModel type rather than per row, so rows
            // created later in CreatePrintObjects report selection changes without further wiring.
            PrintObjectViewModel.OnSelectionChanged += OnPrintObjectsChanged;
        }

        /// <summary>
        /// Records a row's new selection in the local cache by AutomationId, then recomputes both
        /// select-all states so they follow manual ticks.
        /// </summary>
        private void OnPrintObjectsChanged(PrintObjectViewModel printObject, bool isSelected)
        {
            // A cached entry with a different value is removed first, so the Add below records the
            // current selection for that key.
            if (_localPrintDialogCache.ContainsKey(printObject.AutomationId) &&
                _localPrintDialogCache.GetKeyValue(printObject.AutomationId) != isSelected)
            {
                _localPrintDialogCache.RemoveValue(printObject.AutomationId);
            }

            _localPrintDialogCache.Add(printObject.AutomationId, isSelected);

            SetAllPrintObjectsCheckBoxBehaviour();
            SetAllAdditionalPrintObjectsCheckBoxBehaviour();
        }

        /// <summary>
        /// Button, header and title all return text keys chosen by Mode: Print gives the .Print
        /// keys, and any other mode gives the .Xps keys.
        /// </summary>
        public string ButtonContent => Mode == PrintMode.Print
            ? "PrintDialog.Button.Print"
            : "PrintDialog.Button.Xps";

        public PrintFormats ChosenPrintFormat
        {
            get => _chosenPrintFormat;
            set
            {
                // Ignoring an unchanged value also leaves the local cache untouched; for example,
                // if the default chosen in ResetFields equals the current value, no PrintFormat
                // entry is written.
                if (value == _chosenPrintFormat)
                {
                    return;
                }

                // Same remove-then-add pattern as the row selections, keeping the latest choice
                // under PrintFormat.
                if (_localPrintFormatCache.ContainsKey(PrintFormat))
                {
                    if (_localPrintFormatCache.GetKeyValue(PrintFormat) != value)
                    {
                        _localPrintFormatCache.RemoveValue(PrintFormat);
                    }
                }

                _localPrintFormatCache.Add(PrintFormat, value);
                _chosenPrintFormat = value;
                RaisePropertyChanged(nameof(ChosenPrintFormat));
            }
        }

        public string Header => Mode == PrintMode.Print
            ? "PrintDialog.Header.Print"
            : "PrintDialog.Header.Xps";

        private PrintMode Mode { get; set; }

        public IOptimizeOrderListPresenter OptimizeOrderListPresenter
        {
            get => _optimizeOrderListPresenter;
            set
            {
                _optimizeOrderListPresenter = value;
                RaisePropertyChanged(nameof(OptimizeOrderListPresenter));
            }
        }

        public Visibility OptimizeOrderListVisibility
        {
            get => _optimizeOrderListVisibility;
            set
            {
                _optimizeOrderListVisibility = value;
                RaisePropertyChanged(nameof(OptimizeOrderListVisibility));
            }
        }

        public ObservableCollection<PrintObjectViewModel> PrintObjects
        {
            // Created on first access; ResetFields nulls the field, so the next access after a
            // Refresh starts from an empty collection.
            get { return _printObjects ?? (_printObjects = new ObservableCollection<PrintObjectViewModel>()); }
        }


        public Visibility PrintViewVisibility
        {
            get => _printViewVisibility;
            set
            {
                _printViewVisibility = value;
                RaisePropertyChanged(nameof(PrintViewVisibility));
            }
        }

        public ObservableCollection<PrintObjectViewModel> AdditionalPrintObjects { get; } =
            new ObservableCollection<PrintObjectViewModel>();

        public bool ShowAdditionalAuthor { get; set; }

        public string Title => Mode == PrintMode.Print
            ? "PrintDialog.Title.Print"
            : "PrintDialog.Title.Xps";

        /// <summary>
        /// Only appends rows, so it relies on ResetFields having emptied both lists beforehand.
        /// </summary>
        private void CreatePrintObjects(IList<Identifiable> roots)
        {
            // Providers appear in ascending Sorting order; the list is kept because the
            // author-properties check below queries it again.
            var providers = _printManager.GetProviders().OrderBy(item => item.Sorting).ToList();

            foreach (var provider in providers)
            {
                var description = _printManager.GetDescription(provider);
                // The ProjectProperties provider is always disabled here; it is switched on only
                // at accept time, when author properties are selected.
                var enabled = provider.ProviderId != "ProjectProperties" && provider.CanPrint(roots);
                var selected = enabled && provider.IsDefaultSelected(roots);
                // A cached selection wins over the provider default, even for a disabled row; the
                // fourth argument is the provider id, the same key the cache lookup here uses.
                var providerPrintObject =
                    new PrintObjectViewModel(provider, description, enabled, provider.ProviderId)
                    {
                        IsSelected = _localPrintDialogCache.ContainsKey(provider.ProviderId)
                            ? _localPrintDialogCache.GetKeyValue(provider.ProviderId)
                            : selected
                    };
                PrintObjects.Add(providerPrintObject);
            }

            SetAllPrintObjectsCheckBoxBehaviour();

            // Title page and table of contents are always enabled and default to selected; only a
            // cached false unticks them.
            var printObject = new PrintObjectViewModel(null, _textAppComponent.GetText(TitlePage),
                true, TitlePage)
            {
                IsSelected = !_localPrintDialogCache.ContainsKey(TitlePage) ||
                             _localPrintDialogCache.GetKeyValue(TitlePage),
                Id = TitlePage
            };
            AdditionalPrintObjects.Add(printObject);

            var printObject2 = new PrintObjectViewModel(null,
                _textAppComponent.GetText(TableOfContent), true,
                TableOfContent)
            {
                IsSelected = !_localPrintDialogCache.ContainsKey(TableOfContent) ||
                             _localPrintDialogCache.GetKeyValue(TableOfContent),
                Id = TableOfContent
            };
            AdditionalPrintObjects.Add(printObject2);

            var desc = _textAppComponent.GetText(AuthorProperties);
            // Author properties are offered only when at least one of the solution, device or
            // project properties providers can print the roots; for example, DeviceProperties
            // alone being printable makes enabled3 true.
            var enabled3 = providers.Where(p => p.ProviderId == "SolutionProperties" ||
                                                p.ProviderId == "DeviceProperties" ||
                                                p.ProviderId == "ProjectProperties")
                .Any(p => p.CanPrint(roots));
            var printObject3 = new PrintObjectViewModel(null, desc, enabled3, AuthorProperties)
            {
                Id = AuthorProperties,
                IsSelected = _localPrintDialogCache.ContainsKey(AuthorProperties)
                    ? _localPrintDialogCache.GetKeyValue(AuthorProperties)
                    : enabled3
            };

            // When not enabled, the row is never added, so GetPrintOptions and
            // IsAuthorPropertiesSelected both find no author row and treat it as unselected.
            if (enabled3)
            {
                AdditionalPrintObjects.Add(printObject3);
            }

            SetAllAdditionalPrintObjectsCheckBoxBehaviour();
        }

        /// <summary>
        /// Enumerable.All is true on an empty list, so with no enabled rows the select-all box
        /// reads checked while IsAllPrintObjectsEnabled is false to disable it; the additional
        /// version below works the same way.
        /// </summary>
        private void SetAllPrintObjectsCheckBoxBehaviour()
        {
            var enabledPrintObjects = GetEnabledPrintObjects();

            IsAllPrintObjectsSelected = enabledPrintObjects.All(printObject => printObject.IsSelected);
            IsAllPrintObjectsEnabled = enabledPrintObjects.Any();
        }

        private void SetAllAdditionalPrintObjectsCheckBoxBehaviour()
        {
            var enabledPrintObjects = GetEnabledAdditionalPrintObjects();

            IsAllAdditionalObjectsSelected = enabledPrintObjects.All(printObject => printObject.IsSelected);
            IsAllAdditionalPrintObjectsEnabled = enabledPrintObjects.Any();
        }

        private List<PrintObjectViewModel> GetEnabledPrintObjects()
        {
            return PrintObjects.Where(printObject => printObject.IsEnabled).ToList();
        }

        private List<PrintObjectViewModel> GetEnabledAdditionalPrintObjects()
        {
            return AdditionalPrintObjects.Where(printObject => printObject.IsEnabled).ToList();
        }

        /// <summary>
        /// Each flag is true only when a row with that Id exists and is ticked; Roots is copied
        /// with ToList, so Refresh must have set it first.
        /// </summary>
        private PrintOptions GetPrintOptions() =>
            new PrintOptions(true, true)
            {
                TargetFormat = ChosenPrintFormat,
                PrintPageNumbers = true,
                AddAuthorProperties = AdditionalPrintObjects.Any(p => p.Id == AuthorProperties && p.IsSelected),
                PrintTitle = AdditionalPrintObjects.Any(p => p.Id == TitlePage && p.IsSelected),
                RootIdentifiables = Roots.ToList(),
                AddIndexPage = AdditionalPrintObjects.Any(p =>
                    p.Id == TableOfContent && p.IsSelected)
            };

        /// <summary>
        /// Both select-all commands stay available while their list has any row, enabled or not.
        /// </summary>
        private bool OnPrintObjectsSelectedCommandCanExecute()
        {
            return PrintObjects.Any();
        }

        private bool OnAdditionalPrintObjectsSelectedCommandCanExecute()
        {
            return AdditionalPrintObjects.Any();
        }

        /// <summary>
        /// Pushes the current select-all value onto each enabled row of the main list; disabled
        /// rows keep their state.
        /// </summary>
        public void OnPrintObjectsSelectedCommandExecute()
        {
            if (IsAllPrintObjectsSelected)
            {
                SetSelectedStateOfPrintObjects(true);
            }
            else
            {
                SetSelectedStateOfPrintObjects(false);
            }
        }

        public void OnAdditionalPrintObjectsSelectedCommandExecute()
        {
            if (IsAllAdditionalObjectsSelected)
            {
                SetSelectedStateOfAdditionalPrintObjects(true);
            }
            else
            {
                SetSelectedStateOfAdditionalPrintObjects(false);
            }
        }

        private void SetSelectedStateOfPrintObjects(bool selectedState)
        {
            var enabledPrintObjects = GetEnabledPrintObjects();

            foreach (var printObject in enabledPrintObjects)
            {
                printObject.IsSelected = selectedState;
            }
        }

        private void SetSelectedStateOfAdditionalPrintObjects(bool selectedState)
        {
            var enabledPrintObjects = GetEnabledAdditionalPrintObjects();

            foreach (var printObject in enabledPrintObjects)
            {
                printObject.IsSelected = selectedState;
            }
        }

        /// <summary>
        /// Creates the two select-all commands, then calls the base implementation.
        /// </summary>
        protected override void RegistCommands()
        {
            PrintObjectsSelectedCommand =
                new DelegateCommand(OnPrintObjectsSelectedCommandExecute, OnPrintObjectsSelectedCommandCanExecute);
            AdditionalPrintObjectsSelectedCommand =
                new DelegateCommand(OnAdditionalPrintObjectsSelectedCommandExecute,
                    OnAdditionalPrintObjectsSelectedCommandCanExecute);
            base.RegistCommands();
        }

        /// <summary>
        /// Only selected main rows count, whether enabled or not; additional rows alone cannot
        /// enable accept.
        /// </summary>
        protected override bool OnAcceptCommandCanExecute()
        {
            return PrintObjects != null && PrintObjects.Any(item => item.IsSelected);
        }

        protected override void OnAcceptCommandExecute()
        {
            // Runs first, so the shared caches hold this session's choices before the rest of the
            // accept path runs.
            SetGlobalCache();

            OptimizeOrderListPresenter?.ExecuteSelectedOptimizations();

            var printOptions = GetPrintOptions();
            // Runs after SetGlobalCache, so the forced ProjectProperties selection is not among
            // the values copied there; it also runs before the provider query below is built.
            EnableProjectPropertiesPrintObjectIfAuthorPropertiesIsSelected();

            // Deferred LINQ query: it is evaluated when the message consumer enumerates it, so it
            // sees row state at that moment, including a ProjectProperties row enabled above.
            var printProvider =
                PrintObjects.Where(p => p.IsSelected && p.IsEnabled).Select(item => item.Provider);

            PrintMode printMode;

            // Pdf is saved to a file (SaveFile) and every other supported format goes to the XPS
            // viewer (Print); any unlisted format throws before anything is published or the popup closes.
            switch (printOptions.TargetFormat)
            {
                case PrintFormats.Xps:
                case PrintFormats.Printer:
                case PrintFormats.Html:
                    printMode = PrintMode.Print;
                    break;
                case PrintFormats.Pdf:
                    printMode = PrintMode.SaveFile;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(
                        $"target format '{printOptions.TargetFormat}' of print is not supported.");
            }

            // Checked after ExecuteSelectedOptimizations and before the Reset that follows; for
            // example, a presenter with two optimized items sets UseOptimizeOrderListItems to
            // true.
            if (_optimizeOrderListPresenter != null && _optimizeOrderListPresenter.OptimizedOrderItems.Any())
            {
                printOptions.UseOptimizeOrderListItems = true;
            }

            OptimizeOrderListPresenter?.Reset();
            // The message carries the selected providers, the mode from the switch, the options
            // and the current solution name; the popup closes with the accept state only after
            // publishing.
            _messenger.Publish(new PrintDialogResultTechMessage(this, printProvider, printMode,
                printOptions, _solutionGraph.GetSolution().Name));
            ClosePopup(PopupCloseStates.AcceptState, null);
        }

        /// <summary>
        /// If the author-properties row is present and ticked, the ProjectProperties provider row
        /// is selected and enabled so it is printed; otherwise nothing changes.
        /// </summary>
        private void EnableProjectPropertiesPrintObjectIfAuthorPropertiesIsSelected()
        {
            if (!IsAuthorPropertiesSelected())
            {
                return;
            }

            var projectPropertiesPrintObject =
                PrintObjects.FirstOrDefault(o => o.AutomationId == "ProjectProperties");

            if (projectPropertiesPrintObject != null)
            {
                projectPropertiesPrintObject.IsSelected = true;
                projectPropertiesPrintObject.IsEnabled = true;
            }
        }

        private bool IsAuthorPropertiesSelected()
        {
            var authorPropertiesSelected =
                AdditionalPrintObjects.FirstOrDefault(o => o.Id == AuthorProperties);

            return authorPropertiesSelected != null && authorPropertiesSelected.IsSelected;
        }

        /// <summary>
        /// Prepares the dialog for one showing. An explicit root from
        /// PrintMessageAdditionalInformation takes priority, and without one the roots come from
        /// the current state machines. A bare PrintMode sets the mode, and anything else falls back
        /// to Print.
        /// </summary>
        public void Refresh(object additionalInformation, string callingAppModule)
        {
            // Cleared so that a root from an earlier Refresh is not reused when this call supplies
            // none.
            Roots = null;

            if (additionalInformation is PrintMessageAdditionalInformation printMessageAdditionalInformation)
            {
                Mode = printMessageAdditionalInformation.Mode;

                if (printMessageAdditionalInformation.Root != null)
                {
                    Roots = PrintingHelper
                        .CreatePrintingObjects(_solutionGraph,
                            new List<Identifiable> {printMessageAdditionalInformation.Root},
                            _projectTreeSortChildrenService)
                        .ToList();
                }
            }
            else
            {
                if (additionalInformation is PrintMode mode)
                {
                    Mode = mode;
                }
                else
                {
                    Mode = PrintMode.Print;
                }
            }

            // Reached when there was no PrintMessageAdditionalInformation or when its Root was
            // null.
            if (Roots == null)
            {
                Roots =
                    PrintingHelper
                        .GetPrintingIdentifiables(_solutionGraph, _stateMachineClientBusiness,
                            _stateMachineClientApplication, _projectTreeSortChildrenService)
                        .ToList();
            }

            // Must follow the Mode assignment, because the default format depends on Mode, and
            // must precede CreatePrintObjects, which reads the reloaded local cache and appends to
            // the cleared lists.
            ResetFields();

            CreatePrintObjects(Roots);

            // CreatePrintObjects always adds the title-page and table-of-contents rows, so this is
            // true after every Refresh.
            ShowAdditionalAuthor = AdditionalPrintObjects.Any();
        }

        public List<Identifiable> Roots
        {
            get;
            set;
        }

        private void ResetFields()
        {
            // The shared caches are copied into the local ones first, so the format lookup below
            // and the later row creation see earlier accepted choices.
            SetLocalCache();
            OptimizeOrderListVisibility = Visibility.Collapsed;
            PrintViewVisibility = Visibility.Visible;

            if (_localPrintFormatCache.ContainsKey(PrintFormat))
            {
                ChosenPrintFormat = _localPrintFormatCache.GetKeyValue(PrintFormat);
            }
            else
            {
                // Default when no format was cached: Print mode starts at Pdf and any other mode
                // at Xps. This goes through the setter, so the default is also written to the
                // local cache if it differs from the current value.
                ChosenPrintFormat = Mode == PrintMode.Print ? PrintFormats.Pdf : PrintFormats.Xps;
            }

            _printObjects = null;
            AdditionalPrintObjects?.Clear();
        }

        /// <summary>
        /// Copies every shared entry into the local caches; local entries whose keys are absent
        /// from the shared caches are kept.
        /// </summary>
        private void SetLocalCache()
        {
            foreach (var key in _printFormatCache.CacheKeys)
            {
                _localPrintFormatCache.Add(key, _printFormatCache.GetKeyValue(key));
            }

            foreach (var key in _printDialogCache.CacheKeys)
            {
                _localPrintDialogCache.Add(key, _printDialogCache.GetKeyValue(key));
            }
        }

        /// <summary>
        /// Mirrors the local caches into the shared ones key by key, removing a differing shared
        /// entry before adding; shared keys missing locally are left as they are.
        /// </summary>
        private void SetGlobalCache()
        {
            foreach (var key in _localPrintFormatCache.CacheKeys)
            {
                if (_printFormatCache.ContainsKey(key))
                {
                    if (_printFormatCache.GetKeyValue(key) != _localPrintFormatCache.GetKeyValue(key))
                    {
                        _printFormatCache.RemoveValue(key);
                    }
                }

                _printFormatCache.Add(key, _localPrintFormatCache.GetKeyValue(key));
            }

            foreach (var key in _localPrintDialogCache.CacheKeys)
            {
                if (_printDialogCache.ContainsKey(key))
                {
                    if (_printDialogCache.GetKeyValue(key) != _localPrintDialogCache.GetKeyValue(key))
                    {
                        _printDialogCache.RemoveValue(key);
                    }
                }

                _printDialogCache.Add(key, _localPrintDialogCache.GetKeyValue(key));
            }
        }
    }
}
