/*
 * Shows the outcome of a migration rules run for a given set of source items: the candidates whose
 * source is among those items, plus the selected candidate's device name, module width, device
 * type, constraint violations and an asynchronously fetched total price. Refresh publishes that
 * the migration finished, rebuilds the candidate list from the rules engine and selects the first
 * candidate. Setting SelectedMigrationResult then restarts the price query and rebuilds the two
 * summary areas, devices first and warnings last. Violation-based properties are recomputed on
 * every read from the engine's current violations. The commercial service is resolved once in the
 * constructor and may be null, in which case no price is requested.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.Services;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Product.MigrationWizard.Core;
using Cyravex.SelectionTool.Product.MigrationWizard.ViewModels.Details;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;
using Microsoft.Practices.Prism.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels
{
    public class MigrationResultViewModel : MigrationAreaViewModelBase
    {
        /// <summary>
        /// These are text ids assigned to PriceMessage, not display text; PriceMessage is null only
        /// after a price arrived with every article priced.
        /// </summary>
        public const string CalculatingPriceTextId = "Migration.Result.CalculatingPrices";
        public const string IncompletePriceTextId = "Migration.Result.PricesIncomplete";
        public const string TotalPriceUnvailableTextId = "Migration.Result.PriceNotAvailable";

        private ICommercialService _commercialService;
        /// <summary>
        /// Candidates are kept only when their Source is one of these items, and the same items are
        /// passed on when the finished migration is published.
        /// </summary>
        private Identifiable[] _identifiables;
        private RulesEngine _migrationEngine;
        private ObservableCollection<MigrationCandidate> _migrationResults;
        private MigrationWizardModel _migrationWizardModel;
        private string _priceMessage;
        private MigrationCandidate _selectedMigrationResult;
        private SummaryDetailsViewModelBase _selectedSummaryDetails;
        private ObservableCollection<SummaryDetailsViewModelBase> _summaryDetailAreas;
        private string _totalPrice;

        /// <summary>
        /// With no identifiables given, params yields an empty array, so Refresh then lists no
        /// candidates.
        /// </summary>
        public MigrationResultViewModel(RulesEngine migrationEngine, MigrationWizardModel migrationWizardModel, params Identifiable[] identifiables)
        {
            _migrationEngine = migrationEngine;
            _identifiables = identifiables;
            _migrationWizardModel = migrationWizardModel;
            IsEnabled = true;
            RegistServices();
            WarningsClickedCommand = new DelegateCommand(OnWarningsClicked);
        }

        /// <summary>
        /// RuleType is compared as an exact, case-sensitive string, and each read re-filters the
        /// engine's violations.
        /// </summary>
        public bool HasErrors => RuleConstraintViolations != null && RuleConstraintViolations.Any(rcv => rcv.RuleType == "Error");

        /// <summary>
        /// False whenever any error exists, so HasErrors and HasWarnings are never both true.
        /// </summary>
        public bool HasWarnings => RuleConstraintViolations != null && RuleConstraintViolations.Any(rcv => rcv.RuleType == "Warning") && !HasErrors;

        /// <summary>
        /// False when the service locator supplied no commercial service; this flag decides whether
        /// a price query is made at all.
        /// </summary>
        public bool IsMember => _commercialService != null && _commercialService.IsMember();

        /// <summary>
        /// Created lazily and only ever cleared, not replaced, so bindings keep the same instance;
        /// after Dispose a read creates a new empty collection.
        /// </summary>
        public ObservableCollection<MigrationCandidate> MigrationResults => _migrationResults ?? (_migrationResults = new ObservableCollection<MigrationCandidate>());

        public string PriceMessage
        {
            get => _priceMessage;
            set
            {
                _priceMessage = value;
                RaisePropertyChanged(nameof(PriceMessage));
            }
        }

        /// <summary>
        /// Null without a selection; otherwise a lazy query over the engine's live violations, so
        /// each enumeration reflects the engine's state at that moment.
        /// </summary>
        public IEnumerable<RuleConstraintViolation> RuleConstraintViolations
        {
            get
            {
                if (SelectedMigrationResult == null)
                {
                    return null;
                }

                var devices = SelectedMigrationResult.SolutionGraph.GetIdentifiables<Device>();
                return ConstraintsForCandidateDevicesWithModules(SelectedMigrationResult.SolutionGraph, devices);
            }
        }

        /// <summary>
        /// The getter and setter both act only on the first device in the selected candidate's
        /// graph.
        /// </summary>
        public string SelectedMigrationName
        {
            get
            {
                if (SelectedMigrationResult == null)
                {
                    return null;
                }

                var device = SelectedMigrationResult.SolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
                return device != null ? ((GraphElement)device).Name : null;
            }
            set
            {
                // Null, empty and whitespace-only names are ignored; a name such as "  Drive 1 "
                // is stored as "Drive 1".
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                var name = value.Trim();
                if (string.IsNullOrEmpty(name) || SelectedMigrationResult == null)
                {
                    return;
                }

                var device = SelectedMigrationResult.SolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
                if (device == null)
                {
                    return;
                }

                ((GraphElement)device).Name = name;
                RaisePropertyChanged(nameof(SelectedMigrationName));
            }
        }

        /// <summary>
        /// There is no equality check, so assigning the same candidate again restarts the price
        /// query and rebuilds the summary areas.
        /// </summary>
        public MigrationCandidate SelectedMigrationResult
        {
            get => _selectedMigrationResult;
            set
            {
                _selectedMigrationResult = value;
                // Prices and summary areas are refreshed before the change notifications, so
                // bindings read the new state.
                RefreshMigrationProperties();
                RefreshSummaryAreas();
                RaisePropertyChanged(nameof(SelectedMigrationResult));
                RaisePropertyChanged(nameof(SelectedMigrationName));
                RaisePropertyChanged(nameof(RuleConstraintViolations));
                RaisePropertyChanged(nameof(SelectedMigrationWidth));
                RaisePropertyChanged(nameof(TargetDeviceType));
            }
        }

        /// <summary>
        /// Empty string when nothing is selected, the locator returns null or the graph has no
        /// device; otherwise the modules width is converted to millimetres and suffixed with " mm".
        /// </summary>
        public string SelectedMigrationWidth
        {
            get
            {
                if (SelectedMigrationResult?.SolutionGraph == null)
                {
                    return string.Empty;
                }

                var calculationServiceLocator = ServiceLocator.Current.GetInstance<ICalculationServiceLocator>();
                if (calculationServiceLocator == null)
                {
                    return string.Empty;
                }

                var device = SelectedMigrationResult.SolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
                if (device == null)
                {
                    return string.Empty;
                }

                return CalculationHelper.CalculateDimensionModulesWidth(device, SelectedMigrationResult.SolutionGraph, _migrationWizardModel.ProductService)
                           .ValueWithUnit.AsUnit(Unit.MilliMeter).AsDisplayValue((CultureInfo)null, false) + " mm";
            }
        }

        /// <summary>
        /// The violation-based properties have no setters, so they are re-raised here, which
        /// happens each time RefreshSummaryAreas selects its first area.
        /// </summary>
        public SummaryDetailsViewModelBase SelectedSummaryDetails
        {
            get => _selectedSummaryDetails;
            set
            {
                if (Equals(value, _selectedSummaryDetails))
                {
                    return;
                }

                _selectedSummaryDetails = value;
                RaisePropertyChanged(nameof(SelectedSummaryDetails));
                RaisePropertyChanged(nameof(HasErrors));
                RaisePropertyChanged(nameof(HasWarnings));
                RaisePropertyChanged(nameof(WarningsCount));
            }
        }

        /// <summary>
        /// The wizard's own graph, as opposed to SelectedMigrationResult.SolutionGraph, which the
        /// other properties read.
        /// </summary>
        protected ISolutionGraph SolutionGraph => _migrationWizardModel.SolutionGraph;

        public ObservableCollection<SummaryDetailsViewModelBase> SummaryDetailAreas
        {
            get => _summaryDetailAreas;
            set
            {
                if (Equals(value, _summaryDetailAreas))
                {
                    return;
                }

                _summaryDetailAreas = value;
                RaisePropertyChanged(nameof(SummaryDetailAreas));
            }
        }

        /// <summary>
        /// Unlike the name and width, this uses First, so it expects the selected graph to contain
        /// at least one device.
        /// </summary>
        public string TargetDeviceType
        {
            get
            {
                if (SelectedMigrationResult?.SolutionGraph == null)
                {
                    return string.Empty;
                }

                var culture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
                return ((IBaseProductService)_migrationWizardModel.ProductService).GetIdText(SelectedMigrationResult.SolutionGraph.GetIdentifiables<Device>().First().DeviceTypeId, culture, false);
            }
        }

        public string TotalPrice
        {
            get => _totalPrice;
            set
            {
                _totalPrice = value;
                RaisePropertyChanged(nameof(TotalPrice));
            }
        }

        public DelegateCommand WarningsClickedCommand { get; set; }

        /// <summary>
        /// Counts every violation of the selected candidate, errors included; 0 when nothing is
        /// selected.
        /// </summary>
        public int WarningsCount => RuleConstraintViolations?.Count() ?? 0;

        /// <summary>
        /// Gathers the modules of each candidate device plus the devices themselves, then keeps the
        /// engine violations whose Object is one of them by reference. Example: one device with
        /// modules A and B, and violations on A and on an unrelated device, gives one violation.
        /// The gathered sequence is lazy and is re-enumerated for every violation.
        /// </summary>
        private IEnumerable<RuleConstraintViolation> ConstraintsForCandidateDevicesWithModules(ISolutionGraph solutionGraph, IEnumerable<Device> candidateDevices)
        {
            var modulesAndDevices = candidateDevices
                .SelectMany(dev => dev.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false))
                .Concat<Identifiable>(candidateDevices.OfType<Identifiable>());

            return _migrationEngine.ConstraintViolations.Where(cv => modulesAndDevices.Any(id => ReferenceEquals(id, cv.Object)));
        }

        /// <summary>
        /// Clearing _selectedMigrationResult also makes any pending price callback be ignored,
        /// because the candidate it captured no longer matches.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _migrationEngine = null;
            _identifiables = null;
            _migrationResults = null;
            _selectedMigrationResult = null;
            _migrationWizardModel = null;
            _commercialService = null;
            _totalPrice = null;
            _priceMessage = null;
        }

        /// <summary>
        /// Runs when the asynchronous price query answers, only while the candidate it was requested
        /// for is still selected.
        /// </summary>
        private void OnCommercialDataCallback(IEnumerable<CommercialData> commercialData, IEnumerable<Article> articles)
        {
            // TotalPrice was already cleared when the request was made, so on the no-data path it
            // stays null.
            PriceMessage = null;

            if (commercialData == null || !commercialData.Any())
            {
                PriceMessage = TotalPriceUnvailableTextId;
                return;
            }

            // Entries are grouped by Mlfb, and each group is priced by its first entry at a
            // quantity equal to the group size; three entries with the same Mlfb give that entry's
            // price for quantity 3.
            var totalPrice = commercialData.GroupBy(c => c.Mlfb).Sum(g => g.First().GetPrice(g.Count()));
            // The currency is taken from the first entry only.
            TotalPrice = CurrencyHelper.GetDisplayedPrize(commercialData.First().Currency, totalPrice, false, false, false);

            // Compares entry counts, not distinct Mlfbs, with the articles sent in the request.
            if (commercialData.Count() != articles.Count())
            {
                PriceMessage = IncompletePriceTextId;
            }
        }

        private void OnWarningsClicked()
        {
            // Relies on the warning area being built last in RefreshSummaryAreas; without a
            // selection SummaryDetailAreas is null.
            SelectedSummaryDetails = SummaryDetailAreas.Last();
        }

        private void PublishMigrationStatus()
        {
            _migrationWizardModel.PublishMigrationFinish(_identifiables);
        }

        /// <summary>
        /// Rebuilding the results sets the selection, which already rebuilds the summary areas;
        /// they are then rebuilt once more.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            PublishMigrationStatus();
            RefreshMigrationResults();
            RefreshSummaryAreas();
        }

        private void RefreshMigrationProperties()
        {
            if (SelectedMigrationResult == null)
            {
                return;
            }

            // For non-members, or when the graph has no articles, PriceMessage stays at the
            // calculating text id and TotalPrice stays null.
            TotalPrice = null;
            PriceMessage = CalculatingPriceTextId;

            if (IsMember)
            {
                var articles = new List<Article>();
                var solutionGraph = SelectedMigrationResult.SolutionGraph;
                if (solutionGraph != null)
                {
                    articles.AddRange(solutionGraph.GetIdentifiables<Article>());
                }

                if (articles.Any())
                {
                    // The candidate is captured so that an answer arriving after the user picked
                    // another candidate is dropped; the article list is captured for the
                    // completeness check.
                    var candidate = SelectedMigrationResult;
                    // Every article's Mlfb is sent, duplicates included, which the grouping in the
                    // callback depends on.
                    _commercialService.GetCommercialDataAsync(articles.Select(art => art.Mlfb), commercialData =>
                    {
                        if (ReferenceEquals(candidate, _selectedMigrationResult))
                        {
                            OnCommercialDataCallback(commercialData, articles);
                        }
                    }, null, null);
                }
            }

            // IsMember has no setter, so its notification is raised here.
            RaisePropertyChanged(nameof(IsMember));
        }

        private void RefreshMigrationResults()
        {
            MigrationResults.Clear();

            // If no candidates come back, the method returns before the selection is reassigned,
            // so the previous selection is kept while the list is empty.
            var candidates = MigrationRuleHelper.GetMigrationCandidates((IRulesEngine)_migrationEngine);
            if (candidates == null)
            {
                return;
            }

            foreach (var candidate in candidates)
            {
                // Contains uses the default equality of the source items.
                if (_identifiables.Contains(candidate.Source))
                {
                    MigrationResults.Add(candidate);
                }
            }

            // Null when no candidate matched, which makes the setter clear the summary areas.
            SelectedMigrationResult = MigrationResults.FirstOrDefault();
        }

        private void RefreshSummaryAreas()
        {
            if (SelectedMigrationResult == null)
            {
                SummaryDetailAreas = null;
                SelectedSummaryDetails = null;
                return;
            }

            // The device area comes first and is selected; the warning area must stay last for
            // OnWarningsClicked. Both areas are refreshed after they are assigned.
            var devices = SelectedMigrationResult.SolutionGraph.GetIdentifiables<Device>();
            SummaryDetailAreas = new ObservableCollection<SummaryDetailsViewModelBase>
            {
                new SummaryDeviceDetailsViewModel(_migrationWizardModel, SelectedMigrationResult.SolutionGraph, devices),
                new SummaryWarningDetailsViewModel(_migrationWizardModel, RuleConstraintViolations)
            };
            SelectedSummaryDetails = SummaryDetailAreas.First();
            SummaryDetailAreas.ForEach(area => area.Refresh());
        }

        private void RegistServices()
        {
            _commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
            if (_commercialService == null)
            {
                // Only logs; the view model keeps working, and IsMember then stays false.
                GLog.Warning(this, new MigrationWizardException("commercial service is not set at service locator"));
            }
        }
    }
}
