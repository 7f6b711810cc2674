using System.Runtime.CompilerServices;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;
using FilterEnumRange = Desktop.Common.UI.Backend.Filter.FilterEnumRange;

namespace Desktop.Common.UI.Frontend.ViewModels.Filter;

/// <summary>
///     The ViewModel class for specific filters.
/// </summary>
public sealed class FilterEnumRangeViewModel : FilterBaseViewModel
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="FilterEnumRangeViewModel" /> class.
    /// </summary>
    /// <param name="nameId">The nameId of the filter to create.</param>
    /// <param name="infoTextId">The infoTextId of the filter to create.</param>
    /// <param name="controllerUpdateContextHandler">The controllerUpdateContextHandler.</param>
    /// <param name="minValueEntries">The minimum values to choose from.</param>
    /// <param name="maxValueEntries">The maximum values to choose from.</param>
    /// <param name="unitId">Unit id of the filter values.</param>
    public FilterEnumRangeViewModel(string nameId, string infoTextId, IControllerUpdateContextHandler controllerUpdateContextHandler,
        List<string> minValueEntries, List<string> maxValueEntries, UnitId unitId)
        : base(nameId, infoTextId, controllerUpdateContextHandler)
    {
        // Fields are set before SetInitialFilterSettings so that any handler reacting to the reset
        // already sees the entry lists and the unit.
        _minValueEntries = minValueEntries;
        _maxValueEntries = maxValueEntries;
        _unitId = unitId;
        // Both indexes start at -1, meaning no bound is chosen. Assigning them through the
        // properties also notifies the controller handler.
        SetInitialFilterSettings();
    }

    #region Member variables

    private List<string> _minValueEntries;

    /// <summary>
    /// Gets or sets the minimum values to choose from.
    /// </summary>
    public List<string> MinValueEntries
    {
        get => _minValueEntries;
        set => SetProperty(ref _minValueEntries, value);
    }

    private List<string> _maxValueEntries;

    /// <summary>
    /// Gets or sets the maximum values to choose from.
    /// </summary>
    public List<string> MaxValueEntries
    {
        get => _maxValueEntries;
        set => SetProperty(ref _maxValueEntries, value);
    }

    /// <summary>
    /// -1 means no minimum is selected. Any other value is an index into MinValueEntries.
    /// </summary>
    private int _selectedMinIndex = -1;

    /// <summary>
    /// Gets or sets the selected minimum index.
    /// </summary>
    public int SelectedMinIndex
    {
        get => _selectedMinIndex;

        set
        {
            // SetProperty returns false when the value is unchanged, so setting the same index
            // again never reaches the controller.
            if (SetProperty(ref _selectedMinIndex, value))
            {
                // The change is routed through the shared handler, which is given a callback that
                // raises this filter's change notification.
                Cuc4AllFilters.HandleViewModelPropertySetter(null, () => HandlePropertyChanged());
            }
        }
    }

    /// <summary>
    /// -1 means no maximum is selected. Any other value is an index into MaxValueEntries.
    /// </summary>
    private int _selectedMaxIndex = -1;

    /// <summary>
    /// Gets or sets the selected maximum index.
    /// </summary>
    public int SelectedMaxIndex
    {
        get => _selectedMaxIndex;

        set
        {
            if (SetProperty(ref _selectedMaxIndex, value))
            {
                Cuc4AllFilters.HandleViewModelPropertySetter(null, () => HandlePropertyChanged());
            }
        }
    }

    private UnitId _unitId;

    /// <summary>
    /// Gets or sets the unit id.
    /// </summary>
    public UnitId UnitId
    {
        get => _unitId;
        set => SetProperty(ref _unitId, value);
    }

    /// <summary>
    /// Gets the unit text.
    /// </summary>
    public string Unit => UnitGlobalization.GetUnitText(_unitId);

    private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();
    #endregion

    #region Methods

    /// <summary>
    /// This resets both bounds to "not selected". It does not touch the entry lists or the unit.
    /// </summary>
    private void SetInitialFilterSettings()
    {
        SelectedMinIndex = -1;
        SelectedMaxIndex = -1;
    }

    /// <summary>
    /// Deactivates all filter items.
    /// </summary>
    public override void DeactivateAllFilterItems()
    {
        SetInitialFilterSettings();

    }

    /// <summary>
    /// Updates the filter view model from filter.
    /// </summary>
    /// <param name="filterBase">The filter base.</param>
    /// <exception cref="ArgumentException"></exception>
    public override void UpdateFilterViewModelFromFilter(FilterBase filterBase)
    {
        // Only indexes are copied. The backend filter and this view model must hold the same entry
        // lists for the indexes to mean the same values.
        if (filterBase is not FilterEnumRange filter)
        {
            throw new ArgumentException(GetType().Namespace + "." + GetType().Name + ": argument must be of type FilterEnumRange");
        }
        // Each assignment that changes a value raises its own change notification, so up to two
        // notifications are sent.
        SelectedMinIndex = filter.SelectedMinIndex;
        SelectedMaxIndex = filter.SelectedMaxIndex;
    }

    /// <summary>
    /// Updates the filter from filter view model.
    /// </summary>
    /// <param name="filterBase">The filter base.</param>
    /// <exception cref="ArgumentException"></exception>
    public override void UpdateFilterFromFilterViewModel(FilterBase filterBase)
    {
        if (filterBase is not FilterEnumRange filter)
        {
            throw new ArgumentException(GetType().Namespace + "." + GetType().Name + ": argument must be of type FilterEnumRange");
        }
        // -1 is passed through unchanged, so the backend filter also receives "no bound".
        filter.SelectedMinIndex = SelectedMinIndex;
        filter.SelectedMaxIndex = SelectedMaxIndex;
    }

    /// <summary>
    ///   Handles PropertyChanged events in properties of FilterEnumRangeViewModel
    /// </summary>
    /// <param name="changedItem">name of the property which has changed</param>
    public void HandlePropertyChanged([CallerMemberName] string? changedItem = null)
    {
        ChangedItemCommandHandler(changedItem);
    }
    #endregion
}
