using System.Runtime.CompilerServices;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using FilterRange = Desktop.Common.UI.Backend.Filter.FilterRange;

namespace Desktop.Common.UI.Frontend.ViewModels.Filter;

/// <summary>
/// ViewModel class for one numeric range filter.
/// </summary>
public class FilterRangeViewModel : FilterBaseViewModel
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FilterRangeViewModel" /> class.
    /// </summary>
    /// <param name="nameId">The nameId of the filter to create.</param>
    /// <param name="infoTextId">The infoTextId of the filter to create.</param>
    /// <param name="cuc4AllFilters">The Controller Update Context Handler.</param>
    /// <param name="minLimit">The minimum value. </param>
    /// <param name="maxLimit">The maximum value. </param>
    /// <param name="unitGroup">The unit group.</param>
    /// <param name="numberType">The number type (decimal, integer).</param>
    public FilterRangeViewModel(string nameId, string infoTextId, IControllerUpdateContextHandler cuc4AllFilters, double? minLimit, double? maxLimit, UnitGroupId unitGroup,
        NumberType numberType)
        : base(nameId, infoTextId, cuc4AllFilters)
    {
        // Limits, unit group and number type must be set before SetInitialFilterSettings, because
        // that method builds both input values from them.
        _minLimit = minLimit;
        _maxLimit = maxLimit;
        _unitGroup = unitGroup;
        NumberType = numberType;
        SetInitialFilterSettings();
    }

    #region Member variables

    private double? _minLimit;

    /// <summary>
    /// Gets or sets the minimum limit.
    /// </summary>
    public double? MinLimit
    {
        get => _minLimit;
        set => SetProperty(ref _minLimit, value);
    }

    private NumericInputValue _minValue;

    /// <summary>
    /// Gets or sets the minimum value.
    /// </summary>
    public NumericInputValue MinValue
    {
        get => _minValue;

        set
        {
            if (SetProperty(ref _minValue, value))
            {
                Cuc4AllFilters.HandleViewModelPropertySetter(null, () => HandlePropertyChanged());
            }
        }
    }

    private double? _maxLimit;
    /// <summary>
    /// Gets or sets the maximum limit.
    /// </summary>
    public double? MaxLimit
    {
        get => _maxLimit;
        set => SetProperty(ref _maxLimit, value);
    }

    private NumericInputValue _maxValue;

    /// <summary>
    /// Gets or sets the maximum value.
    /// </summary>
    public NumericInputValue MaxValue
    {
        get => _maxValue;

        set
        {
            if (SetProperty(ref _maxValue, value))
            {
                Cuc4AllFilters.HandleViewModelPropertySetter(null, () => HandlePropertyChanged());
            }
        }
    }

    private UnitGroupId _unitGroup;

    /// <summary>
    /// Gets or sets the unit group.
    /// </summary>
    public UnitGroupId UnitGroup
    {
        get => _unitGroup;
        set => SetProperty(ref _unitGroup, value);
    }

    /// <summary>
    /// Gets the unit text.
    /// </summary>
    public string Unit => UnitGlobalization.GetDefaultUnit4GuiText(_unitGroup);

    /// <summary>
    /// Gets the type of the number (integer, decimal).
    /// </summary>
    public NumberType NumberType { get; private set; }

    /// <summary>
    /// Unit texts are computed from the unit group each time they are read.
    /// </summary>
    private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

    private IUnitGroupInfo UnitGroupInfo { get; } = UnitGroupInfoFactory.MakeUnitGroupInfo();
    #endregion

    #region Methods

    private void SetInitialFilterSettings()
    {
        // A null value with the default UI unit of the group means "no bound", checked against the
        // current limits. Min and max are separate instances.
        MinValue = new NumericInputValue(null, UnitGroupInfo.GetDefaultUnit4Ui(UnitGroup), UnitGroup, MinLimit, MaxLimit, false, NumberType);
        MaxValue = new NumericInputValue(null, UnitGroupInfo.GetDefaultUnit4Ui(UnitGroup), UnitGroup, MinLimit, MaxLimit, false, NumberType);

    }

    /// <summary>
    /// Deactivates all filter items.
    /// </summary>
    public override void DeactivateAllFilterItems()
    {
        // A reset replaces both input objects, so bindings to the old instances see the change
        // through the property notification.
        SetInitialFilterSettings();
    }

    /// <summary>
    /// Updates the filter view model from filter.
    /// </summary>
    /// <param name="filterBase">The filter base.</param>
    /// <exception cref="ArgumentException">Thrown if the argument is not type of <see cref="FilterRange"/>.</exception>
    public override void UpdateFilterViewModelFromFilter(FilterBase filterBase)
    {
        if (filterBase is not FilterRange filter)
        {
            throw new ArgumentException(GetType().Namespace + "." + GetType().Name + ": argument must be of type FilterRange");
        }
        // The user's chosen unit is kept per bound, while the limits and number type come from
        // this view model and not from the filter.
        MinValue = new NumericInputValue(filter.MinValue, filter.MinValueUserUnitId, UnitGroup, MinLimit, MaxLimit, false, NumberType);
        MaxValue = new NumericInputValue(filter.MaxValue, filter.MaxValueUserUnitId, UnitGroup, MinLimit, MaxLimit, false, NumberType);
    }

    /// <summary>
    /// Updates the filter from filter view model.
    /// </summary>
    /// <param name="filterBase">The filter base.</param>
    /// <exception cref="ArgumentException">Thrown if the argument is not type of <see cref="FilterRange"/>.</exception>
    public override void UpdateFilterFromFilterViewModel(FilterBase filterBase)
    {
        if (filterBase is not FilterRange filter)
        {
            throw new ArgumentException(GetType().Namespace + "." + GetType().Name + ": argument must be of type FilterRange");
        }
        // The domain value goes to the backend together with the user unit, so the displayed unit
        // survives a round trip.
        filter.MinValue = MinValue.DomainValue;
        filter.MinValueUserUnitId = MinValue.UserUnitId;
        filter.MaxValue = MaxValue.DomainValue;
        filter.MaxValueUserUnitId = MaxValue.UserUnitId;
    }

    /// <summary>
    ///   Handles PropertyChanged events in properties of FilterRangeViewModel
    /// </summary>
    /// <param name="changedItem">name of the property which has changed</param>
    public void HandlePropertyChanged([CallerMemberName] string? changedItem = null)
    {
        ChangedItemCommandHandler(changedItem);
    }
    #endregion
}
