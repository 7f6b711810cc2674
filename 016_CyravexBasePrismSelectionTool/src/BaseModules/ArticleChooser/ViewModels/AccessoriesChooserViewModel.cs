/*
 * Drives the accessory selection step for a set of main article identifiers. Refresh builds one
 * AccessoryTypeItem from them, either on a worker task or inline depending on
 * _metaInfos.LoadAsync. It then fills AccessoriesGroups with one AccessoryGroupViewModel per group
 * and picks the initially selected group. Earlier choices are restored from graph paths stored on
 * the modules plugged into the slots or, when none exist, through the reader's Restore with a
 * cached choice. The AccessoryTypeItem is the shared state that group switches, the summary area
 * flag and the selected articles and graph path values all read or change.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Tasks;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;

    /// <summary>
    ///     Stellt die Datenstruktur bereit, von der die ViewControls die Daten abrufen, die sie für eine übersichtliche und
    ///     klare Darstellung benötigen.
    /// </summary>
    public class AccessoriesChooserViewModel : ViewModelBase, IAccessorySelector
    {
        /// <summary>
        /// Article identifiers that Refresh turns into the accessory type item;
        /// GetAccessoryTypeItem skips empty and repeated entries.
        /// </summary>
        private readonly IEnumerable<string> _mainArticleMlfbs;
        /// <summary>
        /// Supplies the services, solution graph, slots, graph path values and load options that
        /// the initialisation reads.
        /// </summary>
        private readonly ArticleChooserMetaInfos _metaInfos;

        /// <summary>
        /// Created lazily by AccessoriesGroups and only appended to during initialisation; Reset is
        /// what empties it.
        /// </summary>
        private ObservableCollection<AccessoryGroupViewModel> _accessoriesGroups;
        private bool _createAccessoryChoiceRunning;
        private string _infoTextId;
        private bool _isSummaryAreaSelected;

        /// <summary>
        /// Raised after a successful initialisation, a group switch, the summary area being chosen,
        /// or an option change while a group is selected.
        /// </summary>
        public event Action SelectionChanged;

        /// <summary>
        /// Raised only when initialisation found no usable accessory type item; a successful
        /// initialisation raises SelectionChanged instead.
        /// </summary>
        public event Action Finished;

        /// <summary>
        /// Identifiers written to InfoTextId: the first when the accessory type has no groups, the
        /// second when the main articles do not share exactly one accessory type.
        /// </summary>
        public const string EmptyAccessoriesTypes = "MDC.AccessoriesChooser.EmptyTypes";
        public const string NoSameAccessoriesTypesFound = "MDC.AccessoriesChooser.NoSameAccessories";

        /// <summary>
        /// Only stores its inputs and creates the command; nothing is loaded until Refresh is
        /// called.
        /// </summary>
        public AccessoriesChooserViewModel(IEnumerable<string> mainArticleMlfbs, ArticleChooserMetaInfos metaInfos)
        {
            _mainArticleMlfbs = mainArticleMlfbs;
            _metaInfos = metaInfos;
            SelectGroupCommand =
                new DelegateCommand<AccessoryGroupViewModel>(OnSelectGroupCommandExecute, OnSelectGroupCommandCanExecute);
        }

        #region Properties

        public ObservableCollection<AccessoryGroupViewModel> AccessoriesGroups
        {
            get { return _accessoriesGroups ?? (_accessoriesGroups = new ObservableCollection<AccessoryGroupViewModel>()); }
        }

        public bool AccessoriesGroupsVisible => _metaInfos.AccessoriesGroupsVisible;

        public string AccessoryType => AccessoryTypeItem?.AccessoryType;

        public AccessoryTypeItem AccessoryTypeItem { get; set; }

        /// <summary>
        /// True while Refresh builds the choice; it is set back to false on both the success path
        /// and the no-item path, before the event is raised.
        /// </summary>
        public bool CreateAccessoryChoiceRunning
        {
            get => _createAccessoryChoiceRunning;
            set
            {
                _createAccessoryChoiceRunning = value;
                OnPropertyChanged(nameof(CreateAccessoryChoiceRunning));
            }
        }

        public string InfoTextId
        {
            get => _infoTextId;
            set
            {
                _infoTextId = value;
                OnPropertyChanged(nameof(InfoTextId));
            }
        }

        /// <summary>
        /// Setting true clears the group on AccessoryTypeItem and raises SelectionChanged, so
        /// AccessoryTypeItem must already exist; setting false only notifies and leaves the current
        /// group untouched.
        /// </summary>
        public bool IsSummaryAreaSelected
        {
            get => _isSummaryAreaSelected;
            set
            {
                _isSummaryAreaSelected = value;
                OnPropertyChanged(nameof(IsSummaryAreaSelected));
                if (_isSummaryAreaSelected)
                {
                    AccessoryTypeItem.SwitchAccessoryGroup(null);
                    OnPropertyChanged(nameof(SelectedAccessoryGroup));
                    RaiseSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Empty until an accessory type item exists; afterwards whatever the item's GetArticles
        /// returns.
        /// </summary>
        public IEnumerable<string> SelectedAccessories
        {
            get
            {
                return AccessoryTypeItem == null
                    ? Enumerable.Empty<string>()
                    : AccessoryTypeItem.GetArticles();
            }
        }

        /// <summary>
        /// Maps the group held by AccessoryTypeItem back to its view model; null when no group is
        /// active or none matches. AccessoryTypeItem is read without a null check, so this needs an
        /// initialised item.
        /// </summary>
        public AccessoryGroupViewModel SelectedAccessoryGroup
        {
            get
            {
                return AccessoriesGroups.FirstOrDefault(a => a.AccessoryGroup ==
                                                             AccessoryTypeItem.SelectedAccessoryGroup);
            }
            // The item is switched first so that the getter, used for Refresh and the summary
            // flag, already sees the new group. Example: assigning null switches to no group, the
            // getter yields null, and IsSummaryAreaSelected becomes true, which switches to null
            // again and raises SelectionChanged a second time.
            set
            {
                var accessoryGroup = value?.AccessoryGroup;
                AccessoryTypeItem.SwitchAccessoryGroup(accessoryGroup);
                SelectedAccessoryGroup?.Refresh();
                OnPropertyChanged(nameof(SelectedAccessoryGroup));
                RaiseSelectionChanged();
                IsSummaryAreaSelected = SelectedAccessoryGroup == null;
            }
        }

        /// <summary>
        /// Empty until an accessory type item exists; otherwise read from the item's reader.
        /// </summary>
        public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> SelectedGraphPathValues
        {
            get
            {
                return AccessoryTypeItem == null
                    ? Enumerable.Empty<KeyValuePair<string, IScalarTypeDictionary<string, object>>>()
                    : AccessoryTypeItem.AccessoryTypeReader.GetGraphPathValues();
            }
        }

        /// <summary>
        /// Executing it assigns the passed group to SelectedAccessoryGroup; its can-execute check
        /// always returns true.
        /// </summary>
        public DelegateCommand<AccessoryGroupViewModel> SelectGroupCommand { get; }

        #endregion

        /// <summary>
        ///     Definiert die viewmodelbasierenden Informationen des Zubehörauswahlbereichs.
        /// </summary>
        /// <param name="accessoryTypeItem"></param>
        private void DefineAccessoriesChooserArea(AccessoryTypeItem accessoryTypeItem)
        {
            // An item without an accessory type leaves the view model unchanged, AccessoryTypeItem
            // included.
            if (string.IsNullOrEmpty(accessoryTypeItem?.AccessoryType))
            {
                return;
            }

            // The item is stored and subscribed before the groups check, so the subscription stays
            // even when the method stops at EmptyAccessoriesTypes; Reset removes it.
            AccessoryTypeItem = accessoryTypeItem;
            AccessoryTypeItem.OptionChanged += OnAccessoryOptionChanged;

            if (AccessoryTypeItem.AccessoryGroups == null)
            {
                InfoTextId = EmptyAccessoriesTypes;
                return;
            }

            // Cached choice for this accessory type and device type, used only by the fallback
            // Restore further down.
            var existingAccessoryChoice =
                _metaInfos.AccessoryTypeService.GetExistingAccessoryChoice(AccessoryTypeItem.AccessoryType,
                    _metaInfos.DeviceTypeId);

            // defines whether the accessories choice should be stored in the module model and reused
            if (_metaInfos.ProductService
                .GetPropertyValueById(AccessoryTypeItem.AccessoryType, "DontCacheAccessoriesSelection", false)
                .AsBool()) existingAccessoryChoice = null;

            // Graph paths stored on the plugged modules take precedence: when any are found they
            // are applied to the item and the Restore below is skipped. This call throws when the
            // slots disagree, as GetGraphPathValues shows.
            var existAccessoryGraphPathValues = SetAccessoryTypeItemsGraphPathValues();

            // Wenn der Graph eingeschränkt werden darf, dann tue dies!
            FilterAccessoriesTypeGraph();

            // Fallback restore from the solution graph, the first slot (or null) and the cached
            // choice, which may have been discarded above.
            if (!existAccessoryGraphPathValues)
            {
                AccessoryTypeItem.AccessoryTypeReader.Restore(_metaInfos.SolutionGraph, _metaInfos.Slots?.FirstOrDefault(),
                    AccessoryTypeItem, existingAccessoryChoice);
            }

            // Groups are appended, not replaced, so a second Refresh without Reset in between
            // would list every group twice.
            foreach (var item in AccessoryTypeItem.AccessoryGroups)
            {
                AccessoriesGroups.Add(new AccessoryGroupViewModel(AccessoryTypeItem, item,
                    _metaInfos.AccessoryTypeService,
                    _metaInfos.ConfigurationWizardService, _metaInfos.LocaleAppComponent));
            }

            // Assigning runs the setter; when the service marks no group as selected the value is
            // null and the summary area becomes selected.
            SelectedAccessoryGroup = AccessoriesGroups.FirstOrDefault(item =>
                _metaInfos.AccessoryTypeService.IsSelectedAccessoryGroup(item.AccessoryGroup));
        }

        /// <summary>
        ///     Um genau diejenigen Zubehörtypen angeben zu können, die in Frage kommen, ohne die übergeordneten
        ///     Artikelninformationen überflüssig im AccessoryType-Rootknoten vorhalten zu müssen, wird der AccessoryType-Graph
        ///     hier eingeschränkt.
        ///     Warum also nicht einfach immer nur den AccessoryType-Rootknoten verwenden? Weil die Artikelkodierung nicht immer
        ///     nur auf
        ///     eine Stelle schaut. Es reicht u.U. nicht aus nur den AccessoryType-Rootknoten als Zubehörauswahlgrundlage zu
        ///     nehmen. Daher auch je nach Anwendungsfall die feinere Definition über die Bildung
        ///     von Subknoten im Sinne eines spezialisierten CT_MLFB-Graphen.
        /// </summary>
        private void FilterAccessoriesTypeGraph()
        {
            // Without any slot the graph stays unfiltered; otherwise only the first slot and its
            // device are used and further slots are ignored.
            if (_metaInfos.Slots == null ||
                _metaInfos.Slots.Any() == false)
            {
                return;
            }

            var slot = _metaInfos.Slots.First();
            var device = _metaInfos.SolutionGraph.GetDevice(slot);
            AccessoryTypeItem.Filter(device, slot);
        }

        /// <summary>
        ///     Holt das Accessory-Type-Objekt gemäß der angegebenen Mlfb und erstellt daraus ein <see cref="AccessoryTypeItem" />.
        /// </summary>
        private AccessoryTypeItem GetAccessoryTypeItem(IEnumerable<string> mlfbs)
        {
            // Builds one item per distinct, non-empty identifier whose reader is valid;
            // identifiers with an invalid reader are dropped without notice.
            var accessoryTypeItemList = new List<AccessoryTypeItem>();
            foreach (var mlfb in mlfbs.Where(item => !string.IsNullOrEmpty(item)).Distinct())
            {
                // When InputOptions is present, the reader overload that takes them is used.
                var accessoryTypeReader = _metaInfos.InputOptions == null
                    ? _metaInfos.AccessoryTypeService.GetAccessoryTypeReader(mlfb)
                    : _metaInfos.AccessoryTypeService.GetAccessoryTypeReader(mlfb, _metaInfos.InputOptions);

                if (accessoryTypeReader.IsValid)
                {
                    // Graph path values from the meta infos are pushed into each reader before an
                    // item wraps it.
                    if (_metaInfos.GraphPathValues?.Any() == true)
                    {
                        accessoryTypeReader.SetGraphPathValues(_metaInfos.GraphPathValues);
                    }

                    accessoryTypeItemList.Add(new AccessoryTypeItem(_metaInfos.AccessoryTypeService,
                        _metaInfos.ConfigurationWizardService, _metaInfos.ProductService, _metaInfos.SolutionGraph,
                        _metaInfos.LocaleAppComponent,
                        accessoryTypeReader));
                }
            }

            // Exactly one accessory type across all items is required. Example: two identifiers
            // both yielding type X pass; types X and Y give a count of 2, and no valid reader
            // gives 0, both returning null with NoSameAccessoriesTypesFound set.
            if (accessoryTypeItemList.Select(a => a.AccessoryType).Distinct().Count() != 1)
            {
                // display an info that no similar accessories type could be found
                InfoTextId = NoSameAccessoriesTypesFound;
                return null;
            }

            // All items share one type here, so only the last item is returned and the others are
            // dropped.
            return accessoryTypeItemList.LastOrDefault();
        }

        /// <summary>
        ///     Get the graph path values refered to a specific solutiongraph for future initialization of the accessory choice.
        /// </summary>
        /// <returns>The graph path values.</returns>
        private IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValues()
        {
            // Unter Umständen wurde noch keine Leiterkarte o.Ä. existentes in den Steckplatz gesteckt
            if (_metaInfos.Slots == null)
            {
                return new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();
            }

            // Materialised once because the slots are read both for the first slot and in the
            // loop.
            var slots = _metaInfos.Slots.ToList();

            var graphPathValuesList = new List<IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>>>();
            var serializedGraphPaths = new List<string>();
            // The first slot's plugged module sets the reference accessory type; a missing slot or
            // module yields an empty result.
            var slot = slots.FirstOrDefault();

            if (slot == null)
            {
                return new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();
            }

            var associatedArticle = slot.PluggedModule(_metaInfos.SolutionGraph);

            if (associatedArticle == null)
            {
                return new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();
            }

            // Reference value that the accessory type of every other plugged module is compared
            // with.
            var accTypeValue = _metaInfos.ProductService.GetArticlePropertyValue(associatedArticle.Mlfb, "AccessoryType");

            // Collects one graph path per slot whose module has an accessory type; slots without a
            // module, a type or a stored path are skipped.
            foreach (var selectedArticleSlot in slots)
            {
                if (null == selectedArticleSlot)
                {
                    continue;
                }

                var selectedArticle = selectedArticleSlot.PluggedModule(_metaInfos.SolutionGraph);

                if (null == selectedArticle)
                {
                    continue;
                }

                var deviceAccTypeValue =
                    _metaInfos.ProductService.GetArticlePropertyValue(selectedArticle.Mlfb, "AccessoryType");

                if (deviceAccTypeValue.IsNull)
                {
                    continue;
                }

                // A module with a different accessory type aborts the whole lookup with an
                // exception instead of being skipped.
                if (accTypeValue != deviceAccTypeValue)
                {
                    throw new Exception("Warnung ausgeben");
                }

                // The module keeps its accessory graph path in a property whose name is the
                // accessory type value itself.
                var selectedAccGraphPath =
                    selectedArticle.GetProperty(deviceAccTypeValue.AsString(null)) as string;

                if (string.IsNullOrEmpty(selectedAccGraphPath))
                {
                    continue;
                }

                // Decoded and raw forms are kept in parallel lists; the raw strings are what the
                // check below compares.
                var deserializedGraphPathValues = new GraphPathSerializer().Deserialize(selectedAccGraphPath);
                graphPathValuesList.Add(deserializedGraphPathValues);
                serializedGraphPaths.Add(selectedAccGraphPath);
            }

            // Compares the stored serialized paths by content; differing paths abort with an
            // exception.
            if (serializedGraphPaths.Any(graphPath => serializedGraphPaths.First() != graphPath))
            {
                throw new Exception("Warnung ausgeben");
            }

            // Example: stored paths "p", "p" and one empty path give the decoded form of "p"; no
            // stored path at all gives an empty list.
            return graphPathValuesList.Any()
                ? graphPathValuesList.First()
                : new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();
        }

        /// <summary>
        ///     Holt die asynchron holten Zuberhörinformationen aus dem SolutionGraph heraus, um die Zuberhöransteuerung neu zu
        ///     initialisieren.
        /// </summary>
        private void InitAccessoriesChooserAsync()
        {
            // Only GetAccessoryTypeItem runs on the worker task. DefineAccessoriesChooserArea and
            // the events run in the continuation on the calling thread's synchronization context,
            // so Refresh needs a thread that has one, or FromCurrentSynchronizationContext throws.
            CreateAccessoryChoiceRunning = true;

            Task.Factory.StartNew(() => GetAccessoryTypeItem(_mainArticleMlfbs)).ExceptionHandler(this)
                .ContinueWith(taskResult =>
                    {
                        // Same branching as InitAccessoriesChooserSync: Finished on a null item,
                        // otherwise define the area and raise SelectionChanged.
                        if (taskResult?.Result == null)
                        {
                            CreateAccessoryChoiceRunning = false;
                            RaiseFinished();
                        }
                        else
                        {
                            DefineAccessoriesChooserArea(taskResult.Result);
                            CreateAccessoryChoiceRunning = false;

                            RaiseSelectionChanged();
                        }
                    },
                    TaskScheduler.FromCurrentSynchronizationContext()).ExceptionHandler(this);
        }

        /// <summary>
        ///     Holt die synchron geholten Zuberhörinformationen aus dem SolutionGraph heraus, um die Zuberhöransteuerung neu zu
        ///     initialisieren.
        /// </summary>
        private void InitAccessoriesChooserSync()
        {
            // Same sequence as the async variant, but all on the calling thread, so the view model
            // is fully built when Refresh returns.
            CreateAccessoryChoiceRunning = true;
            var accessoryTypeItem = GetAccessoryTypeItem(_mainArticleMlfbs);

            if (accessoryTypeItem == null)
            {
                CreateAccessoryChoiceRunning = false;
                RaiseFinished();
            }
            else
            {
                DefineAccessoriesChooserArea(accessoryTypeItem);
                CreateAccessoryChoiceRunning = false;
                RaiseSelectionChanged();
            }
        }

        /// <summary>
        /// Forwards option changes only to the selected group view model; with no group selected,
        /// SelectionChanged is not raised either.
        /// </summary>
        private void OnAccessoryOptionChanged(IBusinessObject accessoryValue)
        {
            if (accessoryValue == null)
            {
                return;
            }

            if (SelectedAccessoryGroup == null)
            {
                return;
            }

            SelectedAccessoryGroup.UpdateAccessoriesStructure(accessoryValue);
            RaiseSelectionChanged();
        }

        private static bool OnSelectGroupCommandCanExecute(AccessoryGroupViewModel accessoryGroup)
        {
            return true;
        }

        private void OnSelectGroupCommandExecute(AccessoryGroupViewModel accessoryGroup)
        {
            SelectedAccessoryGroup = accessoryGroup;
        }

        private void RaiseFinished()
        {
            Finished?.Invoke();
        }

        private void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// Unsubscribes and clears the group view models; the type item is kept as it is.
        /// </summary>
        public override void Reset()
        {
            // The null check covers a Reset before any successful initialisation.
            if (AccessoryTypeItem != null)
            {
                AccessoryTypeItem.OptionChanged -= OnAccessoryOptionChanged;
            }

            AccessoriesGroups.Clear();
        }

        /// <summary>
        ///     Übernahme der übergebenen Bausteinwerte als Zubehörgraph und die Initialisierung des Zubehör-Selektionsbereich mit
        ///     diesen Werten.
        /// </summary>
        /// <returns><c>True</c> if the accessory graphpath was not empty.</returns>
        private bool SetAccessoryTypeItemsGraphPathValues()
        {
            // Exceptions from GetGraphPathValues about conflicting slots pass through to
            // DefineAccessoriesChooserArea.
            var existingAccGraphPathValues = GetGraphPathValues().ToList();

            if (!existingAccGraphPathValues.Any())
            {
                return false;
            }

            // Stored values go straight into the item; the true result makes the caller skip the
            // reader's Restore.
            AccessoryTypeItem.RestoreSelection(existingAccGraphPathValues);

            return true;
        }

        public bool IsUserSelectionSlector => false;

        /// <summary>
        /// True only while a concrete group is active, so it is false while the summary area is
        /// selected; it goes through the getter and so needs an existing item.
        /// </summary>
        public bool ApplySelectionCommandCanExecute()
        {
            return SelectedAccessoryGroup != null;
        }

        /// <summary>
        /// Entry point for every initialisation: LoadAsync picks the worker task variant, otherwise
        /// everything runs inline.
        /// </summary>
        public override void Refresh()
        {
            if (_metaInfos.LoadAsync)
            {
                InitAccessoriesChooserAsync();
            }
            else
            {
                InitAccessoriesChooserSync();
            }
        }
    }
