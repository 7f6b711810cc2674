using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Logging;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.ViewModels;

/// <summary>
///     Represents the view model for the filter category.
/// </summary>
public class FilterCategoryViewModel : ViewModelBase
{
    /// <summary>
    ///     The smart filter core.
    /// </summary>
    private readonly SmartFilterCore _smartFilterCore;

    /// <summary>
    ///     Whether the filter category is a user filter category or not.
    /// </summary>
    private bool _userFilter;

    /// <summary>
    ///     Initializes a new instance of the <see cref="FilterCategoryViewModel" /> class.
    /// </summary>
    public FilterCategoryViewModel(SmartFilterCategory filterCategory, SmartFilterCore smartFilterCore)
    {
        FilterCategory = filterCategory;
        _smartFilterCore = smartFilterCore;
        // The flag starts from the category's configured visibility, so only user filter
        // categories begin as user filters.
        _userFilter = FilterCategory.CategoryVisibility == SmartFilterCategory.SmartFilterCategoryVisibility.UserFilter;
        // Commands are registered before the criteria load, so the remove command exists by the
        // time availability is first refreshed.
        RegisterCommands();
        LoadFilterCriteria();
    }

    /// <summary>
    ///     The comment of the filter category.
    /// </summary>
    public string FilterComment
    {
        get
        {
            try
            {
                // Throws when the comment id is missing or empty; the catch turns that into a null
                // comment with a warning.
                return _smartFilterCore.ProductService.GetIdText(FilterCategory.Comment,
                                                                 _smartFilterCore.LocaleAppComponent.CurrentCulture);
            }
            catch
            {
                // No id given or empty id
                GLog.Warning("Empty id for filter category comment!", this);
                return null;
            }
        }
    }

    /// <summary>
    ///     The smart filter criteria.
    /// </summary>
    public List<FilterCriterionViewModel> FilterCriteria { get; private set; }

    /// <summary>
    ///     The name of the filter category.
    /// </summary>
    public string FilterName
    {
        get
        {
            // Unlike the comment, the name lookup is not guarded, so a missing name id propagates
            // out of the binding.
            return _smartFilterCore.ProductService.GetIdText(FilterCategory.Name, _smartFilterCore.LocaleAppComponent.CurrentCulture);
        }
    }

    /// <summary>
    ///     The command to remove a filter category.
    /// </summary>
    public DelegateCommand RemoveFilterCategoryCommand { get; set; }

    /// <summary>
    ///     Whether to show the comment of the filter category or not.
    /// </summary>
    public bool ShowFilterCategoryComment
    {
        get
        {
            return !string.IsNullOrEmpty(FilterCategory.Comment);
        }
    }

    /// <summary>
    ///     Whether the filter category is a user filter category or not.
    /// </summary>
    public bool UserFilter
    {
        get
        {
            return _userFilter;
        }

        set
        {
            _userFilter = value;
            // Clearing the flag deselects every criterion; each deselection publishes a
            // setting-changed message, so the article list and availability refresh once per
            // criterion that was selected.
            if (!_userFilter)
            {
                FilterCriteria.ForEach(item => item.SetDefaultValue());
            }
            RaisePropertyChanged(nameof(UserFilter));
        }
    }

    /// <summary>
    ///     The smart filter category.
    /// </summary>
    internal SmartFilterCategory FilterCategory { get; }

    /// <summary>
    ///     Refreshes the availability of the filter.
    /// </summary>
    /// <param name="activeFilterCriteria">The currently active filter criteria.</param>
    public void RefreshAvailability(IEnumerable<ISmartFilterCriterion> activeFilterCriteria)
    {
        // The criteria are materialized once so every child evaluates the same snapshot instead of
        // re-running the caller's query.
        var selectedCriteria = activeFilterCriteria.ToList();
        foreach (var filterCriterion in FilterCriteria)
        {
            filterCriterion.RefreshAvailability(selectedCriteria);
        }

        // Null after Reset, hence the conditional call.
        RemoveFilterCategoryCommand?.RaiseCanExecuteChanged();
    }

    /// <inheritdoc />
    public override void Reset()
    {
        UnregisterCommands();
        base.Reset();
    }

    /// <summary>
    ///     Resets the filter criteria.
    /// </summary>
    public void ResetFilters()
    {
        FilterCriteria.ForEach(fc => fc.IsSelected = false);
    }

    /// <summary>
    ///     Unregisters the commands.
    /// </summary>
    protected void UnregisterCommands()
    {
        RemoveFilterCategoryCommand = null;
    }

    /// <summary>
    ///     Loads the filter criteria.
    /// </summary>
    private void LoadFilterCriteria()
    {
        // A sorting value outside these three cases leaves FilterCriteria null, and later calls to
        // ResetFilters or RefreshAvailability would throw.
        switch (FilterCategory.Sorting)
        {
            case SmartFilterCategory.SortingDirection.Ascending:
                // Sorting is by the criterion's raw value, not by its localized display name.
                FilterCriteria = FilterCategory.FilterCriteria.Select(fc => new FilterCriterionViewModel(fc, _smartFilterCore)).OrderBy(x => x.FilterCriterion.Value).ToList();
                break;
            case SmartFilterCategory.SortingDirection.Descending:
                FilterCriteria = FilterCategory.FilterCriteria.Select(fc => new FilterCriterionViewModel(fc, _smartFilterCore)).OrderByDescending(x => x.FilterCriterion.Value).ToList();
                break;
            case SmartFilterCategory.SortingDirection.None:
                FilterCriteria = FilterCategory.FilterCriteria.Select(fc => new FilterCriterionViewModel(fc, _smartFilterCore)).ToList();
                break;
        }
    }

    /// <summary>
    ///     Called when [remove filter category execute].
    /// </summary>
    private void OnRemoveFilterCategoryExecute()
    {
        UserFilter = false;
    }

    /// <summary>
    ///     Registers the commands.
    /// </summary>
    private void RegisterCommands()
    {
        RemoveFilterCategoryCommand = new(OnRemoveFilterCategoryExecute);
    }
}
