using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Logging;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.ViewModels;

/// <summary>
///     Represents the view model for the filter criterion.
/// </summary>
public class FilterCriterionViewModel : ViewModelBase
{
    /// <summary>
    ///     The smart filter core.
    /// </summary>
    private readonly SmartFilterCore _smartFilterCore;

    /// <summary>
    ///     Whether the criterion is enabled or not.
    /// </summary>
    private bool _isEnabled;

    /// <summary>
    ///     Whether the criterion is selected or not.
    /// </summary>
    private bool _isSelected;

    /// <summary>
    ///     Initializes a new instance of the <see cref="FilterCriterionViewModel" /> class.
    /// </summary>
    public FilterCriterionViewModel(ISmartFilterCriterion filterCriterion, SmartFilterCore smartFilterCore)
    {
        FilterCriterion = filterCriterion;
        _smartFilterCore = smartFilterCore;
        // IsSelected is already false here, so the equality guard returns early and no change
        // message is published during construction.
        IsSelected = false;
        // Unlike IsSelected, this does assign, because the backing field starts false.
        IsEnabled = true;
    }

    /// <summary>
    ///     The comment of the filter criterion.
    /// </summary>
    public string FilterComment
    {
        get
        {
            try
            {
                return _smartFilterCore.ProductService.GetIdText(FilterCriterion.Comment,
                                                                 _smartFilterCore.LocaleAppComponent.CurrentCulture);
            }
            catch
            {
                GLog.Warning("Empty id for filter criterion comment!", this);
                // No id given or empty id
                return null;
            }
        }
    }

    /// <summary>
    ///     The smart filter criterion.
    /// </summary>
    internal ISmartFilterCriterion FilterCriterion { get; set; }

    /// <summary>
    ///     Whether the criterion is enabled or not.
    /// </summary>
    public bool IsEnabled
    {
        get
        {
            return _isEnabled;
        }

        set
        {
            // Equal values return early, so no change notification is raised for a no-op
            // assignment.
            if (value.Equals(_isEnabled))
            {
                return;
            }

            _isEnabled = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    ///     Whether the criterion is selected or not.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }

        set
        {
            // The early return matters because every real change publishes a message that triggers
            // a full article query.
            if (value.Equals(_isSelected))
            {
                return;
            }

            _isSelected = value;
            RaisePropertyChanged();
            // The message goes out after the property notification, so the view already shows the
            // new state when the content view model requeries.
            HandleFilterSettingChanged();
        }
    }

    /// <summary>
    ///     The name of the filter criterion.
    /// </summary>
    public string Name
    {
        get
        {
            // A criterion with a null value is labeled by its name id; otherwise its display value
            // is used as the text id.
            return _smartFilterCore.ProductService.GetIdText(FilterCriterion.Value.IsNull ? FilterCriterion.Name : FilterCriterion.Value.AsDisplayValue(), _smartFilterCore.LocaleAppComponent.CurrentCulture);
        }
    }

    /// <summary>
    ///     Whether to show the comment of the filter criterion or not.
    /// </summary>
    public bool ShowFilterComment
    {
        get
        {
            return !string.IsNullOrEmpty(FilterCriterion.Comment);
        }
    }

    /// <summary>
    ///     Handles the filter setting changed.
    /// </summary>
    private void HandleFilterSettingChanged()
    {
        _smartFilterCore.Messenger.Publish(new SmartFilterSettingChangedMessage(this, FilterCriterion));
    }

    /// <summary>
    ///     Refreshes the availability of the filter.
    /// </summary>
    /// <param name="activeFilterCriteria">The active filter with the current filter criteria.</param>
    public void RefreshAvailability(IEnumerable<ISmartFilterCriterion> activeFilterCriteria)
    {
        // Disables the criterion when adding it to the active criteria would leave no article
        // among the filtered identifiers.
        IsEnabled = _smartFilterCore.SmartFilterService.HasArticlesSatisfyingAdditionalCriterion(_smartFilterCore.SmartFilterServiceParameter.MlfbsToFilter, _smartFilterCore.SmartFilterServiceParameter.ArticleProperties, activeFilterCriteria, FilterCriterion);
    }

    /// <summary>
    ///     Sets the default value.
    /// </summary>
    public void SetDefaultValue()
    {
        IsSelected = false;
    }
}
