/*
 * Keeps a graphic presenter in step with an article presentation option. When the option's Mlfb or
 * ImageType changes, a new presenter is built from the Mlfb and image-type metadata from the
 * product service. A blank Mlfb clears the presenter. GraphicPresenter raises change notification
 * so bound views update. Nothing is written back to the configuration: WriteValueIntoConfiguration
 * only re-attaches the change handler, and Dispose detaches it.
 */
using System.ComponentModel;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.Article;

public class ArticlePresentationOptionViewModel :
    BaseOptionViewModel<ArticlePresentationOption>
{
    private readonly ArticlePresentationOption? _articlePresentationOption;
    private readonly ITstServiceWrapper _tstServiceWrapper;
    private IGraphicPresenterArea? _graphicPresenter;

    public ArticlePresentationOptionViewModel(ArticlePresentationOption articlePresentationOption, ITstServiceWrapper tstServiceWrapper)
        : base(articlePresentationOption.Guid)
    {
        _articlePresentationOption = articlePresentationOption;
        _tstServiceWrapper = tstServiceWrapper;
        // The handler is subscribed before the first presenter is built. The constructor then
        // builds that presenter from its argument, because Option() may not be ready yet.
        _articlePresentationOption.PropertyChanged += OnPropertyChanged;

        SetGraphicPresenter(articlePresentationOption);
    }

    //Needed for decoration
    public ArticlePresentationOptionViewModel() : base(Guid.Empty)
    {
    }

    public IGraphicPresenterArea? GraphicPresenter
    {
        get => _graphicPresenter;
        set
        {
            _graphicPresenter = value;
            OnPropertyChanged(nameof(GraphicPresenter));
        }
    }

    public override void WriteValueIntoConfiguration()
    {
        ArticlePresentationOption? option = Option();
        
        if (option is not null)
        {
            // Removing the handler before adding it means repeated calls leave a single
            // subscription instead of stacking handlers.
            option.PropertyChanged -= OnPropertyChanged;
            option.PropertyChanged += OnPropertyChanged;
        }
    }

    public override bool IsValueDifferentFromConfiguration()
    {
        // This view model holds no editable value, so it never reports a pending change.
        return false;
    }

    public override void Dispose()
    {
        base.Dispose();
        
        ArticlePresentationOption? option = Option();
        if (option is not null) option.PropertyChanged -= OnPropertyChanged;
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only these two properties affect the presenter. Any other property change is ignored.
        if (e.PropertyName is nameof(ArticlePresentationOption.Mlfb) or nameof(ArticlePresentationOption.ImageType))
        {
            SetGraphicPresenter();
        }
    }

    /// <summary>
    /// The handler ignores the event sender and re-reads the current option through Option(). If
    /// there is no option, it does nothing.
    /// </summary>
    private void SetGraphicPresenter()
    {
        ArticlePresentationOption? option = Option();
        
        if (option is null) return;
        
        SetGraphicPresenter(option);
    }

    private void SetGraphicPresenter(ArticlePresentationOption option)
    {
        // A null, empty or whitespace Mlfb clears the presenter rather than calling the factory.
        if (string.IsNullOrWhiteSpace(option.Mlfb))
        {
            GraphicPresenter = null;
            return;
        }

        var metaInfos = new GraphicMetaInfos(_tstServiceWrapper.ProductService, option.ImageType);
        
        GraphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(option.Mlfb, metaInfos);
    }
}
