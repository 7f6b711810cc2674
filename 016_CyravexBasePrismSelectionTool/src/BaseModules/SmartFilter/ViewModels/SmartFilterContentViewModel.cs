using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.ViewModels;

/// <summary>
///     Represents the view model of the SmartFilter's content area.
/// </summary>
public class SmartFilterContentViewModel : ViewModelBase
{
    private const string SmartFilterGeneralError = "SmartFilter.GeneralError";
    private readonly SmartFilterCore _core;
    private readonly SmartFilterParameter _smartFilterParameter;
    private List<ArticleDetailsItemViewModel> _filteredArticles;
    private List<FilterCategoryViewModel> _filterCategories;

    public SmartFilterContentViewModel(SmartFilterParameter smartFilterParameter)
    {
        _smartFilterParameter = smartFilterParameter;
        _core = new(_smartFilterParameter.SmartFilterServiceParameter);
    }

    /// <summary>
    ///     The currently available filter categories.
    /// </summary>
    public List<FilterCategoryViewModel> FilterCategories
    {
        get
        {
            return _filterCategories;
        }

        private set
        {
            if (value == _filterCategories)
            {
                return;
            }

            _filterCategories = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     The filtered views details.
    /// </summary>
    public List<ArticleDetailsItemViewModel> FilteredArticles
    {
        get
        {
            return _filteredArticles;
        }

        set
        {
            if (value == _filteredArticles)
            {
                return;
            }

            _filteredArticles = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     The currently available filter group.
    /// </summary>
    public SmartFilterGroup FilterGroup { get; private set; }

    /// <summary>
    ///     The info text shown when the smart filter could not be loaded.
    /// </summary>
    public string InfoText { get; set; }

    /// <summary>
    ///     The currently active filter criteria.
    /// </summary>
    private IEnumerable<ISmartFilterCriterion> ActiveFilterCriteria
    {
        get
        {
            // Lazy query: it is re-evaluated on every enumeration, so it always reflects the
            // current selection state.
            return FilterCategories.SelectMany(fc => fc.FilterCriteria).Where(fc => fc.IsSelected).Select(fc => fc.FilterCriterion);
        }
    }

    /// <summary>
    ///     The smart filter service parameter.
    /// </summary>
    public SmartFilterServiceParameter SmartFilterServiceParameter
    {
        get
        {
            return _smartFilterParameter.SmartFilterServiceParameter;
        }
    }

    /// <summary>
    ///     The selected article details.
    /// </summary>
    private string SelectedArticle
    {
        get
        {
            return FilteredArticles.FirstOrDefault(fc => fc.IsSelected)?.Mlfb;
        }
    }

    /// <summary>
    ///     The create article command.
    /// </summary>
    public DelegateCommand CreateArticleCommand { get; private set; }

    /// <summary>
    ///     The create multiple articles command.
    /// </summary>
    public DelegateCommand CreateMultipleArticlesCommand { get; private set; }

    /// <summary>
    ///     Whether to show the button to create multiple articles or not.
    /// </summary>
    public bool ShowMultipleArticlesButton
    {
        get
        {
            return _smartFilterParameter.SmartFilterServiceParameter.AllowMultiSelection;
        }
    }

    /// <summary>
    ///     The select article command.
    /// </summary>
    public DelegateCommand<ArticleDetailsItemViewModel> SelectArticleCommand { get; private set; }

    /// <summary>
    ///     The selection finished command.
    /// </summary>
    public DelegateCommand<object> SelectionFinishedCommand { get; set; }

    /// <summary>
    ///     Refreshes the smart filter content.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();

        try
        {
            InfoText = null;
            // Order matters: categories must exist before availability and the article list are
            // computed from their selections.
            RefreshFilterCategories();
            RefreshFilterAvailability();
            RefreshFilteredArticles();
            // The subscription is made only after a successful load, so a failed load leaves no
            // handler attached.
            _core.Messenger.Subscribe<SmartFilterSettingChangedMessage>(OnFilterSettingChanged);
        }
        catch
        {
            // The localized error text is set for display and the exception is still rethrown to
            // the caller.
            InfoText = _core.TextAppComponent.GetText(SmartFilterGeneralError);
            throw;
        }
    }

    /// <summary>
    ///     Resets the view.
    /// </summary>
    public override void Reset()
    {
        // Unsubscribing here stops messages from criteria of a closed dialog from requerying this
        // instance.
        _core.Messenger.Unsubscribe<SmartFilterSettingChangedMessage>(OnFilterSettingChanged);
        UnregisterCommands();
        base.Reset();
    }

    /// <summary>
    ///     Disposes this instance.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        // Reset runs after the base disposal, so Unsubscribe and command clearing happen on an
        // already disposed base.
        Reset();
    }

    /// <summary>
    ///     Registers the commands.
    /// </summary>
    public void RegisterCommands()
    {
        SelectArticleCommand = new(OnSelectArticleCommandExecute);
        CreateArticleCommand = new(OnCreateArticleCommandExecute, OnCreateArticleCommandCanExecute);
        CreateMultipleArticlesCommand = new(OnCreateMultipleArticlesCommandExecute, OnCreateMultipleArticlesCommandCanExecute);
    }

    /// <summary>
    ///     Unregisters the commands.
    /// </summary>
    public void UnregisterCommands()
    {
        SelectArticleCommand = null;
        CreateArticleCommand = null;
        CreateMultipleArticlesCommand = null;
    }

    /// <summary>
    ///     Called when the create multiple articles command should check if it can execute.
    /// </summary>
    private bool OnCreateMultipleArticlesCommandCanExecute()
    {
        // Enabled only while one article in the current filtered list is selected.
        return SelectedArticle != null;
    }

    /// <summary>
    ///     Called when the create multiple articles command should be executed.
    /// </summary>
    private void OnCreateMultipleArticlesCommandExecute()
    {
        CreateArticleInternal(SelectedArticle, true);
    }

    /// <summary>
    ///     Creates the article to add internal.
    /// </summary>
    /// <param name="selectedArticleMlfb">The selected article.</param>
    /// <param name="createMultipleArticles">Whether to create multiple articles or not.</param>
    private void CreateArticleInternal(string selectedArticleMlfb, bool createMultipleArticles)
    {
        // A null or empty identifier does nothing and leaves the dialog open.
        if (string.IsNullOrEmpty(selectedArticleMlfb))
        {
            return;
        }

        // The flag tells the caller whether to add the article once or with a multiplier.
        _smartFilterParameter.CreateArticleWithMultiplierAction?.Invoke(selectedArticleMlfb,
                                                                        createMultipleArticles);

        // Throws if the popup never assigned SelectionFinishedCommand.
        SelectionFinishedCommand.Execute();
    }

    /// <summary>
    ///     Gets filter categories.
    /// </summary>
    private List<FilterCategoryViewModel> GetFilterCategories()
    {
        // A missing group or category list yields an empty list, so the later ForEach and
        // SelectMany calls never see null.
        return FilterGroup?.FilterCategories?.Select(category => new FilterCategoryViewModel(category, _core))
                .ToList() ?? new List<FilterCategoryViewModel>();
    }

    /// <summary>
    ///     Loads the filters from the model.
    /// </summary>
    private SmartFilterGroup LoadFiltersFromModel()
    {
        var deviceFamily = _core.ProductService.GetDeviceFamily(SmartFilterServiceParameter.DeviceType);
        var deviceType = new DeviceType(SmartFilterServiceParameter.DeviceType, deviceFamily);
        return _core.SmartFilterService.GetFilterForDeviceTypeAtCatalogPosition(deviceType,
                                                                                SmartFilterServiceParameter);
    }

    /// <summary>
    ///     Called when the create article command should check if it can execute.
    /// </summary>
    private bool OnCreateArticleCommandCanExecute()
    {
        return SelectedArticle != null;
    }

    /// <summary>
    ///     Called when the create article command should be executed.
    /// </summary>
    private void OnCreateArticleCommandExecute()
    {
        CreateArticleInternal(SelectedArticle, false);
    }

    /// <summary>
    ///     Called when a smart filter setting changed.
    /// </summary>
    private void OnFilterSettingChanged(SmartFilterSettingChangedMessage smartFilterSettingChangedMessage)
    {
        // Articles are rebuilt first; the new list contains fresh items, so any previous article
        // selection is dropped and both create commands see no selection.
        RefreshFilteredArticles();
        RefreshFilterAvailability();
    }

    /// <summary>
    ///     Called when the select article command should be executed.
    /// </summary>
    private void OnSelectArticleCommandExecute(ArticleDetailsItemViewModel selectedArticleDetailsViewModel)
    {
        foreach (var articleDetail in FilteredArticles)
        {
            // Selecting one article clears all others, so at most one is selected at a time.
            articleDetail.IsSelected = articleDetail == selectedArticleDetailsViewModel;
        }

        CreateArticleCommand?.RaiseCanExecuteChanged();
        CreateMultipleArticlesCommand?.RaiseCanExecuteChanged();
    }

    /// <summary>
    ///     Refreshes the availability of the filters within the filter group.
    /// </summary>
    private void RefreshFilterAvailability()
    {
        // ActiveFilterCriteria is passed lazily; each category takes a snapshot of it.
        FilterCategories.ForEach(fc => fc.RefreshAvailability(ActiveFilterCriteria));
    }

    /// <summary>
    ///     Refreshes the filter categories and their filter criteria.
    /// </summary>
    private void RefreshFilterCategories()
    {
        FilterGroup = LoadFiltersFromModel();
        FilterCategories = GetFilterCategories();
    }

    /// <summary>
    ///     Refreshes all article details matching the current filter settings.
    /// </summary>
    private void RefreshFilteredArticles()
    {
        var articlesToShow = _core.SmartFilterService.GetFilteredArticles(SmartFilterServiceParameter.MlfbsToFilter,
                                                                          SmartFilterServiceParameter.ArticleProperties,
                                                                          ActiveFilterCriteria);

        FilteredArticles = articlesToShow.Select(mlfb => new ArticleDetailsItemViewModel(mlfb, _core)).ToList();
    }
}
