namespace Desktop.Common.UI.Backend.Interfaces;

/// <summary>
/// The articles of one product (as built by ArticleWithQuantityExtension: "\n#P#..." for primary
/// devices, "\n#S#..." for components) with the manufacturer they come from.
/// </summary>
public class ArticleInformation
{
    public ArticleInformation(string manufacturer, string articles)
    {
        Manufacturer = manufacturer;
        Articles = articles;
    }

    public string Manufacturer { get; }

    public string Articles { get; }
}
