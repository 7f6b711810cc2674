/*
 * Configures a product by keeping a selected main module, selected accessories and filter choices
 * as facts in layered fact libraries, and running two rule processors over them, one for main
 * modules and one for accessories. Each public change edits facts in a library layer, drops the
 * facts derived from the changed kind through RemoveDependentFacts, forward-chains the affected
 * processor and raises Changed. Queries read the chained libraries; selectable article lists are
 * cached and emptied through callbacks that the library layers are given. Value and range queries
 * for a filter that already holds a default or selected value are answered from a temporary rule
 * run with that filter's value hidden. Selections are mirrored into the persistence object, and
 * Init restores them from it at construction.
 */
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Product.Dalrilin.Configurator.Facts.Slot;
using Cyravex.Product.Dalrilin.Configurator.Rules;
using Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific;
using Cyravex.Talnedor.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific;
using Cyravex.Talnedor.Product.Dalrilin.Configurator.Rules;
using Cyravex.Business.InferenceEngine;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator;

/// <summary>
/// Class for managing the configuration of a DALRILIN product.
/// </summary>
public class Manager :
    IManager,
    IReadOnlyManager
{
    /// <summary>
    /// Per filter id, maps each article id to that article's precomputed filter value;
    /// SetFilterFacts and SetAccessoryFilterValues fill it, and GetFilterValues uses it to add the
    /// values of the selectable articles.
    /// </summary>
    private readonly
        Dictionary<string, Dictionary<string, FilterValue>>
        _filterValueDictionary = new();

    /// <summary>
    /// Filter definitions that belong to the accessory side; membership here decides which
    /// libraries and processor a filter is routed to.
    /// </summary>
    private readonly HashSet<FilterDefinition> _accessoryFilters;
    /// <summary>
    /// Top accessory layer, chained by _accessoryProcessor; it sits on _fixedAccessoryLibrary,
    /// which sits on _baseLibrary.
    /// </summary>
    private readonly ILibrary _accessoryLibrary;

    /// <summary>
    /// Runs AccessoryRules over _accessoryLibrary.
    /// </summary>
    private readonly Processor<IProductData>
        _accessoryProcessor;

    /// <summary>
    /// Bottom layer shared by both sides; holds the selected main module, selected accessories and
    /// selected slot, so both processors see them.
    /// </summary>
    private readonly ILibrary _baseLibrary;

    /// <summary>
    /// Definition data: articles, filters, slots, device type and rule switches.
    /// </summary>
    private readonly IData _data;

    /// <summary>
    /// Accessory layer for facts set directly by the manager: filter facts, selected accessory
    /// group and selected accessory filter values.
    /// </summary>
    private readonly ILibrary _fixedAccessoryLibrary;

    /// <summary>
    /// Main-module layer for facts set directly by the manager: available main modules, filter
    /// facts and selected main-module filter values.
    /// </summary>
    private readonly ILibrary
        _fixedMainModuleLibrary;

    /// <summary>
    /// Filter definitions that belong to the main-module side.
    /// </summary>
    private readonly HashSet<FilterDefinition> _mainModuleFilters;
    /// <summary>
    /// Top main-module layer, chained by _mainModuleProcessor.
    /// </summary>
    private readonly ILibrary _mainModuleLibrary;

    /// <summary>
    /// Runs MainModuleRules over _mainModuleLibrary.
    /// </summary>
    private readonly
        Processor<IProductData>
        _mainModuleProcessor;

    /// <summary>
    /// Lazily filled set of selectable accessory ids; an empty set means not computed yet, see
    /// GetSelectableArticles.
    /// </summary>
    private readonly HashSet<string> _selectableAccessoriesCache = new();

    /// <summary>
    /// Lazily filled set of selectable main-module ids, with the same empty-means-stale rule as the
    /// accessory cache.
    /// </summary>
    private readonly HashSet<string> _selectableMainModulesCache = new();

    /// <summary>
    /// Store that receives every selection change and from which Init restores the previous state.
    /// </summary>
    private readonly IPersistence _persistence;

    /// <summary>
    /// Product data used by the rules and for article properties and filter values.
    /// </summary>
    private readonly IProductData _productData;

    /// <summary>
    /// Initializes a new instance of the <see cref="Manager"/> class.
    /// </summary>
    /// <param name="persistence">The object that hold the persistence.</param>
    /// <param name="data">The definition data.</param>
    /// <param name="productData">The product data.</param>
    public Manager(IPersistence    persistence,
                   IData           data,
                   IProductData    productData)
    {
        // The persistence and data objects are stored first because the rule enumerators and Init
        // read them.
        _persistence = persistence;

        _data       = data;
        _productData = productData;

        // Each layer is given the cache-clearing method for its side; the shared base layer gets
        // the one that empties both caches, since both sides read it.
        _baseLibrary = new PartitionedLibrary(new Library(), ClearArticleCaches);
        _fixedMainModuleLibrary
            = new PartitionedLibrary(_baseLibrary, ClearMainModulesCache);
        _mainModuleLibrary = new PartitionedLibrary(_fixedMainModuleLibrary, ClearMainModulesCache);
        // MainModuleRules is an iterator, so its switch on the device type runs when the processor
        // enumerates it, and _data must already be set here.
        _mainModuleProcessor = new(_mainModuleLibrary, MainModuleRules(), productData);

        _fixedAccessoryLibrary = new PartitionedLibrary(_baseLibrary, ClearAccessoriesCache);
        _accessoryLibrary      = new PartitionedLibrary(_fixedAccessoryLibrary, ClearAccessoriesCache);
        _accessoryProcessor    = new(_accessoryLibrary, AccessoryRules(), productData);

        // The filter sets must be filled before Init, which walks them to create filter facts and
        // precomputed values.
        _mainModuleFilters = [.. _data.GetMainModuleFilters()];
        _accessoryFilters  = [.. _data.GetAccessoryFilters()];

        Init();
    }

    /// <summary>
    /// Builds the accessory rule list, yielding new rule instances on each call; the two branches
    /// differ only in the slot rules used (conflicting-accessory and HideSlotsRule with selectable
    /// slots, HideBySlotRule and HideSlotsWithoutSelectableSlotsRule without), and a
    /// device-specific filter rule follows.
    /// </summary>
    private IEnumerable<Rule<IProductData>> AccessoryRules()
    {
        if (_data.UseSelectableSlots)
        {
            yield return new AvailableAccessoryForMainModuleRule();
            yield return new HideByConflictingAccessoriesRule();
            yield return new HideByFiltersRule();
            yield return new HideByVoltage();
            yield return new HideByAccessoryGroupRule();
            yield return new FilterValuePreparationRule();
            yield return new EffectiveFilterValueRule();
            yield return new AvailableAccessoryGroupRule();
            yield return new AvailableSlotsRule();
            yield return new HideBySelectedSlotRule();
            yield return new HideBySelectedSlotCompositeRule();
            yield return new HideSlotsRule();
            yield return new HideAccessoryToAccessoryRule();
        }
        else
        {
            yield return new AvailableAccessoryForMainModuleRule();
            yield return new HideByFiltersRule();
            yield return new HideBySlotRule();
            yield return new HideByVoltage();
            yield return new HideByAccessoryGroupRule();
            yield return new FilterValuePreparationRule();
            yield return new EffectiveFilterValueRule();
            yield return new AvailableAccessoryGroupRule();
            yield return new AvailableSlotsRule();
            yield return new HideBySelectedSlotRule();
            yield return new HideBySelectedSlotCompositeRule();
            yield return new HideSlotsWithoutSelectableSlotsRule();
            yield return new HideAccessoryToAccessoryRule();
        }

        // The device type is read when enumeration reaches this point; an unlisted type adds no
        // device-specific rule.
        var deviceType = _data.GetDeviceType();
        switch (deviceType)
        {
            case "MotorStarterProtector":
                yield return new ShowAccessoryFiltersMotorStarterProtectorRule();
                break;
            case "Contactor":
                yield return new ShowAccessoryFiltersContactorRule();
                break;
            case "LoadFeeder":
                yield return new ShowAccessoryFiltersLoadFeederRule();
                break;
        }
    }

    /// <summary>
    /// Empties the accessory cache so the next GetSelectableArticles call recomputes it from the
    /// library.
    /// </summary>
    private void ClearAccessoriesCache()
    {
        _selectableAccessoriesCache.Clear();
    }

    /// <summary>
    /// Used by the base layer, whose facts affect both sides, so both caches go.
    /// </summary>
    private void ClearArticleCaches()
    {
        ClearMainModulesCache();
        ClearAccessoriesCache();
    }

    /// <summary>
    /// The content is copied with ToList before removal so the loop does not walk the collection it
    /// is shrinking.
    /// </summary>
    private static void ClearFacts(ILibrary library)
    {
        foreach (var fact in library.Content.ToList())
            library.Remove(fact);
    }

    /// <summary>
    /// Clears the selections and configurations. Only for testing
    /// </summary>
    public void ClearFacts()
    {
        // Clears every layer, the base first and then the fixed and top layers of each side; the
        // processors stay attached to the emptied libraries.
        ClearFacts(_baseLibrary);

        ClearFacts(_fixedMainModuleLibrary);
        ClearFacts(_fixedAccessoryLibrary);

        ClearFacts(_mainModuleLibrary);
        ClearFacts(_accessoryLibrary);
    }

    private void ClearMainModulesCache()
    {
        _selectableMainModulesCache.Clear();
    }

    /// <summary>
    /// Deselects the currently selected accessory group.
    /// </summary>
    public void DeselectAccessoryGroup()
    {
        // Removes the group fact from the fixed layer, then drops facts derived from it so the
        // following chain rebuilds them without a group.
        _fixedAccessoryLibrary.Remove<SelectedAccessoryGroupFact>();
        _accessoryProcessor.RemoveDependentFacts<SelectedAccessoryGroupFact>();

        ForwardChain(_accessoryProcessor);
    }

    /// <summary>
    /// Chains the processor, then for the five listed device types adds extra shown main-module
    /// filters and removes main-module selections that became invalid, chaining once more if
    /// anything changed.
    /// </summary>
    private void ForwardChain(Processor<IProductData> processor)
    {
        processor.ForwardChain();

        // Nothing more is done unless the processor's library offers a filter whose id starts with
        // "MainArticleSelection", so accessory-only libraries normally stop here.
        if (!processor.Library
                      .Facts<AvailableFilterFact>()
                      .Any(f => f.FilterId.StartsWith("MainArticleSelection")))
            return;

        if (_data.GetDeviceType() == "3RW30"
         || _data.GetDeviceType() == "3RW40"
         || _data.GetDeviceType() == "3RW50"
         || _data.GetDeviceType() == "3RW52"
         || _data.GetDeviceType() == "3RW55")
        {
            // Tracks whether any of the new show facts was actually added; Add returns false
            // otherwise, and only a real change warrants another chain.
            var hasAddedFact = false;
            // The extra filters are always computed from the main-module library, whatever
            // processor was passed in.
            foreach (var filterFact in FilterLogic3Rw.Get3Rw30MainModuleFilters(_mainModuleLibrary, this))
            {
                var showFilterFact = FactPool.Get<ShowFilterFact>();
                showFilterFact.FilterId       = filterFact.FilterId;
                showFilterFact.Implementation = filterFact.Implementation;
                hasAddedFact |= processor.Library.Add(showFilterFact);
            }

            // remove invalid selection
            var hasRemovedFilterValue = false;
            // A selected value is dropped when its filter is no longer shown, or when the rules
            // now hide exactly that value; both checks read the main-module library.
            foreach (var selection in _fixedMainModuleLibrary.Facts<SelectedFilterValueFact>())
            {
                if (!_mainModuleLibrary.Facts<ShowFilterFact>(f => f.FilterId == selection.FilterId).Any())
                {
                    RemoveFilterValue<SelectedFilterValueFact>(_fixedMainModuleLibrary, selection.FilterId);
                    hasRemovedFilterValue = true;
                }

                if (_mainModuleLibrary.Facts<HideFilterValueFact>()
                                      .Any(f => f.FilterId == selection.FilterId && f.Value.Id == selection.Value.Id))
                {
                    RemoveFilterValue<SelectedFilterValueFact>(_fixedMainModuleLibrary, selection.FilterId);
                    hasRemovedFilterValue = true;
                }
            }
            // Facts derived from the dropped selections are removed before re-chaining so the
            // rules recompute them.
            if (hasRemovedFilterValue)
                processor.RemoveDependentFacts<SelectedFilterValueFact>();

            if (hasAddedFact || hasRemovedFilterValue)
                processor.ForwardChain();
        }
    }

    /// <summary>
    /// Looks a filter id up among the filters offered on the main-module side and returns its
    /// definition, or null when none has that id.
    /// </summary>
    private FilterDefinition? GetMainModuleFilterDefinition(string filterId)
    {
        return
            _fixedMainModuleLibrary
                .Facts<AvailableFilterFact>()
                .FirstOrDefault(f => f.FilterId == filterId)
                ?.Implementation
                ?.Definition;
    }

    /// <summary>
    /// Same lookup as GetMainModuleFilterDefinition, on the fixed accessory layer.
    /// </summary>
    private FilterDefinition? GetAccessoryFilterDefinition(string filterId)
    {
        return
            _fixedAccessoryLibrary
                .Facts<AvailableFilterFact>()
                .FirstOrDefault(f => f.FilterId == filterId)
                ?.Implementation
                ?.Definition;
    }

    /// <summary>
    /// Gets the slots any selected accessory could be slotted in.
    /// </summary>
    public IEnumerable<SlotInformation> GetAvailableSlots()
    {
        // Selectable accessories with no slot given are checked against the first selected main
        // module; with none selected, mlfb is null and is passed on as such.
        var selectableAccessories
            = GetSelectableAccessories(null);

        var mlfb = GetSelectedMainModules().FirstOrDefault();

        return GetPossibleSlots(selectableAccessories, mlfb);
    }

    /// <summary>
    /// Caps the range maximum at the fact's maximum, in the unit of the range minimum. For a range
    /// 0 to 100 with a fact maximum of 40, a new range 0 to 40 with the same step is built; for a
    /// range 0 to 30 the original is returned, since 30 is not above 40.
    /// </summary>
    private static IRangeDefinition GetFactDefinition(
        FilterImplementation impl,
        IRangeDefinition     rangeDefinition,
        FilterMaxFact        filterMaxFact)
    {
        var min = ValueWithUnit.Create(filterMaxFact.Max, rangeDefinition.Min.Unit);
        return rangeDefinition.Max > min
                   ? new RangeDefinition(
                                         impl,
                                         rangeDefinition.Min,
                                         min,
                                         rangeDefinition.StepSize)
                   : rangeDefinition;
    }

    /// <summary>
    /// Lists the values a filter can take now, routed by the side the filter belongs to; an unknown
    /// filter gives an empty sequence.
    /// </summary>
    private IEnumerable<FilterValue> GetFilterValues(FilterDefinition definition)
    {
        if (IsMainModuleFilter(definition))
        {
            // A selection filter that already has a default or selected value is evaluated in a
            // temporary library that hides that value, so the list shows the alternatives instead
            // of only the current choice.
            if (definition.Kind == FilterKind.Selection)
            {
                // The wrapper is built over a fresh partition with a no-op callback, so this query
                // does not empty the live caches.
                var library = new FilterValueLibrary(
                    new PartitionedLibrary(_fixedMainModuleLibrary, () => { }),
                    definition);

                if (library.FiltersAny())
                    return GetFilterValuesWithoutSelection(definition, library, MainModuleRules());
            }

            // Otherwise the values come from the current selectable main modules, minus the values
            // the rules hide for this filter.
            var selectableMainModules
                = GetSelectableArticles(
                                        _mainModuleLibrary,
                                        _selectableMainModulesCache);

            var hiddenValues
                = _mainModuleLibrary
                            .Facts<HideFilterValueFact>(x => x.FilterId == definition.Id)
                            .Select(x => x.Value);

            return GetFilterValues(_mainModuleLibrary, definition, selectableMainModules)
                  .Except(hiddenValues);
        }

        if (IsAccessoryFilter(definition))
        {
            // Same handling as on the main-module side, using the fixed accessory layer and the
            // accessory rules.
            if (definition.Kind == FilterKind.Selection)
            {
                var library = new FilterValueLibrary(
                    new PartitionedLibrary(_fixedAccessoryLibrary, () => { }),
                    definition);

                if (library.FiltersAny())
                    return GetFilterValuesWithoutSelection(definition, library, AccessoryRules());
            }

            var selectableAccessories
                = GetSelectableArticles(
                                        _accessoryLibrary,
                                        _selectableAccessoriesCache);

            var hiddenValues
                = _accessoryLibrary
                            .Facts<HideFilterValueFact>(x => x.FilterId == definition.Id)
                            .Select(x => x.Value);

            return GetFilterValues(_accessoryLibrary, definition, selectableAccessories)
                  .Except(hiddenValues);
        }

        return Enumerable.Empty<FilterValue>();
    }

    /// <summary>
    /// Joins two sources for the given articles: selectable value facts of this filter that match
    /// at least one article, and the precomputed per-article values. The union is de-duplicated and
    /// sorted.
    /// </summary>
    private IEnumerable<FilterValue> GetFilterValues(
        ILibrary                                                    library,
        FilterDefinition                                            definition,
        IEnumerable<string> articles)
    {
        // Copied into a set once, because the article list is searched for each fact and each
        // dictionary entry.
        HashSet<string> articleList = [.. articles];

        var selectable
            = library
                        .Facts<SelectableFilterValueFact>(
                                                          f => f.FilterId == definition.Id)
                        .Where(f =>
                                   articleList.Any(m => f.Value.MatchesFilter(_productData, m)))
                        .Select(f => f.Value);

        // A filter with no precomputed values contributes only the selectable value facts.
        if (!_filterValueDictionary.TryGetValue(definition.Id, out var dict))
            dict = [];

        var available
            = dict.Where(kvp => articleList.Contains(kvp.Key))
                  .Select(kvp => kvp.Value);

        return selectable.Concat(available)
                         .Distinct()
                         .OrderBy(f => f);
    }

    /// <summary>
    /// Runs a fresh processor over the temporary library, then takes the articles that remain
    /// available and not hidden there, and returns their values minus those hidden for this filter
    /// in that run.
    /// </summary>
    private IEnumerable<FilterValue> GetFilterValuesWithoutSelection(
        FilterDefinition definition,
        FilterValueLibrary tempLibrary,
        IEnumerable<Rule<IProductData>> rules)
    {
        var processor = new Processor<IProductData>(tempLibrary, rules, _productData);
        ForwardChain(processor);

        var availables = tempLibrary.Facts<AvailableArticleFact>().Select(f => f.Mlfb);
        var hides      = tempLibrary.Facts<HideArticleFact>().Select(f => f.Mlfb);

        var articles = availables.Except(hides).ToList();
        var valuesToHide = tempLibrary.Facts<HideFilterValueFact>(x => x.FilterId == definition.Id).Select(x => x.Value);

        return GetFilterValues(tempLibrary, definition, articles).Except(valuesToHide);
    }

    /// <summary>
    /// Builds the range from the cached selectable articles and the persisted bounds, then applies
    /// a FilterMaxFact for this filter if the rules produced one.
    /// </summary>
    private IRangeDefinition GetRange(
        FilterDefinition   definition,
        ILibrary           library,
        HashSet<string>    cache)
    {
        var selectable
            = GetSelectableArticles(library, cache);

        var impl
            = _data.GetFilterImplementation(definition);

        var range
            = CreateRangeDefinition(impl, definition, selectable);

        var filterMaxFact
            = library.Facts<FilterMaxFact>()
                     .FirstOrDefault(fmf => fmf.FilterId == definition.Id);

        return filterMaxFact != null
                   ? GetFactDefinition(impl, range, filterMaxFact)
                   : range;
    }

    /// <summary>
    /// Range counterpart of GetFilterValuesWithoutSelection: the rules run with the filter's own
    /// default and selected values hidden, and the range spans the articles that survive.
    /// </summary>
    private IRangeDefinition GetRangeWithoutSelection(
        FilterDefinition definition,
        FilterValueLibrary tempLibrary,
        IEnumerable<Rule<IProductData>> rules)
    {
        var processor = new Processor<IProductData>(tempLibrary, rules, _productData);
        ForwardChain(processor);

        var availables = tempLibrary.Facts<AvailableArticleFact>().Select(f => f.Mlfb);
        var hides      = tempLibrary.Facts<HideArticleFact>().Select(f => f.Mlfb);

        var articles        = availables.Except(hides).ToList();
        var impl            = _data.GetFilterImplementation(definition);
        var rangeDefinition = CreateRangeDefinition(impl, definition, articles);

        var filterMaxFact =
            tempLibrary.Facts<FilterMaxFact>()
                       .FirstOrDefault(fmf => fmf.FilterId == definition.Id);

        return filterMaxFact != null
                   ? GetFactDefinition(impl, rangeDefinition, filterMaxFact)
                   : rangeDefinition;
    }

    /// <summary>
    /// The persisted minimum and maximum for the filter id are passed to the implementation
    /// together with the articles.
    /// </summary>
    private IRangeDefinition CreateRangeDefinition(FilterImplementation impl, FilterDefinition definition, IEnumerable<string> articles)
    {
        var minValue = _persistence.GetMinValue(definition.Id);
        var maxValue = _persistence.GetMaxValue(definition.Id);

        return impl.GetRangeDefinition(_productData, articles, minValue, maxValue);
    }

    /// <summary>
    /// Computes available minus hidden article ids only when the cache is empty, and returns the
    /// cache itself; callers that must not reuse a result pass a new set.
    /// </summary>
    private static IEnumerable<string> GetSelectableArticles(
        ILibrary         library,
        HashSet<string> cache)
    {
        if (cache.Count == 0)
        {
            var availables = library.Facts<AvailableArticleFact>().Select(f => f.Mlfb);
            var hides      = library.Facts<HideArticleFact>().Select(f => f.Mlfb);
            cache.UnionWith(availables.Except(hides));
        }

        return cache;
    }

    /// <summary>
    /// Asks the data how many of this accessory one selection adds, given the selected main module,
    /// or null when none is selected.
    /// </summary>
    private int GetAccessoryCountToSelect(string mlfb)
    {
        var selectedMainModuleFact = _baseLibrary.Facts<SelectedMainModuleFact>()
                                                 .FirstOrDefault();

        return _data.GetAccessoryCount(mlfb, selectedMainModuleFact?.Mlfb);
    }

    private
        FilterValue?
        GetSelectedFilterValue(ILibrary library, FilterDefinition definition)
    {
        // Important: Do not change order, otherwise min max filters does not work
        var selected =
            library.Facts<EffectiveFilterValueFact>(f => f.FilterId == definition.Id)
                   .Select(f => f.Value)
                   .FirstOrDefault();
        // An effective value from the rules wins; otherwise a filter whose value list has exactly
        // one entry reports that entry as selected.
        if (selected != null)
            return selected;

        return GetSingle(GetFilterValues(definition));
    }

    /// <summary>
    /// Returns the only element, or the default when the sequence is empty or has two or more; for
    /// the sequence a, b it stops at b and returns the default without reading further.
    /// </summary>
    private static T? GetSingle<T>(IEnumerable<T> sequence)
    {
        var isFirst = true;
        T? single = default;
        foreach (var item in sequence)
        {
            if (!isFirst)
                return default;

            single  = item;
            isFirst = false;
        }

        return single;
    }

    private void Init()
    {
        // Articles go in first, because SetFilterFacts precomputes values only for the ArticleFact
        // entries already in the library.
        foreach (var mainModule in _data.GetMainModules())
        {
            var mainModuleFact = FactPool.Get<AvailableArticleFact>();
            mainModuleFact.Mlfb = mainModule;
            _fixedMainModuleLibrary.Add(mainModuleFact);
        }

        foreach (var filter in _mainModuleFilters)
            SetFilterFacts(_fixedMainModuleLibrary, filter);

        // Accessory filters also get precomputed values for every accessory in the data, since
        // accessories are not added as article facts here.
        foreach (var filter in _accessoryFilters)
        {
            SetFilterFacts(_fixedAccessoryLibrary, filter);
            SetAccessoryFilterValues(filter);
        }

        // Restores the persisted main module and then its filter values; SelectFilters needs the
        // filter facts created above.
        var selection = _persistence.GetMainModule();
        if (selection != null)
        {
            SetMainModuleFact(selection.Mlfb);
            SelectMainModuleFilters(selection.FilterValues);
        }

        var accessories = _persistence.GetAccessories();
        // Persisted entries are grouped by article and slot, so an article id X in slot S1 gives
        // the key "X#S1" and a slot-less one "X#"; the group size becomes the count.
        foreach (var accessoryInSlot in accessories.GroupBy(accessory => accessory.Mlfb + "#" + accessory.Slot))
        {
            var mlfb   = accessoryInSlot.First().Mlfb;
            var items  = accessoryInSlot.ToList();
            // Only the first non-null group is kept, and the group is treated as external if any
            // of its entries is.
            var accessoryGroups = accessoryInSlot.Select(a => a.AccessoryGroup)
                                                 .Distinct()
                                                 .Where(x => x != null);
            var accessoryGroup = accessoryGroups.FirstOrDefault();
            var isExternalAccessory
                = accessoryInSlot.Any(a => a.IsExternalAccessory);

            SetSelectedAccessory(mlfb, items.FirstOrDefault()?.Slot, items.Count, accessoryGroup, isExternalAccessory);
            var filters = items.FirstOrDefault()?.FilterValues;
            if (filters != null) SelectAccessoryFilters(filters);
        }

        // Storage is trimmed once everything is loaded, and both processors are chained last so
        // the rules see all restored facts.
        TrimCaches();

        ForwardChain(_mainModuleProcessor);
        ForwardChain(_accessoryProcessor);
    }

    /// <summary>
    /// Shrinks the libraries, dictionaries, precomputed values and filter sets to their current
    /// content.
    /// </summary>
    private void TrimCaches()
    {
        _accessoryLibrary.Trim();
        _baseLibrary.Trim();
        _fixedAccessoryLibrary.Trim();
        _mainModuleLibrary.Trim();
        _fixedMainModuleLibrary.Trim();

        _filterValueDictionary.TrimExcess();
        foreach (var subDictionary in _filterValueDictionary.Values)
        {
            subDictionary.TrimExcess();
            foreach (var filter in subDictionary.Values)
                filter.Trim();
        }

        _accessoryFilters.TrimExcess();
        _mainModuleFilters.TrimExcess();
    }

    private bool IsAccessoryFilter(FilterDefinition definition)
    {
        return _accessoryFilters.Contains(definition);
    }

    private bool IsMainModuleFilter(FilterDefinition definition)
    {
        return _mainModuleFilters.Contains(definition);
    }

    /// <summary>
    /// Builds the main-module rule list with new instances each call: three common rules, then a
    /// set chosen by device type; an unlisted type gets only the common rules.
    /// </summary>
    private IEnumerable<Rule<IProductData>> MainModuleRules()
    {
        yield return new EffectiveFilterValueRule();
        yield return new FilterValuePreparationRule();
        yield return new HideMainModuleRule();

        var deviceType
            = _data.GetDeviceType();

        switch (deviceType)
        {
            case "MotorStarterProtector":
                yield return new ShowFilterMotorStarterProtectorRule();
                yield return new ShowFilterMotorStarterProtectorRule2();
                yield return new ShowFilterMotorStarterProtectorRule3();
                yield return new MaxOcsFilterValuesRule();
                break;
            case "Contactor":
                yield return new VoltageTypeFilterValueRule();
                yield return new ShowFilterContactorRule();
                yield return new ShowFilterContactorRule2();
                yield return new MaxOcsFilterValuesRule();
                break;
            case "LoadFeeder":
                yield return new ShowFilterLoadFeederRule();
                yield return new ShowFilterLoadFeederRule2();
                yield return new ShowFilterLoadFeederRule3();
                break;
            case "3RW30":
            case "3RW40":
                yield return new ShowFilterSoftStarterInfoTextRule();
                yield return new ShowFilterSoftStarterFilterSupplyVoltage();
                yield return new ShowFilterSoftStarterWithoutSwitchingTypeMotorPowerRule();
                yield return new ShowFilterSoftStarterWithoutSwitchingTypeCurrentRule();
                yield return new AvailableValuesControlSupplyVoltageRule();
                break;
            case "3RW52":
            case "3RW55":
                yield return new ShowFilterSoftStarterInfoTextRule();
                yield return new ShowFilterSoftStarterFilterSupplyVoltage();

                yield return new ShowFilterSoftStarterSwitchingTypeRule();
                yield return new ShowFilterSoftStarterWithSwitchingTypeMotorPowerRule();
                yield return new ShowFilterSoftStarterWithSwitchingTypeCurrentRule();
                // These rules take the device type, so the two cases sharing this branch are told
                // apart.
                yield return new HideSoftstartersByVoltageAndSwitchingTypeRule(deviceType);
                yield return new AvailableValuesControlSupplyVoltageRule();
                yield return new HideSwitchingTypeRoot3Rule();
                break;
            case "3RW50":
                yield return new ShowFilterSoftStarterInfoTextRule();
                yield return new ShowFilterSoftStarterFilterSupplyVoltage();

                yield return new ShowFilterSoftStarterSwitchingTypeRule();
                yield return new ShowFilter3Rw50MotorPowerRule();
                yield return new ShowFilter3Rw50CurrentRule();
                yield return new HideSoftstartersByVoltageAndSwitchingTypeRule(deviceType);
                yield return new AvailableValuesControlSupplyVoltageRule();
                break;
            case "HrcFuseSystems3NA":
                // Takes the device from persistence, read when enumeration reaches this case.
                yield return new HideSupplyVoltageRule(_persistence.Device, false);
                yield return new HideArticlesWithHiddenFilterRule();
                break;
        }
    }

    /// <summary>
    /// Stores the main module with the selected value id of each non-information filter shown on
    /// the main-module side; filters without a selection are stored with a null id.
    /// </summary>
    private void PersistMainModule(string mlfb)
    {
        var filterValues
            = GetMainModuleFilters()
             .Where(f => f.Kind != FilterKind.Information)
             .ToDictionary(f => f.Id, f => GetSelectedFilterValue(_mainModuleLibrary, f)?.Id);

        _persistence.ReplaceMainModule(mlfb, filterValues);
    }

    /// <summary>
    /// Same map as PersistMainModule, stored under the first selected main module, or null when
    /// none is selected.
    /// </summary>
    public void PersistFilterValues()
    {
        var filterValues
            = GetMainModuleFilters()
             .Where(f => f.Kind != FilterKind.Information)
             .ToDictionary(f => f.Id, f => GetSelectedFilterValue(_mainModuleLibrary, f)?.Id);

        var mlfb = GetSelectedMainModules().FirstOrDefault();

        _persistence.ReplaceMainModule(mlfb, filterValues);
    }

    /// <summary>
    /// Raised after public changes; handlers receive no details about what changed.
    /// </summary>
    private void RaiseChanged()
    {
        Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Removes the first fact of type T for the filter id, if any; at most one fact is removed per
    /// call.
    /// </summary>
    private static void RemoveFilterValue<T>(
        ILibrary library,
        string filterId)
        where T : FilterValueFact
    {
        var filterValueFact =
            library.Facts<T>()
                   .FirstOrDefault(f => f.FilterId == filterId);
        if (filterValueFact != null)
            library.Remove(filterValueFact);
    }

    private void SelectAccessoryFilters(IReadOnlyDictionary<string, string> filterValues)
    {
        SelectFilters(
            filterValues,
            _accessoryFilters,
            GetAccessoryFilterValues);
    }

    /// <summary>
    /// Applies persisted filter values in the definitions' sorting order, since earlier selections
    /// change the values and ranges later filters offer.
    /// </summary>
    private void SelectFilters(
        IReadOnlyDictionary<string, string> filterValues,
        ISet<FilterDefinition>              filterDefinitions,
        Func<FilterDefinition, IEnumerable<FilterValue>> filterValuesSelector)
    {
        foreach (var filter in filterValues.OrderBy(filter =>
                                                        filterDefinitions.FirstOrDefault(f =>
                                                                                             f.Id ==
                                                                                             filter
                                                                                                .Key)
                                                                         ?.Sorting))
        {
            var filterDefinition
                = filterDefinitions.FirstOrDefault(f => f.Id == filter.Key);

            // Ids without a known definition and entries without a value are skipped.
            if (filterDefinition == null || filter.Value == null)
                continue; // Will happen for values we do not know yet!

            // A slider value is a string converted in the range's step unit and then mapped by the
            // range to a selectable value; a selection value must match one of the currently
            // offered value ids, otherwise nothing is selected.
            if (filterDefinition.Kind == FilterKind.Slider)
            {
                var range  = GetRange(filterDefinition);
                var unit   = range.StepSize.Unit;
                var value = range.GetValueForSelection(ValueWithUnit.Create(filter.Value, unit));
                SelectFilterValue(value);
            }
            else if (filterDefinition.Kind == FilterKind.Selection)
            {
                var value
                    = filterValuesSelector(filterDefinition)
                     .FirstOrDefault(v => v.Id == filter.Value);
                if (value != null)
                    SelectFilterValue(value);
            }
        }
    }

    private void SelectMainModuleFilters(IReadOnlyDictionary<string, string> filterValues)
    {
        SelectFilters(
            filterValues,
            _mainModuleFilters,
            GetMainModuleFilterValues);
    }

    /// <summary>
    /// Places an accessory into a slot, adjusting its count, clearing conflicting slots and
    /// mirroring the result into persistence; the caller re-chains afterwards.
    /// </summary>
    private void SetAccessory(string mlfb, string accessoryGroup, string slot)
    {
        var slotsAvailableInArticle = _data.GetAccessorySlots(mlfb);
        var slotsToClear            = new List<string>();

        // A slot the article does not support is replaced by the first of its composite slots that
        // the article does support, and all accessories in that composite's slots are removed.
        if (slot != null && !slotsAvailableInArticle.Contains(slot))
        {
            var composedSlot = _data.GetCompositeSlots(slot)
                                    .Intersect(slotsAvailableInArticle)
                                    .FirstOrDefault();
            if (composedSlot != null)
            {
                slot = composedSlot;
                slotsToClear.AddRange(_data.GetCompositeSlots(slot));
                _baseLibrary.Remove<SelectedAccessoryFact>(f => slotsToClear.Contains(f.Slot));
            }
        }

        // Extra slots to clear for this slot and article come from SpecialCases.
        slotsToClear.AddRange(SpecialCases.SlotsToClear(slot, mlfb));

        // With no slot, the first possible slot for this article on the selected main module that
        // has no persisted accessory is taken; if none is free, slot stays null and the accessory
        // is kept loose.
        if (slot == null)
        {
            var mainModlue
                = GetSelectedMainModules().FirstOrDefault();

            var availableSlots
                = GetPossibleSlots([mlfb], mainModlue);

            slot = availableSlots.FirstOrDefault(s => !GetAccessoriesInSlot(s.Name).Any())?.Name;
        }

        // count collects how many of this same article were already in the target slot, or loose
        // when there is no slot; all other accessories in the slot are removed too.
        int count = 0;
        if (slot != null)
        {
            foreach (var accessoryInSlot in _baseLibrary.Facts<SelectedAccessoryFact>()
                                                        .Where(f => f.Slot == slot))
            {
                _baseLibrary.Remove(accessoryInSlot);
                if (accessoryInSlot.Mlfb == mlfb)
                    count += accessoryInSlot.Count;
            }
        }
        else
        {
            var looseAccessory = _baseLibrary.Facts<SelectedAccessoryFact>().FirstOrDefault(f => f.Mlfb == mlfb);
            if (looseAccessory != null)
            {
                count = looseAccessory.Count;
                _baseLibrary.Remove(looseAccessory);
            }
        }

        // For free accessories the new amount adds to the previous one; otherwise it replaces it.
        // Example: previous 2, count to select 1 gives payload 3 and count3 1 for a free
        // accessory, and payload 1 and count3 -1 otherwise.
        var count2   = GetAccessoryCountToSelect(mlfb);
        var payload = _productData.IsFreeAccessory(mlfb) ? count2 + count : count2;

        var count3 = payload - count;

        // The accessory's filter values are captured before the new fact is added, to be stored
        // with it.
        var filterValues
            = GetAccessoryFilters().Where(f => f.Kind != FilterKind.Information)
                                   .ToDictionary(f => f.Id, f => GetSelectedFilterValue(_accessoryLibrary, f)?.Id);

        // Loose accessories are persisted as a count delta: count3 1 adds one, count3 -1 removes
        // one, 0 does nothing.
        if (slot == null)
        {
            if (count3 > 0)
                _persistence.AddAccessoryToArbitrarySlot(mlfb, count3);
            else if (count3 < 0)
                _persistence.RemoveAccessoryFromArbitrarySlot(mlfb, -count3);
        }
        else
        {
            // Re-checks the other selected accessories after the change; the iterator removes the
            // ones no longer selectable, and each returned slot plus its special-case slots is
            // cleared in persistence.
            foreach (var toRemove in RemoveInvalidAccessories(slot))
            {
                slotsToClear.Add(toRemove);
                slotsToClear.AddRange(SpecialCases.SlotsToClear(toRemove, null));
            }

            _persistence.ReplaceAccessory(slot, mlfb, payload, filterValues, accessoryGroup, slotsToClear);
        }

        // The new fact carries the full payload, since the old facts for this article in the slot
        // were removed above.
        SetSelectedAccessory(mlfb, slot, payload, accessoryGroup, false);
    }

    /// <summary>
    /// Precomputes this filter's value for every accessory in the data; an accessory with no value
    /// gets a no-data value only if the implementation allows it. Dictionary.Add throws if the same
    /// accessory id appears twice.
    /// </summary>
    private void SetAccessoryFilterValues(FilterDefinition definition)
    {
        if (!_filterValueDictionary.TryGetValue(definition.Id, out var filterValues))
        {
            filterValues               = new Dictionary<string, FilterValue>();
            _filterValueDictionary.Add(definition.Id, filterValues);
        }

        var impl = _data.GetFilterImplementation(definition);

        foreach (var accessory in _data.GetAllAccessories())
        {
            var value = impl.GetFilterValue(_productData, accessory);
            if (null != value)
                filterValues.Add(accessory, value);
            else if (impl.CanHaveNoData)
                filterValues.Add(accessory, new NoDataFilterValue(impl, _productData));
        }
    }

    /// <summary>
    /// Adds the facts describing one filter to a library: its availability, a default value if the
    /// data has one, a show fact if it is visible by default, and each selectable value.
    /// </summary>
    private void SetFilterFacts(ILibrary library, FilterDefinition definition)
    {
        var impl = _data.GetFilterImplementation(definition);
        var fact = FactPool.Get<AvailableFilterFact>();
        fact.FilterId       = definition.Id;
        fact.Implementation = impl;
        library.Add(fact);

        var deviceFilterValue = _data.GetFilterDefaultValue(definition, _productData);

        if (null != deviceFilterValue)
        {
            var deviceFilterValueFact = FactPool.Get<DefaultFilterValueFact>();
            deviceFilterValueFact.Value = deviceFilterValue;
            library.Add(deviceFilterValueFact);
        }

        if (_data.IsDefaultVisible(definition))
        {
            var facFilter = FactPool.Get<ShowFilterFact>();
            facFilter.Implementation = impl;
            facFilter.FilterId       = definition.Id;
            library.Add(facFilter);
        }

        var filterValueDefinitions = _data.GetFilterValues(definition, _productData);

        // tag::GridBox[]
        foreach (var filterValue in filterValueDefinitions)
        {
            var valueFact = FactPool.Get<SelectableFilterValueFact>();
            valueFact.Value = filterValue;
            library.Add(valueFact);
        }
        // end::GridBox[]

        if (!_filterValueDictionary.TryGetValue(definition.Id, out var filterValues))
        {
            filterValues               = new Dictionary<string, FilterValue>();
            _filterValueDictionary.Add(definition.Id, filterValues);
        }

        // Only article facts present now get precomputed values, which is why Init adds articles
        // before filters.
        var mlfbs = library.Facts<ArticleFact>().Select(f => f.Mlfb);

        // tag::Slider[]
        foreach (var mlfb in mlfbs)
        {
            var value = impl.GetFilterValue(_productData, mlfb);
            if (null != value)
                filterValues.Add(mlfb, value);
            else if (impl.CanHaveNoData)
                filterValues.Add(mlfb, new NoDataFilterValue(impl, _productData));
        }
        // end::Slider[]
    }

    /// <summary>
    /// Adds a main-module fact to the base layer; the caller removes any previous one first.
    /// </summary>
    private void SetMainModuleFact(string mlfb)
    {
        var fact = FactPool.Get<SelectedMainModuleFact>();
        fact.Mlfb = mlfb;
        _baseLibrary.Add(fact);
    }

    /// <summary>
    /// Adds a selected-accessory fact to the shared base layer, visible to both processors.
    /// </summary>
    private void SetSelectedAccessory(string mlfb, string slot, int count, string accessoryGroup, bool isExternalAccessory)
    {
        var fact
            = FactPool.Get<SelectedAccessoryFact>();

        fact.Mlfb     = mlfb;
        fact.Slot     = slot;
        fact.Count    = count;
        fact.AccessoryGroup = accessoryGroup;
        fact.IsExternalAccessory = isExternalAccessory;
        _baseLibrary.Add(fact);
    }

    private string GetOcsPropertyKeyValue(OcsPropertyKey propertyKey)
    {
        return _data.GetPropertyKeyValue(propertyKey);
    }

    /// <summary>
    /// Comes straight from the data and also picks which accessory rule list is built.
    /// </summary>
    public bool UseSelectableSlots => _data.UseSelectableSlots;

    public SlotInformation GetSlotInformation(string moduleMlfb, string slotName)
    {
        // Looks up the position of the slot on the given module in the data and packs name, slot
        // and line.
        var position = _data.GetSlotPosition(slotName, moduleMlfb);
        return new SlotInformation(slotName, position.Slot, position.Line);
    }

    public IEnumerable<SlotInformation> GetSlotsWithArticles()
    {
        // Slot information needs a main module, so without a persisted one the result is empty.
        var mainModule = _persistence.GetMainModule()?.Mlfb;
        if (mainModule == null)
            return Enumerable.Empty<SlotInformation>();

        return _persistence.GetAccessories()
                           .Where(a => a.Slot != null)
                           .Select(a => GetSlotInformation(mainModule, a.Slot));
    }

    public IEnumerable<string> GetAvailableAccessoryGroups()
    {
        // Groups the accessory rules made available, in their sorting order.
        return _accessoryLibrary.Facts<AvailableAccessoryGroupFact>()
                                .OrderBy(g => g.Sorting)
                                .Select(f => f.GroupId);
    }

    public IEnumerable<FilterDefinition> GetMainModuleFilters()
    {
        // Filters the rules currently show on the main-module side, de-duplicated by definition
        // and ordered by sorting.
        return _mainModuleLibrary.Facts<ShowFilterFact>()
                                 .Select(f => f.Implementation.Definition)
                                 .Distinct()
                                 .OrderBy(d => d.Sorting);
    }

    public IEnumerable<FilterValue> GetMainModuleFilterValues(FilterDefinition definition)
    {
        var filterValues    = GetFilterValues(definition);
        // When persistence holds a restricted value list for this filter, only values whose id
        // equals the display value of a listed value are kept; an empty list leaves all values.
        var availableValues = _persistence.GetAvailableValues(definition.Id).ToList();
        if (!availableValues.Any())
            return filterValues;

        return new HashSet<FilterValue>(filterValues)
              .Where(deviceFilter => availableValues.Any(av => av.AsDisplayValue(null, false) == deviceFilter.Id));
    }

    /// <summary>
    /// Routes a range request to the side the filter belongs to; a filter on neither side gives
    /// null.
    /// </summary>
    public IRangeDefinition? GetRange(FilterDefinition definition)
    {
        if (IsMainModuleFilter(definition))
        {
            var library = new FilterValueLibrary(
                new PartitionedLibrary(_fixedMainModuleLibrary, () => { }),
                definition);

            // With a default or selected value present, the range is computed as if this filter
            // were unset, as for value lists.
            if (library.FiltersAny())
                return GetRangeWithoutSelection(definition, library, MainModuleRules());

            return GetRange(definition, _mainModuleLibrary, _selectableMainModulesCache);
        }

        if (IsAccessoryFilter(definition))
        {
            var library = new FilterValueLibrary(
                new PartitionedLibrary(_fixedAccessoryLibrary, () => { }),
                definition);

            if (library.FiltersAny())
                return GetRangeWithoutSelection(definition, library, AccessoryRules());

            return GetRange(definition, _accessoryLibrary, _selectableAccessoriesCache);
        }

        return null;
    }

    public IEnumerable<FilterDefinition> GetAccessoryFilters()
    {
        // Shown accessory filters in sorting order, materialized so that later changes to the
        // library do not alter the returned list.
        return _accessoryLibrary.Facts<ShowFilterFact>()
                                .Select(f => f.Implementation.Definition)
                                .OrderBy(d => d.Sorting)
                                .ToList();
    }

    public IEnumerable<FilterValue> GetAccessoryFilterValues(FilterDefinition definition)
    {
        return GetFilterValues(definition);
    }

    public IEnumerable<string> GetSelectableAccessories(string? slotName)
    {
        return GetSelectableAccessories(slotName, false);
    }

    /// <summary>
    /// Works out the accessories selectable for a slot on a private overlay, without touching the
    /// live accessory library.
    /// </summary>
    private IEnumerable<string> GetSelectableAccessories(string? slotName, bool ignoreAccessoryGroup)
    {
        // The overlay hides the accessory already selected for this slot, every hide fact and
        // other slots' selection facts, and with the flag also the group selection, so the rules
        // start clean for this slot.
        var library = new AccessorySelectionLibrary(_accessoryLibrary, slotName, ignoreAccessoryGroup);
        // Writes go into the overlay's own library, so this slot fact reaches only the temporary
        // processor.
        if (!string.IsNullOrEmpty(slotName))
        {
            var slotFact = FactPool.Get<SelectedSlotFact>();
            slotFact.Name = slotName;
            library.Add(slotFact);
        }

        var processor = new Processor<IProductData>(library, AccessoryRules(), _productData);
        // Facts derived from selected accessories are dropped on the temporary processor before
        // chaining, so the rules recompute them over the overlay.
        processor.RemoveDependentFacts<SelectedAccessoryFact>();
        ForwardChain(processor);

        // A new set is passed as cache, so the shared accessory cache is neither read nor filled
        // here.
        return GetSelectableArticles(library, new HashSet<string>()).OrderBy(x => x);
    }

    public IEnumerable<string> GetSelectableAccessoryGroups()
    {
        // Runs the accessory rules over the base layer with the selected group and hide facts
        // filtered out, then keeps the group facts to which at least one remaining accessory
        // belongs.
        var library   = new AccessoryGroupVisibilityLibrary(_baseLibrary);
        var processor = new Processor<IProductData>(library, AccessoryRules(), _productData);
        ForwardChain(processor);

        var availables  = library.Facts<AvailableArticleFact>().Select(f => f.Mlfb);
        var hides       = library.Facts<HideArticleFact>().Select(f => f.Mlfb);
        var accessories = availables.Except(hides);
        var groupFacts  = library.Facts<AvailableAccessoryGroupFact>();

        var groupsFromAccessories = new HashSet<string>(accessories.SelectMany(a => _data.GetGroups(a)));

        return groupFacts.Where(g => groupsFromAccessories.Contains(g.GroupId))
                         .OrderBy(g => g.Sorting)
                         .Select(g => g.GroupId);
    }

    public IEnumerable<string> GetSelectedAccessories()
    {
        // Each fact repeats its article id by its count, so a fact with count 3 gives three
        // entries.
        return _baseLibrary.Facts<SelectedAccessoryFact>()
                           .SelectMany(f => Enumerable.Repeat(f.Mlfb, f.Count));
    }

    public string? GetSelectedAccessoryGroup()
    {
        return _fixedAccessoryLibrary.Facts<SelectedAccessoryGroupFact>()
                                     .FirstOrDefault()
                                     ?.GroupId;
    }

    public IEnumerable<string> GetSelectedLooseAccessories()
    {
        // Same expansion, limited to free accessories, and materialized.
        return _baseLibrary.Facts<SelectedAccessoryFact>()
                           .Where(f => _productData.IsFreeAccessory(f.Mlfb))
                           .SelectMany(f => Enumerable.Repeat(f.Mlfb, f.Count))
                           .ToList();
    }

    /// <summary>
    /// Routes by side; a filter on neither side gives null.
    /// </summary>
    public FilterValue? GetSelectedFilterValue(FilterDefinition filterId)
    {
        if (IsMainModuleFilter(filterId))
            return GetSelectedFilterValue(_mainModuleLibrary, filterId);

        if (IsAccessoryFilter(filterId))
            return GetSelectedFilterValue(_accessoryLibrary, filterId);

        return null;
    }

    public IEnumerable<string> GetSelectedMainModules()
    {
        return _baseLibrary.Facts<SelectedMainModuleFact>().Select(f => f.Mlfb);
    }

    public IEnumerable<string> GetSelectableMainModules()
    {
        // Sorted copy of the cached selectable main modules, computed on first use after a cache
        // clear.
        return GetSelectableArticles(_mainModuleLibrary, _selectableMainModulesCache).OrderBy(x => x);
    }

    public IEnumerable<string> GetSelectableSlots()
    {
        // Slots offered by the rules on the accessory side minus those the rules hide.
        var availableSlots = _accessoryLibrary.Facts<AvailableSlotFact>().Select(f => f.Name);
        var hiddenSlots    = _accessoryLibrary.Facts<HideSlotFact>().Select(f => f.Name);

        return availableSlots.Except(hiddenSlots);
    }

    /// <summary>
    /// Slots supported by any of the given accessories, minus hidden slots, that the main module
    /// also has, described for that module.
    /// </summary>
    public IEnumerable<SlotInformation> GetPossibleSlots(IEnumerable<string> accessories, string moduleMlfb)
    {
        var hiddenSlots = _accessoryLibrary.Facts<HideSlotFact>().Select(f => f.Name);

        var accessorySlots = accessories.SelectMany(a => _data.GetAccessorySlots(a))
                                        .Except(hiddenSlots)
                                        .Distinct();

        var mainModuleSlots = _data.GetMainModuleSlots(moduleMlfb);

        return accessorySlots.Intersect(mainModuleSlots)
                             .Select(slotName => GetSlotInformation(moduleMlfb, slotName));
    }

    public IEnumerable<AccessorySelection> GetAccessoriesInSlot(string slot)
    {
        // Reads persisted accessories, not the fact library.
        return _persistence.GetAccessories().Where(a => a.Slot == slot);
    }

    /// <summary>
    /// Asks whether choosing this group would leave any article: the group is added as if selected
    /// to a private overlay of the base layer, the rules run, and the result is true if an
    /// available, unhidden article remains.
    /// </summary>
    public bool IsAccessoryGroupEnabled(string id)
    {
        var library   = new AccessoryGroupVisibilityLibrary(_baseLibrary);
        var processor = new Processor<IProductData>(library, AccessoryRules(), _productData);

        var groupFact = FactPool.Get<SelectedAccessoryGroupFact>();
        groupFact.GroupId = id;
        groupFact.Sorting = 0;
        library.Add(groupFact);

        ForwardChain(processor);

        var availables = library.Facts<AvailableArticleFact>().Select(f => f.Mlfb);
        var hides      = library.Facts<HideArticleFact>().Select(f => f.Mlfb);

        return availables.Except(hides).Any();
    }

    public bool IsEnabled(FilterDefinition definition)
    {
        return !_persistence.IsLocked(definition.Id);
    }

    /// <summary>
    /// Lowers the selected count of an accessory by the amount one selection adds. Example: count 5
    /// and count to select 2 re-add a fact with 3; count 2 and count to select 2 leave no fact.
    /// </summary>
    public void RemoveAccessoryFromArbitrarySlot(string mlfb)
    {
        var selectedAccessory = _baseLibrary.Facts<SelectedAccessoryFact>(a => a.Mlfb == mlfb)
                                            .FirstOrDefault();
        if (selectedAccessory == null)
            return;

        var selectedCount = selectedAccessory.Count;
        var countToRemove = GetAccessoryCountToSelect(mlfb);

        _baseLibrary.Remove(selectedAccessory);

        var remainingCount = selectedCount - countToRemove;
        if (remainingCount > 0)
            SetSelectedAccessory(mlfb, selectedAccessory.Slot, remainingCount, selectedAccessory.AccessoryGroup, selectedAccessory.IsExternalAccessory);

        // The chain runs before persistence is updated, so RemoveInvalidAccessories below sees the
        // reduced selection.
        _accessoryProcessor.RemoveDependentFacts<SelectedAccessoryFact>();
        ForwardChain(_accessoryProcessor);

        // A loose accessory is reduced in persistence by the same amount; one in a slot has its
        // whole slot cleared, together with the special-case slots and those of accessories that
        // became invalid.
        if (selectedAccessory.Slot == null)
        {
            _persistence.RemoveAccessoryFromArbitrarySlot(mlfb, countToRemove);
        }
        else
        {
            var slotsToClear = SpecialCases.SlotsToClear(selectedAccessory.Slot, null).ToList();
            foreach (var removedSlot in RemoveInvalidAccessories(selectedAccessory.Slot))
            {
                slotsToClear.Add(removedSlot);
                slotsToClear.AddRange(SpecialCases.SlotsToClear(removedSlot, null));
            }

            slotsToClear.Add(selectedAccessory.Slot);
            _persistence.RemoveAccessories(slotsToClear);
        }

        RaiseChanged();
    }

    /// <summary>
    /// Removes the first accessory fact in the named slot, re-chains, and clears that slot and its
    /// dependent slots in persistence; a null slot or empty slot does nothing.
    /// </summary>
    public void RemoveAccessoriesFromSlot(string slotName)
    {
        if (slotName == null)
            return;

        var selectedAccessory = _baseLibrary.Facts<SelectedAccessoryFact>(a => a.Slot == slotName)
                                            .FirstOrDefault();
        if (selectedAccessory == null)
            return;

        _baseLibrary.Remove(selectedAccessory);
        _accessoryProcessor.RemoveDependentFacts<SelectedAccessoryFact>();
        ForwardChain(_accessoryProcessor);

        var slotsToClear = SpecialCases.SlotsToClear(slotName, null).ToList();
        foreach (var removedSlot in RemoveInvalidAccessories(slotName))
        {
            slotsToClear.Add(removedSlot);
            slotsToClear.AddRange(SpecialCases.SlotsToClear(removedSlot, null));
        }

        slotsToClear.Add(slotName);
        _persistence.RemoveAccessories(slotsToClear);

        RaiseChanged();
    }

    /// <summary>
    /// Lazy iterator: each accessory outside the modified slot that is no longer selectable in its
    /// own slot, ignoring the group, is removed, the rules re-chained, and its slot returned, which
    /// can be null for a loose accessory.
    /// </summary>
    private IEnumerable<string> RemoveInvalidAccessories(string modifiedSlot)
    {
        foreach (var selectedAccessory in _baseLibrary.Facts<SelectedAccessoryFact>())
        {
            var slot = selectedAccessory.Slot;
            if (modifiedSlot == slot)
                continue;

            // Loose external accessories are kept without checking.
            if (slot == null && selectedAccessory.IsExternalAccessory)
                continue;

            if (GetSelectableAccessories(slot, true).Contains(selectedAccessory.Mlfb))
                continue;

            _baseLibrary.Remove(selectedAccessory);
            _accessoryProcessor.RemoveDependentFacts<SelectedAccessoryFact>();
            ForwardChain(_accessoryProcessor);
            yield return slot;
        }
    }

    /// <summary>
    /// Persistence is told only if a main module was selected; the selection facts and their
    /// derived facts are cleared on both sides either way, and both processors re-chain.
    /// </summary>
    public void RemoveMainModule()
    {
        var selectedMainModule = _baseLibrary.Facts<SelectedMainModuleFact>().FirstOrDefault();
        if (selectedMainModule != null)
            _persistence.RemoveMainModule();

        _baseLibrary.Remove<SelectedMainModuleFact>();
        _baseLibrary.Remove<SelectedAccessoryFact>();

        _mainModuleProcessor.RemoveDependentFacts<SelectedMainModuleFact>();
        _mainModuleProcessor.RemoveDependentFacts<SelectedAccessoryFact>();
        _mainModuleProcessor.RemoveDependentFacts<AvailableSlotFact>();
        ForwardChain(_mainModuleProcessor);

        _accessoryProcessor.RemoveDependentFacts<SelectedMainModuleFact>();
        _accessoryProcessor.RemoveDependentFacts<SelectedAccessoryFact>();
        ForwardChain(_accessoryProcessor);

        RaiseChanged();
    }

    /// <summary>
    /// A filter on both sides is reset on both.
    /// </summary>
    public void ResetFilter(FilterDefinition definition)
    {
        if (IsAccessoryFilter(definition))
            ResetAccessoryFilter(definition);

        if (IsMainModuleFilter(definition))
            ResetMainModuleFilter(definition);
    }

    private void ResetAccessoryFilter(FilterDefinition definition)
    {
        // Only the selected value is removed on the accessory side; the default value stays.
        RemoveFilterValue<SelectedFilterValueFact>(_fixedAccessoryLibrary, definition.Id);
        _accessoryProcessor.RemoveDependentFacts<SelectedFilterValueFact>();
        ForwardChain(_accessoryProcessor);
        RaiseChanged();
    }

    private void ResetMainModuleFilter(FilterDefinition definition)
    {
        RemoveFilterValue<SelectedFilterValueFact>(_fixedMainModuleLibrary, definition.Id);
        // On the main-module side the default value goes too, so the filter ends up without any
        // preset value.
        RemoveFilterValue<DefaultFilterValueFact>(_fixedMainModuleLibrary, definition.Id);
        _mainModuleProcessor.RemoveDependentFacts<SelectedFilterValueFact>();
        ForwardChain(_mainModuleProcessor);
        RaiseChanged();
    }

    public void SelectAccessory(string mlfb, string slot)
    {
        // An empty slot name is treated as no slot, letting SetAccessory pick a free one.
        if (string.IsNullOrEmpty(slot))
            slot = null;

        // The currently selected group, if any, is stored with the accessory.
        var accessoryGroup = _fixedAccessoryLibrary.Facts<SelectedAccessoryGroupFact>()
                                                   .FirstOrDefault()
                                                   ?.GroupId;

        SetAccessory(mlfb, accessoryGroup, slot);

        _accessoryProcessor.RemoveDependentFacts<SelectedAccessoryFact>();
        ForwardChain(_accessoryProcessor);
        RaiseChanged();
    }

    /// <summary>
    /// Returns false when this group is already selected; otherwise replaces any selected group,
    /// re-chains and returns true.
    /// </summary>
    public bool SelectAccessoryGroup(string groupId)
    {
        if (_fixedAccessoryLibrary.Facts<SelectedAccessoryGroupFact>().Any(f => f.GroupId == groupId))
            return false;

        _fixedAccessoryLibrary.Remove<SelectedAccessoryGroupFact>();

        var groupFact = FactPool.Get<SelectedAccessoryGroupFact>();
        groupFact.GroupId = groupId;
        groupFact.Sorting = 0;
        _fixedAccessoryLibrary.Add(groupFact);

        _accessoryProcessor.RemoveDependentFacts<SelectedAccessoryGroupFact>();
        ForwardChain(_accessoryProcessor);
        return true;
    }

    /// <summary>
    /// Sets a filter value as the selection; null, or the value already selected, does nothing and
    /// raises no event.
    /// </summary>
    public void SelectFilterValue(FilterValue? value)
    {
        if (value == null)
            return;

        if (GetSelectedFilterValue(value.Implementation.Definition) == value)
            return;

        var selectedFact = FactPool.Get<SelectedFilterValueFact>();
        selectedFact.Value = value;

        var definition = value.Implementation.Definition;

        // The same fact is added to whichever side currently shows the filter, possibly both;
        // derived maximum facts are dropped as well so ranges are recomputed.
        if (GetMainModuleFilters().Any(f => f.Id == definition.Id))
        {
            RemoveFilterValue<SelectedFilterValueFact>(_fixedMainModuleLibrary, definition.Id);
            _fixedMainModuleLibrary.Add(selectedFact);
            _mainModuleProcessor.RemoveDependentFacts<SelectedFilterValueFact>();
            _mainModuleProcessor.RemoveDependentFacts<FilterMaxFact>();
            ForwardChain(_mainModuleProcessor);
        }

        if (GetAccessoryFilters().Any(f => f.Id == definition.Id))
        {
            RemoveFilterValue<SelectedFilterValueFact>(_fixedAccessoryLibrary, definition.Id);
            _fixedAccessoryLibrary.Add(selectedFact);
            _accessoryProcessor.RemoveDependentFacts<SelectedFilterValueFact>();
            _accessoryProcessor.RemoveDependentFacts<FilterMaxFact>();
            ForwardChain(_accessoryProcessor);
        }

        RaiseChanged();
    }

    /// <summary>
    /// Sorts incoming values by side and applies main-module values before accessory values, each
    /// in sorting order; two values for the same definition make Dictionary.Add throw.
    /// </summary>
    public void SelectFilterValues(IEnumerable<FilterValue> values)
    {
        var mainModuleValues = new Dictionary<FilterDefinition, FilterValue>();
        var accessoryValues  = new Dictionary<FilterDefinition, FilterValue>();

        foreach (var value in values)
        {
            var definition = value.Implementation.Definition;

            var mainModuleDefinition = GetMainModuleFilterDefinition(definition.Id);
            if (mainModuleDefinition != null)
                mainModuleValues.Add(mainModuleDefinition, value);

            var accessoryDefinition = GetAccessoryFilterDefinition(definition.Id);
            if (accessoryDefinition != null)
                accessoryValues.Add(accessoryDefinition, value);
        }

        foreach (var entry in mainModuleValues.OrderBy(v => v.Key.Sorting))
            SelectFilterValue(entry.Value);

        foreach (var entry in accessoryValues.OrderBy(v => v.Key.Sorting))
            SelectFilterValue(entry.Value);
    }

    /// <summary>
    /// Selecting the current main module is a no-op; switching clears the previous module, all
    /// selected accessories and the selected group.
    /// </summary>
    public void SelectMainModule(string mlfb)
    {
        var selectedMainModule = _baseLibrary.Facts<SelectedMainModuleFact>().FirstOrDefault();
        if (selectedMainModule != null)
        {
            if (selectedMainModule.Mlfb == mlfb)
                return;

            _baseLibrary.Remove<SelectedMainModuleFact>();
            _baseLibrary.Remove<SelectedAccessoryFact>();
            _fixedAccessoryLibrary.Remove<SelectedAccessoryGroupFact>();
            _accessoryProcessor.RemoveDependentFacts<SelectedAccessoryGroupFact>();
        }

        // Persisting first reads filter values from the library state before the new module fact
        // is added.
        PersistMainModule(mlfb);
        SetMainModuleFact(mlfb);

        // Only the accessory processor is re-chained here.
        _accessoryProcessor.RemoveDependentFacts<SelectedMainModuleFact>();
        ForwardChain(_accessoryProcessor);
        RaiseChanged();
    }

    /// <summary>
    /// Replaces the selected slot; the same name again is a no-op.
    /// </summary>
    public void SelectSlot(string name)
    {
        var selectedSlot = _baseLibrary.Facts<SelectedSlotFact>().FirstOrDefault();
        if (selectedSlot != null)
        {
            if (selectedSlot.Name == name)
                return;

            _baseLibrary.Remove<SelectedSlotFact>();
        }

        var slotFact = FactPool.Get<SelectedSlotFact>();
        slotFact.Name = name;
        _baseLibrary.Add(slotFact);

        _accessoryProcessor.RemoveDependentFacts<SelectedSlotFact>();
        ForwardChain(_accessoryProcessor);
        RaiseChanged();
    }

    /// <summary>
    /// Selects the first selectable auxiliary-switch group, then sets the accessory contact filters
    /// to what the selected main module lacks; it stops if no main module is selected or the group
    /// was not newly selected.
    /// </summary>
    public void SetAuxiliarySwitchFilterValues()
    {
        var mainModule         = GetSelectedMainModules().FirstOrDefault();
        var auxiliarySwitchGroup = GetSelectableAccessoryGroups().FirstOrDefault(IsAuxiliarySwitchGroup);
        var groupSelected      = SelectAccessoryGroup(auxiliarySwitchGroup);

        if (mainModule == null || !groupSelected)
            return;

        var closers   = GetOcsDifference(mainModule, OcsPropertyKey.Closers, "MainArticleSelection.NumberNOContacts");
        var openers   = GetOcsDifference(mainModule, OcsPropertyKey.Openers, "MainArticleSelection.NumberNCContacts");
        var switchers = GetOcsDifference(mainModule, OcsPropertyKey.Switchers, "MainArticleSelection.NumberSwitchers");

        SetFilterValue("AccessorySelection.NumberNOContacts", closers.ToString());
        SetFilterValue("AccessorySelection.NumberNCContacts", openers.ToString());
        SetFilterValue("AccessorySelection.NumberSwitchers", switchers.ToString());
    }

    /// <summary>
    /// Only articles available on the main-module side are checked; true if any of the three
    /// contact counts needs more than the module offers.
    /// </summary>
    public bool NeedAuxiliarySwitch(string mlfb)
    {
        if (!_mainModuleLibrary.Facts<AvailableArticleFact>().Select(x => x.Mlfb).Contains(mlfb))
            return false;

        return NeedsAuxiliarySwitch(mlfb, OcsPropertyKey.Closers, "MainArticleSelection.NumberNOContacts")
            || NeedsAuxiliarySwitch(mlfb, OcsPropertyKey.Openers, "MainArticleSelection.NumberNCContacts")
            || NeedsAuxiliarySwitch(mlfb, OcsPropertyKey.Switchers, "MainArticleSelection.NumberSwitchers");
    }

    /// <summary>
    /// Compares the missing amount with what the module already has. Example: 4 required and 1
    /// present give a difference of 3, and 3 &gt; 1 is true; 2 required and 1 present give 1, and 1
    /// &gt; 1 is false.
    /// </summary>
    private bool NeedsAuxiliarySwitch(string mlfb, OcsPropertyKey propertyKey, string filterId)
    {
        if (string.IsNullOrEmpty(mlfb))
            return false;

        var difference = GetOcsDifference(mlfb, propertyKey, filterId);

        var propertyName = GetOcsPropertyKeyValue(propertyKey);
        if (string.IsNullOrEmpty(propertyName))
            return false;

        var available = _productData.GetProperty(mlfb, propertyName).AsInt();
        return difference > available;
    }

    /// <summary>
    /// Required count from the selected main-module filter minus the module's property, floored at
    /// zero; a missing filter, a selection that is not a single value or an empty property name all
    /// give 0. Example: 4 required, 2 present gives 2.
    /// </summary>
    private int GetOcsDifference(string mainModule, OcsPropertyKey propertyKey, string filterId)
    {
        var definition = GetMainModuleFilterDefinition(filterId);
        if (definition == null)
            return 0;

        var selected     = GetSelectedFilterValue(definition) as SingleFilterValue;
        var propertyName = GetOcsPropertyKeyValue(propertyKey);
        if (selected == null || string.IsNullOrEmpty(propertyName))
            return 0;

        return Math.Max(0, selected.Value.AsInt() - _productData.GetProperty(mainModule, propertyName).AsInt());
    }

    /// <summary>
    /// Membership test against the two group ids listed below.
    /// </summary>
    private static bool IsAuxiliarySwitchGroup(string group)
    {
        return new List<string>
               {
                   "ConfigurationWizard.IndustrialControls.Contactor.AccessorySelection.AccessoryGroupFilter.AuxiliarySwitchNoDelay",
                   "ConfigurationWizard.IndustrialControls.MotorStarterProtector.AccessorySelection.AccessoryGroupFilter.AuxiliarySwitch"
               }.Contains(group);
    }

    /// <summary>
    /// Sets a shown accessory filter from a string through its range, as for persisted slider
    /// values; a filter not shown now is skipped.
    /// </summary>
    private void SetFilterValue(string filterId, string value)
    {
        var definition = GetAccessoryFilters().FirstOrDefault(x => x.Id == filterId);
        if (definition == null)
            return;

        var range = GetRange(definition);
        var unit  = range.StepSize.Unit;
        var filterValue = range.GetValueForSelection(ValueWithUnit.Create(value, unit));
        SelectFilterValue(filterValue);
    }

    public event EventHandler? Changed;

    /// <summary>
    /// Read-only view of the base layer without the selected group and hide facts, so a group's
    /// articles can be checked from scratch.
    /// </summary>
    private sealed class AccessoryGroupVisibilityLibrary : FactFilteringLibrary
    {
        public AccessoryGroupVisibilityLibrary(ILibrary baseLibrary)
            : base(baseLibrary)
        {
        }

        protected override IEnumerable<T> Filter<T>(IEnumerable<T> facts)
        {
            foreach (var fact in facts)
            {
                if (fact is SelectedAccessoryGroupFact || fact is HideArticleFact)
                    continue;

                yield return fact;
            }
        }
    }

    /// <summary>
    /// View of the accessory library for judging one slot; see GetSelectableAccessories for what it
    /// hides.
    /// </summary>
    private sealed class AccessorySelectionLibrary : FactFilteringLibrary
    {
        /// <summary>
        /// Slot under evaluation; null means the loose position.
        /// </summary>
        private readonly string? _slotName;
        private readonly bool _noGroupSelection;

        public AccessorySelectionLibrary(ILibrary baseLibrary, string? slotName, bool noGroupSelection = false)
            : base(baseLibrary)
        {
            _slotName         = slotName;
            _noGroupSelection = noGroupSelection;
        }

        protected override IEnumerable<T> Filter<T>(IEnumerable<T> facts)
        {
            foreach (var fact in facts)
            {
                // Hides the accessory already in this slot, so it does not rule out its own
                // replacement.
                if (fact is SelectedAccessoryFact accessoryFact && accessoryFact.Slot == _slotName)
                    continue;

                if (fact is HideArticleFact)
                    continue;

                if (fact is SelectedSlotFact slotFact && slotFact.Name != _slotName)
                    continue;

                if (_noGroupSelection && fact is SelectedAccessoryGroupFact)
                    continue;

                yield return fact;
            }
        }
    }

    /// <summary>
    /// Overlay library: reads return the filtered base facts followed by facts added locally, while
    /// every write and Trim acts only on the private local library, leaving the base unchanged.
    /// </summary>
    private abstract class FactFilteringLibrary : ILibrary
    {
        private readonly ILibrary _baseLibrary;

        private readonly ILibrary _self = new Library();

        protected FactFilteringLibrary(ILibrary baseLibrary)
        {
            _baseLibrary = baseLibrary;
        }

        protected abstract IEnumerable<T> Filter<T>(IEnumerable<T> facts);

        /// <summary>
        /// Materialized on each read, so it is a snapshot that later changes do not affect.
        /// </summary>
        public IReadOnlyCollection<Fact> Content
            => Filter<Fact>(_baseLibrary.Content).Concat(_self.Content).ToList();

        public bool Add<T>(T fact) where T : Fact
        {
            return _self.Add(fact);
        }

        public void Clear()
        {
            _self.Clear();
        }

        public IEnumerable<T> Facts<T>()
        {
            return Filter(_baseLibrary.Facts<T>()).Concat(_self.Facts<T>());
        }

        public IEnumerable<Fact> Facts(FactDescriptor descriptor)
        {
            return Filter(_baseLibrary.Facts(descriptor)).Concat(_self.Facts(descriptor));
        }

        public IEnumerable<T> Facts<T>(Func<T, bool> predicate) where T : Fact
        {
            return Filter(_baseLibrary.Facts(predicate)).Concat(_self.Facts(predicate));
        }

        public void Remove(FactDescriptor descriptor)
        {
            _self.Remove(descriptor);
        }

        /// <summary>
        /// Removal reaches only locally added facts; base facts can be hidden by Filter but not
        /// removed.
        /// </summary>
        public void Remove<T>(T fact) where T : Fact
        {
            _self.Remove(fact);
        }

        public void Remove<T>() where T : Fact
        {
            _self.Remove<T>();
        }

        public void Remove<T>(Func<T, bool> predicate) where T : Fact
        {
            _self.Remove(predicate);
        }

        public void Trim()
        {
            _self.Trim();
        }
    }

    /// <summary>
    /// Wraps a library and hides one filter's default and selected value facts from all reads, so
    /// rules run as if that filter were unset; writes pass straight to the wrapped library, which
    /// callers build fresh for each query.
    /// </summary>
    private sealed class FilterValueLibrary : ILibrary
    {
        private readonly string _definitionId;
        private readonly ILibrary _library;

        public FilterValueLibrary(ILibrary library, FilterDefinition definition)
        {
            _library      = library;
            _definitionId = definition.Id;
        }

        private IEnumerable<T> Filter<T>(IEnumerable<T> facts)
        {
            foreach (var fact in facts)
            {
                if (fact is DefaultFilterValueFact defaultFact && defaultFact.FilterId == _definitionId)
                    continue;

                if (fact is SelectedFilterValueFact selectedFact && selectedFact.FilterId == _definitionId)
                    continue;

                yield return fact;
            }
        }

        /// <summary>
        /// Tells callers whether there is anything to hide, that is, whether the filter has a
        /// default or selected value in the wrapped library.
        /// </summary>
        public bool FiltersAny()
        {
            return _library.Facts<DefaultFilterValueFact>(f => f.FilterId == _definitionId).Any()
                || _library.Facts<SelectedFilterValueFact>(f => f.FilterId == _definitionId).Any();
        }

        /// <summary>
        /// Content is passed through unfiltered; only the Facts queries hide the filter's values.
        /// </summary>
        public IReadOnlyCollection<Fact> Content => _library.Content;

        public bool Add<T>(T fact) where T : Fact
        {
            return _library.Add(fact);
        }

        public void Clear()
        {
            _library.Clear();
        }

        public IEnumerable<T> Facts<T>()
        {
            return Filter(_library.Facts<T>());
        }

        public IEnumerable<Fact> Facts(FactDescriptor descriptor)
        {
            return Filter(_library.Facts(descriptor));
        }

        public IEnumerable<T> Facts<T>(Func<T, bool> predicate) where T : Fact
        {
            return Filter(_library.Facts(predicate));
        }

        public void Remove(FactDescriptor descriptor)
        {
            _library.Remove(descriptor);
        }

        public void Remove<T>(T fact) where T : Fact
        {
            _library.Remove(fact);
        }

        public void Remove<T>() where T : Fact
        {
            _library.Remove<T>();
        }

        public void Remove<T>(Func<T, bool> predicate) where T : Fact
        {
            _library.Remove(predicate);
        }

        public void Trim()
        {
            _library.Trim();
        }
    }
}
