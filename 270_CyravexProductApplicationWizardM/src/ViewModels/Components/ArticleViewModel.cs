using Cyravex.Plugin;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Components;

/// <summary>An article to choose, with its name and description in the current language.</summary>
internal class ArticleViewModel
{
    public ArticleViewModel(string mlfb, ITranslatorFactory translator)
    {
        Mlfb = mlfb;
        var text = translator.ForArticle(mlfb);
        Name = text.Name;
        Description = text.Description;
    }

    public string Mlfb { get; }

    public string Name { get; }

    public string Description { get; }

    public override string ToString() => Mlfb;
}
