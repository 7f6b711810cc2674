/*
 * Configures 3VA molded case circuit breakers, offering three KMAT variants. A variant is marked
 * primary when every article of the device matches its order number pattern. After the base
 * class's HTML pass, the page gets the first module's order number so an existing configuration
 * can be restored. The first-time or repeat power distribution page is chosen by previous
 * configuration.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;
using System.Text.RegularExpressions;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.Mccb3Va
{
  internal sealed partial class MoldedCaseCircuitBreakers3VaConfigurator : ExternalConfiguratorBase
  {
    private readonly MoldedCaseCircuitBreakers3VaModifierFactory _modifiers;
    /// <summary>
    /// Every entry needs a key in MlfbRegexes; otherwise IsConfiguredVariant returns false and the
    /// variant is never primary.
    /// </summary>
    private static readonly string[] VariantKmats = ["3VA", "3VA27", "3VAU"];

    private static readonly Dictionary<string, Regex> MlfbRegexes = new()
    {
      { "3VA", Regex3Va() },
      { "3VA27", Regex3Va27() },
      { "3VAU", Regex3Vau() }
    };


    public MoldedCaseCircuitBreakers3VaConfigurator(Device device, ISolutionGraph solutionGraph, ExternalConfiguratorConnectionInfo connectionInfo, MoldedCaseCircuitBreakers3VaModifierFactory modifiers, DefaultResultProcessor resultProcessor) 
      : base(device, new DefaultArticleProvider(solutionGraph), connectionInfo, modifiers.DefaultModifiers, resultProcessor)
    {
      _modifiers = modifiers;
    }

    public override TextIds TextIds => new TextIds
    {
      HeaderTextId = "MCCB3V.Header",
      DescriptionTextId = "MCCB3V.AboutConfig",
      OnlyWithInternetTextId = "MCCB3V.OnlyWithInternet",
      DefaultArticleTextId = "MoldedCaseCircuitBreakers3Va.Description",
      ErrorTextId = "MCCB3V.Text.ErrorHappenedText",
      ErrorHeaderTextId = "MCCB3V.Text.ErrorHappenedHeader",
      ConnectionFailedTextId = "MCCB3V.Connection.FailedMessage",
      ConnectionFailedHeaderTextId = "MCCB3V.Connection.FailedHeader"
    };

    /// <summary>
    /// Built lazily, so the articles are queried again for each variant on each enumeration.
    /// </summary>
    protected override IEnumerable<ConfiguratorVariant> Variants =>
      VariantKmats.Select(kmat =>
        new ConfiguratorVariant
        {
          Kmat = kmat,
          TextId = "MCCB3V.StartConfig." + kmat,
          IsPrimaryVariant = IsConfiguredVariant(kmat)
        });

    protected override string BaseHtml => !IsPreviouslyConfigured ? MallProductsResources.PowerdistributionHtmlFirst : MallProductsResources.PowerdistributionHtml;

    protected override string ModifyHtmlContent(string htmlContent, string kmat)
    {
      htmlContent = base.ModifyHtmlContent(htmlContent, kmat);

      // Uses the first article that is a Module; with none, mlfb is null and the modifier clears
      // the placeholder instead.
      var mlfb = ArticleProvider.GetArticles(Device).FirstOrDefault(a => a is Module)?.Mlfb;
      htmlContent = _modifiers.RestoreConfigurationModifier(mlfb).Modify(htmlContent);
      return htmlContent;
    }

    /// <summary>
    /// An unknown kmat or an empty article list gives false. Otherwise all articles must match, and
    /// IsMatch is unanchored, so the pattern may sit anywhere in the order number. For example,
    /// "3VA2110" matches only the "3VA" pattern, because the character after "3VA2" is "1" rather
    /// than "7".
    /// </summary>
    protected override bool IsConfiguredVariant(string kmat)
    {
      if (!MlfbRegexes.TryGetValue(kmat, out var regex))
      {
        return false;
      }

      var articles = ArticleProvider.GetArticles(Device).ToList();
      return articles.Count != 0 && articles.All(a => regex.IsMatch(a.Mlfb));
    }

    /// <summary>
    /// The "3VA2" branch needs one more character that is not "7", so a bare "3VA2" at the end does
    /// not match.
    /// </summary>
    [GeneratedRegex("3VA1|3VA2[^7]")]
    private static partial Regex Regex3Va();

    [GeneratedRegex("3VA27")]
    private static partial Regex Regex3Va27();

    [GeneratedRegex("3VA[56]")]
    private static partial Regex Regex3Vau();
  }
}
