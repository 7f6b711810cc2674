/*
 * Represents one selectable article value of a wizard option and writes its selection and quantity
 * back into the product definition graph. On construction it resolves the article and starting
 * count from the wizard service; a null value means no article and a count of zero. When the
 * selection or count changes, ChangedOptionListValueState turns the option's selection mode into a
 * quantity and calls EditOption. In assistant mode it then only raises an option-changed
 * notification; otherwise it flags the model and creates articles for the selected business
 * object. A count change on an unselected value sets IsSelected rather than editing the graph
 * directly.
 */
using Cyravex.Talnedor.Product.ConfigurationWizard.Core;using Cyravex.Business.Model;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels
{
  public class ArticleValueViewModel : ValueViewModel
  {
    private ConfigurationWizardModel _configurationWizardModel;
    private readonly IArticle _article;

    public ArticleValueViewModel(ConfigurationWizardModel configurationWizardModel, IBusinessObject articleOptionValue, IBusinessObject option)
      : base(configurationWizardModel, articleOptionValue, option)
    {
      _configurationWizardModel = configurationWizardModel;
      Option = option;
      ArticleOptionValue = articleOptionValue;

      if (articleOptionValue != null)
        _article = _configurationWizardModel.ConfigurationWizardService.GetArticle(_configurationWizardModel.ProductDefinitionGraph, ArticleOptionValue);

      // A null article value starts at zero; otherwise the count already recorded in the graph is
      // used.
      ValueCount = ArticleOptionValue == null ? 0 : _configurationWizardModel.ConfigurationWizardService.GetArticleCount(_configurationWizardModel.ProductDefinitionGraph, ArticleOptionValue);

      ValueCountChanged += OnValueCountChanged;
    }

    public IBusinessObject ArticleOptionValue { get; private set; }

    /// <summary>
    /// After disposal the handler is unhooked, and ChangedOptionListValueState returns early
    /// because Option is null.
    /// </summary>
    public override void Dispose()
    {
      base.Dispose();
      ValueCountChanged -= OnValueCountChanged;

      Option = null;
      _configurationWizardModel = null;
      ArticleOptionValue = null;
    }

    protected override void ChangedOptionListValueState()
    {
      if (Option == null)
      {
        return;
      }

      int count;
      // Example: in SingleCount mode a selected value with ValueCount 0 is sent as 1, one with
      // ValueCount 4 as 4, and an unselected one as 0. MultiCount sends the count whether or not
      // the value is selected. Unknown modes send 0.
      switch (ConfigurationWizardHelper.GetSelectionMode(Option))
      {
        case "Single":

          count = IsSelected ? 1 : 0;
          // In Single mode a value without an article sends 0 even when selected.
          if (ArticleOptionValue == null)
          {
            count = 0;
          }

          break;
        case "SingleCount":

          if (IsSelected)
          {
            count = ValueCount == 0 ? 1 : ValueCount;
          }
          else
          {
            count = 0;
          }

          break;
        case "MultiCount":

          count = ValueCount;
          break;
        case "Multi":

          count = IsSelected ? 1 : 0;
          break;
        default:

          count = 0;
          break;
      }

      // EditOption runs before the mode branch, so the graph is edited in both modes; its returned
      // articles are used only outside assistant mode.
      var articles = _configurationWizardModel.ConfigurationWizardService.EditOption(_configurationWizardModel.ProductDefinitionGraph, Option, ArticleOptionValue, IsSelected, count);
      if (_configurationWizardModel is { IsAssistent: true })
      {
        ConfigurationWizardHelper.RaiseOptionChanged(ArticleOptionValue);
      }
      else
      {
        // Without a graph or a selected business object, the option edit stands but no article is
        // created.
        if (_configurationWizardModel?.ProductDefinitionGraph == null || _configurationWizardModel.SelectedBusinessObject == null)
          return;

        _configurationWizardModel.GraphChangedByOption = true;
        _configurationWizardModel.ConfigurationWizardService.CreateArticle(_configurationWizardModel.ProductDefinitionGraph, articles, _configurationWizardModel.SelectedBusinessObject);
      }
    }

    /// <summary>
    /// Writes the backing field rather than the ValueCount property, bypassing whatever the
    /// property setter would trigger.
    /// </summary>
    public override void ChangedValueCountWithoutEvents(int newCount)
    {
      _valueCount = newCount;
    }

    public override object GetValue()
    {
      return ArticleOptionValue;
    }

    /// <summary>
    /// A value with no article counts as both active and visible.
    /// </summary>
    public override bool IsValueActiv => ArticleOptionValue == null || ConfigurationWizardHelper.GetActivStatus(ArticleOptionValue);

    public override bool IsValueVisible => ArticleOptionValue == null || ConfigurationWizardHelper.GetVisibleStatus(ArticleOptionValue);

    public override string OptionInternalName => _article?.Name;

    public IBusinessObject Option { get; private set; }

    private void OnValueCountChanged(int newCount)
    {
      if (IsSelected)
      {
        ChangedOptionListValueState();
      }
      else
      {
        IsSelected = true;
      }
    }

    public override string OptionValue
    {
      get => ArticleOptionValue?.Name;
    }

    public override string OptionText
    {
      get
      {
        // Also yields null after Dispose, because the model reference is cleared there.
        if (_article == null || _configurationWizardModel == null)
        {
          return null;
        }

        // The result is the localized article text, a space, and the article's Mlfb in
        // parentheses.
        return _configurationWizardModel.ConfigurationWizardService.GetLocaleText(_article, Cyravex.Base.Services.TextTypes.Text) + " (" + _article.Mlfb + ")";
      }
    }

    public void Refresh()
    {
      // Re-reads the selection from the model before the base refresh runs.
      IsSelected = ConfigurationWizardHelper.GetOptionValueSelectionState(_configurationWizardModel, ArticleOptionValue, Option);
      base.Refresh();
    }
  }
}
