/*
 * Exposes one named optional article of a composition model as bindable properties, each
 * forwarding to the current option model. Refresh and Reset replace that model through base-class
 * helpers that receive RefreshOption as a change handler, so later model changes re-raise
 * notifications for all six properties.
 */
namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
  public class ArticleOptionViewModel : OptionalValueViewModelBase
  {
    private readonly string _optionName;

    /// <summary>
    /// Null until Refresh or Reset assigns it; the property getters read it directly.
    /// </summary>
    private Model.UserSelectionConfiguratorOptionalArticle _optionModel;

    public ArticleOptionViewModel(Core.IUserSelectionConfiguratorCore core, Model.UserSelectionConfiguratorComposition compositionModel, string optionName) : base(core, 
      compositionModel)
    {
      _optionName = optionName;
    }

    public string Mlfb
    {
      get => _optionModel.Mlfb;
      set => _optionModel.Mlfb = value;
    }

    public string ArticleText
    {
      get => _optionModel.ArticleText;
      set => _optionModel.ArticleText = value;
    }

    public int Count
    {
      get => _optionModel.Count;
      set => _optionModel.Count = value;
    }

    public string ImageUrl
    {
      get => _optionModel.ImageUrl;
      set => _optionModel.ImageUrl = value;
    }

    public bool IsAutoCreationRequested
    {
      get => _optionModel.Value;
      set
      {
        // Writes are dropped while no option model is loaded, so binding can set this before the
        // first Refresh.
        if (_optionModel == null) return;

        _optionModel.Value = value;
      }
    }

    public string InfoText
    {
      get => _optionModel.InfoText;
      set => _optionModel.InfoText = value;
    }

    public override Model.UserSelectionConfiguratorOptionalValueBase Option => _optionModel;

    protected override void RaisePropertiesChanged()
    {
      OnPropertyChanged(nameof(Mlfb));
      OnPropertyChanged(nameof(ArticleText));
      OnPropertyChanged(nameof(Count));
      OnPropertyChanged(nameof(ImageUrl));
      OnPropertyChanged(nameof(IsAutoCreationRequested));
      OnPropertyChanged(nameof(InfoText));

      base.RaisePropertiesChanged();
    }

    public override void Refresh()
    {
      base.Refresh();

      // The base helper gets the current model, the constructor's option name and the handler; its
      // result becomes the new model.
      _optionModel = RefreshOptionListItem(_optionModel, _optionName, RefreshOption);
    }

    public override void Reset()
    {
      base.Reset();

      // The helper returns the base option type, so this cast requires it to hand back an optional
      // article.
      _optionModel = (Model.UserSelectionConfiguratorOptionalArticle)ResetOption(_optionModel, RefreshOption);
    }

    private void RefreshOption(object sender, ComponentModel.ObjectChangedEventArgs e)
    {
      RaisePropertiesChanged();
    }
  }
}
