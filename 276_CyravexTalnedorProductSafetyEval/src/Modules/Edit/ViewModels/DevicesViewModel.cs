/*
 * Builds a tree of the project's safety-relevant groups, devices and articles, then keeps each
 * article's visibility and its detection, evaluation and reaction enabled flags in step with the
 * explorer's current selection. The constructor builds the tree once and stores it on the
 * selection provider, which also holds the selected group filter and the selected article.
 * Selecting an area, function or group recomputes visibility from the area's safety standard;
 * selecting a function or group also recomputes the enabled flags against that function. Graph
 * changes recompute visibility only, and explorer updates and group-filter changes recompute the
 * enabled flags only. Refresh subscribes to these sources and Reset unsubscribes.
 */
using System.Collections.ObjectModel;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;

internal partial class DevicesViewModel : ViewModelBase, ISelectionListener, IChangeTrackingListener
{
    private readonly ISafetyEvaluationExplorer _explorer;
    private readonly IChangeTracker _changeTracker;
    private readonly IFailsafeAdapter _failsafeAdapter;
    private readonly ISelectionProvider _provider;
    private readonly ITranslatorFactory _translator;
    private readonly IVdmaCollection _vdmaCollection;
    private FailsafeTreeItemViewModel? _selectedItem;
    /// <summary>
    /// Function the enabled flags are computed against. It is set by function or group selection
    /// and cleared by area selection; while it is null, enabled updates and graph-change updates do
    /// nothing.
    /// </summary>
    private Function? _recentlySelectedFunction;
    private readonly IReadOnlyGraph _graph;

    public DevicesViewModel(IChangeTracker changeTracker, IFailsafeAdapter failsafeAdapter, ISelectionProvider provider, IVdmaCollection vdmaCollection,
        ITranslatorFactory translator, ISafetyEvaluationExplorer explorer, IReadOnlyGraph graph)
    {
        _changeTracker = changeTracker;
        _failsafeAdapter = failsafeAdapter;
        _provider = provider;
        _vdmaCollection = vdmaCollection;
        _translator = translator;
        _explorer = explorer;
        _graph = graph;
        // The tree is stored on the selection provider, not in a field, so other users of the
        // provider see the same item instances.
        SelectionItems = GetItems();
        DevicesInfoToolTipText = translator.ForText("SafetyEvaluation.RelatedDevices.DevicesInfoToolTip");
        Title = translator.ForText("SafetyEvaluation.RelatedDevices.Title");
        Groups = new ObservableCollection<TextViewModel>
        {
            new(translator, "SafetyEvaluation.EditFunction.SafetyLayout.All"),
            new(translator, "SafetyEvaluation.EditFunction.SafetyLayout.Detection"),
            new(translator, "SafetyEvaluation.EditFunction.SafetyLayout.Evaluation"),
            new(translator, "SafetyEvaluation.EditFunction.SafetyLayout.Reaction")
        };
    }

    public IProgramText DevicesInfoToolTipText { get; }

    public ObservableCollection<TextViewModel> Groups { get; }

    public TextViewModel SelectedGroup
    {
        // Falls back to the first entry ("All") when the provider's group matches no entry, for
        // example before any group was chosen.
        get => Groups.FirstOrDefault(g => g.Id == _provider.SelectedGroup) ?? Groups.First();
        set => _provider.SelectedGroup = value.Id;
    }

    public FailsafeTreeItemViewModel? SelectedItem
    {
        get => _selectedItem;
        set
        {
            // Only article items reach the provider; selecting a folder sets the provider's
            // article to null.
            _provider.SelectedArticle = value as FailsafeArticleViewModel;
            _selectedItem = value;
            OnPropertyChanged(nameof(SelectedItem));
        }
    }

    public ObservableCollection<FailsafeTreeItemViewModel>? SelectionItems
    {
        get => _provider.SelectionArticles;
        private set => _provider.SelectionArticles = value;
    }

    public IProgramText? Title { get; }

    /// <summary>
    /// The project's tree of groups and devices, reduced by the failsafe adapter to the safety-relevant
    /// ones: safety articles, and articles whose order number a safety-value library lists.
    /// </summary>
    private ObservableCollection<FailsafeTreeItemViewModel> GetItems()
    {
        var failsafeGraph = _failsafeAdapter.Graph(mlfb => _vdmaCollection.HasUseCaseFor(mlfb));
        // One Persistence instance is shared by the whole recursive build instead of one per
        // device.
        return new ObservableCollection<FailsafeTreeItemViewModel>(CreateChildren(failsafeGraph.GetProject(), new Persistence()));
    }

    /// <summary>
    /// An area contains the group when any of its functions does, matching by Id and also inside
    /// two-channel groups.
    /// </summary>
    private static bool ContainsGroup(Area area, GroupBase group)
        => area.Functions.Any(f => ContainsGroup(f, group));

    private static bool ContainsGroup(Function function, GroupBase group)
        => function.AllGroups.Any(g => IsOrContainsGroup(g, group));

    /// <summary>
    /// Depth-first: sub-groups come before the parent's own devices, and each folder's children are
    /// filled completely before the folder is yielded.
    /// </summary>
    private IEnumerable<FailsafeTreeItemViewModel> CreateChildren(IReadOnlyGroup parent, Persistence persistence)
    {
        foreach (var group in parent.GetGroups())
        {
            var groupProperty = new FailsafeFolderViewModel(group.GetName()) { Visible = true };
            foreach (var child in CreateChildren(group, persistence))
            {
                groupProperty.Children.Add(child);
            }

            yield return groupProperty;
        }

        // Each device becomes a folder whose children are the articles produced by the device
        // overload below.
        foreach (var device in parent.GetDevices())
        {
            var folder = new FailsafeFolderViewModel(device.GetName()) { Visible = true };

            foreach (var child in CreateChildren(device, persistence))
            {
                folder.Children.Add(child);
            }

            yield return folder;
        }
    }

    private IEnumerable<FailsafeArticleViewModel> CreateChildren(IReadOnlyDevice device, Persistence persistence)
    {
        // "Other" devices list only articles that have stored safety values, and those start
        // enabled for all three subsystems. Regular devices list every article, and the article
        // view model receives the collection of safety values instead.
        if (OtherDeviceAdapter.IsOtherDevice(device))
        {
            var otherDeviceAdapter = new OtherDeviceAdapter();
            var articles = otherDeviceAdapter.GetSafetyArticles(device);

            foreach (var article in articles)
            {
                // ToList loads the safety values once, so the emptiness check and the view model
                // use the same list.
                var safetyValues = persistence.LoadSafetyValues(article).ToList();
                if (safetyValues.Any())
                {
                    var safetyValue = new FailsafeArticleViewModel(OtherDeviceAdapter.GetSafetyArticleText(article, _translator), article, safetyValues)
                    {
                        EnabledForDetection = true,
                        EnabledForEvaluation = true,
                        EnabledForReaction = true,
                        Visible = true
                    };
                    yield return safetyValue;
                }
            }
        }
        else
        {
            var articles = device.GetAllArticles();

            foreach (var article in articles)
            {
                var safetyValue = new FailsafeArticleViewModel(_translator.ForArticle(article.Mlfb).Name, article, _vdmaCollection);
                yield return safetyValue;
            }
        }
    }

    private static bool IsOrContainsGroup(GroupBase groupToLookIn, GroupBase groupToFind)
    {
        // Groups are matched by Id, not by reference, so a separate instance that describes the
        // same group still matches.
        if (groupToLookIn.Id == groupToFind.Id)
        {
            return true;
        }

        // Only two-channel groups are searched further; the predicate tolerates null entries
        // through x?.Id.
        return groupToLookIn is TwoChannelGroup twoChannelGroup && twoChannelGroup.ContainsGroup(x => x?.Id == groupToFind.Id);
    }

    /// <summary>
    /// Changing the group filter recomputes only the enabled flags; visibility does not depend on
    /// the filter.
    /// </summary>
    private void OnSelectedGroupChanged(object? sender, EventArgs e)
    {
        UpdateEnabledArticles();
    }

    private void OnUpdated(object? sender, EventArgs e)
    {
        UpdateEnabledArticles();
    }

    public void Refresh()
    {
        // Removing each handler before adding it keeps repeated Refresh calls from attaching it
        // twice.
        _changeTracker.RegisterListener(this);
        _explorer.Register(this);
        _explorer.OnUpdated -= OnUpdated;
        _explorer.OnUpdated += OnUpdated;
        _provider.SelectedGroupChanged -= OnSelectedGroupChanged;
        _provider.SelectedGroupChanged += OnSelectedGroupChanged;
    }

    public override void Reset()
    {
        // Detaches everything that Refresh attached, so a reset view model receives no further
        // selection, change or filter callbacks.
        _changeTracker.UnregisterListener(this);
        _explorer.Unregister(this);
        _explorer.OnUpdated -= OnUpdated;
        _provider.SelectedGroupChanged -= OnSelectedGroupChanged;
        base.Reset();
    }

    private void UpdateVisibleArticles(SafetyStandard standard)
    {
        var persistence = new Persistence();
        // SelectionItems is assigned in the constructor, so it is expected to be non-null here.
        foreach (var p in SelectionItems!)
        {
            UpdateVisibleArticles(standard, p, persistence);
        }
    }

    private void UpdateVisibleArticles(SafetyStandard standard, FailsafeTreeItemViewModel parent, Persistence persistence)
    {
        // The list of article Ids is rebuilt on every call, which means once for each folder level
        // visited.
        var graphArticles = _graph.GetArticles().Select(a => a.Id).ToList();

        foreach (var f in parent.Children)
        {
            switch (f)
            {
                case FailsafeArticleViewModel articleViewModel:
                    {
                        var containsArticle = graphArticles.Contains(articleViewModel.Article.Id);
                        var norm = persistence.LoadSafetyValues(articleViewModel.Article).FirstOrDefault()?.Norm;
                        // An article is visible only while it is still in the graph, and only when
                        // its first stored safety value has no norm or the given norm. An article
                        // with no stored values gets a null norm, so it shows whenever it is in
                        // the graph.
                        articleViewModel.Visible = (standard == norm || norm == null) && containsArticle;
                        break;
                    }
                case FailsafeFolderViewModel folderViewModel:
                    UpdateVisibleArticles(standard, folderViewModel, persistence);
                    break;
            }
        }

        // Runs after the children are processed, so a folder stays visible only if some nested
        // article is visible; a folder with no children becomes hidden.
        parent.Visible = parent.Children.Any(x => x.Visible);
    }

    void ISelectionListener.OnSelected(Area area)
    {
        // Cleared before the null check, so selecting an area, even a null one, stops later
        // enabled updates until a function or group is selected again.
        _recentlySelectedFunction = null;
        if (area == null!)
        {
            return;
        }

        UpdateVisibleArticles(area.Standard);
    }

    void ISelectionListener.OnSelected(Function function)
    {
        // First throws if no area of the explorer's root holds the function.
        var area = _explorer.Root.Areas.First(a => a.Functions.Contains(function));
        _recentlySelectedFunction = function;
        UpdateVisibleArticles(area.Standard);
        UpdateEnabledArticles();
    }

    void ISelectionListener.OnSelected(Group group)
    {
        var area = _explorer.Root.Areas.First(a => ContainsGroup(a, group));
        // When several functions of the area contain the group, the first one is used.
        _recentlySelectedFunction = area.Functions.First(f => ContainsGroup(f, group));
        UpdateVisibleArticles(area.Standard);
        UpdateEnabledArticles();
    }

    void ISelectionListener.OnSelected(TwoChannelGroup group)
    {
        var area = _explorer.Root.Areas.First(a => ContainsGroup(a, group));
        _recentlySelectedFunction = area.Functions.First(f => ContainsGroup(f, group));
        UpdateVisibleArticles(area.Standard);
        UpdateEnabledArticles();
    }

    private bool IsFailsafeArticleInFilter(FailsafeArticleViewModel? articleViewModel)
    {
        // A missing filter Id or a missing article passes, and so does "All". The other three Ids
        // require the matching category flag; any unknown Id fails.
        if (SelectedGroup == null || SelectedGroup.Id == null)
        {
            return true;
        }

        if (articleViewModel == null)
        {
            return true;
        }

        if (SelectedGroup.Id == "SafetyEvaluation.EditFunction.SafetyLayout.All")
        {
            return true;
        }

        if (SelectedGroup.Id == "SafetyEvaluation.EditFunction.SafetyLayout.Detection")
        {
            return articleViewModel.IsDetectionGroup == true;
        }

        if (SelectedGroup.Id == "SafetyEvaluation.EditFunction.SafetyLayout.Evaluation")
        {
            return articleViewModel.IsEvaluationGroup == true;
        }

        return SelectedGroup.Id == "SafetyEvaluation.EditFunction.SafetyLayout.Reaction" && articleViewModel.IsReactionGroup == true;
    }

    private void UpdateEnabledArticles()
    {
        if (_recentlySelectedFunction == null)
        {
            return;
        }

        foreach (var p in SelectionItems!)
        {
            UpdateEnabledArticles(_recentlySelectedFunction, p);
        }
    }

    private void UpdateEnabledArticles(Function function, FailsafeTreeItemViewModel parent)
    {
        foreach (var p in parent.Children)
        {
            switch (p)
            {
                case FailsafeArticleViewModel articleViewModel:
                    // An article outside the filter loses all three flags. An article inside it
                    // has only the flags of the categories it belongs to recomputed; the other
                    // flags keep their earlier values.
                    if (!IsFailsafeArticleInFilter(articleViewModel))
                    {
                        articleViewModel.EnabledForDetection = false;
                        articleViewModel.EnabledForEvaluation = false;
                        articleViewModel.EnabledForReaction = false;
                    }
                    else
                    {
                        if (articleViewModel.IsDetectionGroup == true)
                        {
                            articleViewModel.EnabledForDetection = Enabled(function, articleViewModel, SubsystemType.Detection);
                        }

                        if (articleViewModel.IsEvaluationGroup == true)
                        {
                            articleViewModel.EnabledForEvaluation = Enabled(function, articleViewModel, SubsystemType.Evaluation);
                        }

                        if (articleViewModel.IsReactionGroup == true)
                        {
                            articleViewModel.EnabledForReaction = Enabled(function, articleViewModel, SubsystemType.Reaction);
                        }
                    }

                    // The norm checks run whether or not the article passed the filter, and they
                    // can only turn flags off, never back on.
                    if (!HasMatchingNorm(function, articleViewModel, SubsystemType.Detection))
                    {
                        articleViewModel.EnabledForDetection = false;
                    }

                    if (!HasMatchingNorm(function, articleViewModel, SubsystemType.Evaluation))
                    {
                        articleViewModel.EnabledForEvaluation = false;
                    }

                    if (!HasMatchingNorm(function, articleViewModel, SubsystemType.Reaction))
                    {
                        articleViewModel.EnabledForReaction = false;
                    }

                    break;
                case FailsafeFolderViewModel folderViewModel:
                    UpdateEnabledArticles(function, folderViewModel);
                    break;
            }
        }
    }

    private bool Enabled(Function function, FailsafeArticleViewModel article, SubsystemType subsystemType)
    {
        // The Group object only carries the order number and the subsystem into the use-case
        // lookup.
        var group = new Group { Mlfb = article.Article.Mlfb, SubsystemType = subsystemType };
        var useCases = _vdmaCollection.GetUseCases(group.Mlfb, group.SubsystemType);
        var model = new InsertSafetyArticleModel(useCases);

        // The article stays enabled while at least one of its use cases for that subsystem is not
        // yet plugged into the function.
        return !model.AllUseCasesPlugged(function, subsystemType, article.Article);
    }

    private bool HasMatchingNorm(Function function, FailsafeArticleViewModel article, SubsystemType subsystemType)
    {
        var persistence = new Persistence();
        var safetyValues = persistence
            .LoadSafetyValues(article.Article)
            .Where(u => u.Subsystem == subsystemType)
            .ToList();
        // No stored values for the subsystem counts as a match. Otherwise every value's norm must
        // equal the function's standard: two values where one has a different norm give false.
        return !safetyValues.Any() || safetyValues.All(sv => sv.Norm == function.Standard);
    }

    public void OnChange(GraphChangeSet changes)
    {
        if (_recentlySelectedFunction != null)
        {
            // Graph changes refresh visibility only, using the recent function's standard; after
            // an area selection nothing is updated.
            UpdateVisibleArticles(_recentlySelectedFunction.Standard);
        }
    }
}
