// ArticleOption and ArticlePresentationOption: the article a selection results in (by its order number) and the
// picture of that article shown on a page (missing from the first commit).
using System.ComponentModel;
using Cyravex.Base.SelectionEngine.Options.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionEngine.Core.Configuration.Options;

namespace Cyravex.Base.SelectionEngine.Options.Article;

public class ArticleOption : DisplayOption
{
    public ArticleOption(string textId = "") : base(textId)
    {
        Mlfb.PropertyChanged += (_, _) => OnPropertyChanged(nameof(Article));
    }

    /// <summary>The order number of the resulting article (empty for none).</summary>
    public StringOption Mlfb { get; } = new();

    /// <summary>How many of the article are proposed for ordering.</summary>
    public IntOption ProposedOrderQuantity { get; } = new(1);

    /// <summary>The article's price as shown; the price service fills it.</summary>
    public PriceOption ArticlePrice => _articlePrice ??= new PriceOption(this);

    /// <summary>The command that shows the article with its sub-articles.</summary>
    public InfoCommandOption InfoCommand => _infoCommand ??= new InfoCommandOption(this);

    private PriceOption _articlePrice;
    private InfoCommandOption _infoCommand;

    /// <summary>The resulting article; null while no order number is set.</summary>
    public Cyravex.Business.SelectionTool.Model.Article Article =>
        string.IsNullOrWhiteSpace(Mlfb.Value) ? null : new Cyravex.Business.SelectionTool.Model.Article(Mlfb.Value);

    /// <summary>A presentation that shows this article's picture and follows its order number.</summary>
    public ArticlePresentationOption PresentAs(ImageTypes imageType = default)
    {
        return new ArticlePresentationOption(this, imageType);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Mlfb.Dispose();
            ProposedOrderQuantity.Dispose();
            _articlePrice?.Dispose();
            _infoCommand?.Dispose();
        }

        base.Dispose(disposing);
    }
}

/// <summary>The shown price of an article (a text, filled by the price service).</summary>
public class PriceOption : StringOption
{
    private readonly ArticleOption _owner;

    public PriceOption(ArticleOption owner)
    {
        _owner = owner;
    }

    /// <summary>The article priced; null while its order number is not set.</summary>
    public Cyravex.Business.SelectionTool.Model.Article ForArticle => _owner.Article;
}

/// <summary>The command of an article that shows its information.</summary>
public class InfoCommandOption : DisplayOption
{
    public InfoCommandOption(ArticleOption forArticle)
    {
        ForArticle = forArticle;
    }

    public ArticleOption ForArticle { get; }
}

public class ArticlePresentationOption : DisplayOption
{
    private readonly ArticleOption _article;
    private ImageTypes _imageType;

    public ArticlePresentationOption(ArticleOption article, ImageTypes imageType)
    {
        _article = article;
        _imageType = imageType;
        _article.Mlfb.PropertyChanged += OnMlfbChanged;
    }

    public string Mlfb => _article.Mlfb.Value;

    public ImageTypes ImageType
    {
        get => _imageType;
        set => SetField(ref _imageType, value);
    }

    private void OnMlfbChanged(object sender, PropertyChangedEventArgs e) => OnPropertyChanged(nameof(Mlfb));

    protected override void Dispose(bool disposing)
    {
        if (disposing) _article.Mlfb.PropertyChanged -= OnMlfbChanged;
        base.Dispose(disposing);
    }
}
