using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;

namespace Desktop.Common.UI.Frontend.ViewModels.Filter;

/// <summary>
/// ViewModel class for one static filter (enum) with a single selection.
/// The entries are managed as key/value pairs.
/// </summary>
public sealed class FilterSingleSelectViewModel : FilterBaseViewModel
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FilterSingleSelectViewModel" /> class.
    /// </summary>
    /// <param name="nameId">The nameId of the filter to create.</param>
    /// <param name="infoTextId">The infoTextId of the filter to create.</param>
    /// <param name="controllerUpdateContextHandler">The controllerUpdateContextHandler.</param>
    /// <param name="filterEntries">The filter entries.</param>
    public FilterSingleSelectViewModel(string nameId, string infoTextId, IControllerUpdateContextHandler controllerUpdateContextHandler, List<KeyValuePair<string, string>> filterEntries)
     : base(nameId, infoTextId, controllerUpdateContextHandler)
    {
        // A null list is rejected at once instead of failing later, when the entries are copied or
        // searched.
        if (filterEntries == null)
        {
            throw new ArgumentNullException(nameof(filterEntries));
        }
        // The entries are copied into a new list, so later changes to the caller's list do not
        // affect this filter.
        _valueEntries = new List<KeyValuePair<string, string>>();
        foreach (var newEntry in filterEntries)
        {
            _valueEntries.Add(newEntry);
        }
    }

    /// <summary>
    /// Set initial state of filter settings
    /// </summary>
    private void SetInitialFilterSettings()
    {
        SelectedIndex = -1;
    }

    /// <summary>
    /// reset filter settings
    /// </summary>
    public override void DeactivateAllFilterItems()
    {
        SetInitialFilterSettings();
    }

    /// <summary>
    /// Updates the filter view model from filter.
    /// </summary>
    /// <param name="filterBase">The filter base.</param>
    /// <exception cref="ArgumentException">Thrown if the argument is not type of FilterEnumSelect.</exception>
    public override void UpdateFilterViewModelFromFilter(FilterBase filterBase)
    {
        if (filterBase is not FilterEnumSelect filterEnumSelect)
        {
            throw new ArgumentException(GetType().Namespace + "." + GetType().Name + ": argument must be of type FilterEnumSelect");
        }
        int foundIndex = -1;
        // If several backend entries are selected, the last one wins. An id missing from
        // ValueEntries gives -1, which means no selection.
        foreach (FilterEntry filterEntry in filterEnumSelect.FilterEntries)
        {
            if (filterEntry.IsSelected)
            {
                foundIndex = ValueEntries.FindIndex(x => x.Key == filterEntry.FilterEntryId);
            }
        }
        SelectedIndex = foundIndex;
    }

    /// <summary>
    /// Updates the filter from filter view model.
    /// </summary>
    /// <param name="filterBase">The filter base.</param>
    /// <exception cref="ArgumentException">Thrown if the argument is not type of FilterEnumSelect.</exception>
    public override void UpdateFilterFromFilterViewModel(FilterBase filterBase)
    {
        if (filterBase is not FilterEnumSelect filterEnumSelect)
        {
            throw new ArgumentException(GetType().Namespace + "." + GetType().Name + ": argument must be of type FilterEnumSelect");
        }

        // get selected content of filter view
        string? filterContentString = null;
        // The key of the selected entry is used. With -1 it stays null, and every backend entry is
        // then deselected.
        if (-1 != _selectedIndex)
        {
            filterContentString = ValueEntries[_selectedIndex].Key;
        }
        foreach (FilterEntry filterEntry in filterEnumSelect.FilterEntries)
        {
            // This enforces a single selection: at most the entries whose id equals the chosen key
            // remain selected.
            filterEntry.IsSelected = (filterEntry.FilterEntryId == filterContentString);
        }
    }

    #region Properties
    private List<KeyValuePair<string, string>> _valueEntries;
    public List<KeyValuePair<string, string>> ValueEntries
    {
        get => _valueEntries;
        set => SetProperty(ref _valueEntries, value);
    }

    private int _selectedIndex = -1;

    /// <summary>
    /// Index of the selected item
    /// </summary>
    public int SelectedIndex
    {
        get => _selectedIndex;

        set
        {
            if (SetProperty(ref _selectedIndex, value))
            {
                // The property name is passed explicitly, because this handler has no
                // caller-member-name default.
                Cuc4AllFilters.HandleViewModelPropertySetter(null, () => HandlePropertyChanged(nameof(SelectedIndex)));
            }
        }
    }

    /// <summary>
    ///   Handles PropertyChanged events in properties of FilterSingleSelectViewModel
    /// </summary>
    /// <param name="changedItem">name of the property which has changed</param>
    public void HandlePropertyChanged(string? changedItem)
    {
        ChangedItemCommandHandler(changedItem);
    }

    #endregion
}
