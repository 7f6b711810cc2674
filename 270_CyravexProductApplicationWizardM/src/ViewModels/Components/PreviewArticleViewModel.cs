using Cyravex.Plugin;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Components;

/// <summary>One row of the result preview: an article, how many of it and the device it goes to.</summary>
internal class PreviewArticleViewModel
{
    public PreviewArticleViewModel(string mlfb, int count, string deviceName, ITranslatorFactory translator)
    {
        Mlfb = mlfb;
        Count = count;
        DeviceName = deviceName;
        Name = translator.ForArticle(mlfb).Name;
    }

    public string Mlfb { get; }

    public int Count { get; }

    public string DeviceName { get; }

    public string Name { get; }
}
