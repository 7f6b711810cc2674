using System.Runtime.CompilerServices;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using FilterPureText = Desktop.Common.UI.Backend.Filter.FilterPureText;

namespace Desktop.Common.UI.Frontend.ViewModels.Filter;

/// <summary>
/// ViewModel class for one text filter.
/// </summary>
public class FilterPureTextViewModel : FilterBaseViewModel
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FilterPureTextViewModel" /> class.
    /// </summary>
    /// <param name="nameId">The nameId of the filter to create.</param>
    /// <param name="infoTextId">The infoTextId of the filter to create.</param>
    /// <param name="cuc4AllFilters">The Controller Update Context Handler.</param>
    /// <param name="textValue">The filter value.</param>
    public FilterPureTextViewModel(string nameId, string infoTextId, IControllerUpdateContextHandler cuc4AllFilters, string textValue)
        : base(nameId, infoTextId, cuc4AllFilters)
    {
        _textValue = textValue;
    }

    private string _textValue;

    public string TextValue
    {
        get => _textValue;

        set
        {
            if (SetProperty(ref _textValue, value))
            {
                Cuc4AllFilters.HandleViewModelPropertySetter(null, () => HandlePropertyChanged());
            }
        }
    }

    #region Methods

    /// <summary>
    /// This goes through the property, so resetting raises a change notification whenever the text
    /// was not already empty.
    /// </summary>
    private void SetInitialFilterSettings()
    {
        TextValue = string.Empty;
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
        if (filterBase is not FilterPureText filter)
        {
            throw new ArgumentException(GetType().Namespace + "." + GetType().Name + ": argument must be of type FilterPureText");
        }
        // Passing null here is stored as is. Only a reset restores the empty string.
        TextValue = filter.TextValue;
    }

    /// <summary>
    /// Updates the filter from filter view model.
    /// </summary>
    /// <param name="filterBase">The filter base.</param>
    /// <exception cref="ArgumentException"></exception>
    public override void UpdateFilterFromFilterViewModel(FilterBase filterBase)
    {
        if (filterBase is not FilterPureText filter)
        {
            throw new ArgumentException(GetType().Namespace + "." + GetType().Name + ": argument must be of type FilterPureText");
        }
        filter.TextValue = TextValue;
    }

    /// <summary>
    ///   Handles PropertyChanged events in properties of FilterPureTextViewModel
    /// </summary>
    /// <param name="changedItem">name of the property which has changed</param>
    public void HandlePropertyChanged([CallerMemberName] string? changedItem = null)
    {
        ChangedItemCommandHandler(changedItem);
    }
    #endregion
}
