using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems;

/// <summary>
/// Entscheidet, welche Artikel-Gruppe zum gewaehlten MultiFieldProtocol
/// eines ET200SP-MultiField-Interfacemoduls passt.
/// </summary>
public class Et200SpMultiFieldCompatibilityChecker
{
    private readonly IProductService _productService;

    public Et200SpMultiFieldCompatibilityChecker(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Liefert das gepluggte MultiField-Interfacemodul des IO-Devices oder
    /// <c>null</c>, wenn ein solches Modul im Graph nicht nachweisbar ist.
    /// </summary>
    public IArticle? PluggedMultiFieldInterfaceModule(Device device, ISolutionGraph solutionGraph)
    {
        if (device is null)
        {
            return null;
        }

        // Takes the first module on any of the device's racks that passes both group checks; null
        // when none does.
        var im = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph)
            .FirstOrDefault(IsMultiFieldInterfaceModule);

        return im;
    }

    /// <summary>
    /// Prueft, ob dieser Artikel ein MultiField-Interfacemodul ist: er muss
    /// sowohl in der gemeinsamen IM-Gruppe (Interfacemodule) als auch in der
    /// MultiField-Untergruppe liegen.
    /// </summary>
    private bool IsMultiFieldInterfaceModule(IArticle? m)
    {
        return m != null
               && _productService.IsMemberOfArticleGroup(m.Mlfb, "Interfacemodule")
               && _productService.IsMemberOfArticleGroup(m.Mlfb, "MultiField");
    }

    /// <summary>
    /// Liefert alle Artikel aus der Liste, die mit dem per
    /// <c>MultiFieldProtocol</c>-Property gewaehlten Protokoll nicht kompatibel
    /// sind.
    /// </summary>
    public IEnumerable<IArticle> GetArticlesMultiFieldNotUsableWith(
        IArticle multiFieldIm,
        IEnumerable<IArticle> articles)
    {
        // A null or non-MultiField module yields an empty result rather than an error.
        if (!IsMultiFieldInterfaceModule(multiFieldIm))
        {
            return Enumerable.Empty<IArticle>();
        }

        // When the property is missing or names an unlisted protocol, the group name is empty and
        // IsMemberOf returns false, so no article is reported as not usable.
        return articles.Where(a => IsMemberOf(ArticleGroupNotUsableWith(SelectedMultiFieldProtocolOf(multiFieldIm)), a));
    }

    /// <summary>
    /// Liefert alle Artikel aus der Liste, die mit dem per
    /// <c>MultiFieldProtocol</c>-Property gewaehlten Protokoll nur
    /// eingeschraenkt (LimitedUsable) kompatibel sind.
    /// </summary>
    public IEnumerable<IArticle> GetArticlesMultiFieldLimitedUsableWith(
        IArticle multiFieldIm,
        IEnumerable<IArticle> articles)
    {
        if (!IsMultiFieldInterfaceModule(multiFieldIm))
        {
            return Enumerable.Empty<IArticle>();
        }

        // Same fallback as above: an unknown or missing protocol makes no article count as
        // limited usable.
        return articles.Where(a => IsMemberOf(ArticleGroupLimitedUsableWith(SelectedMultiFieldProtocolOf(multiFieldIm)), a));
    }

    private bool IsMemberOf(string articleGroup, IArticle article)
    {
        // An empty group name means no group, so no article matches without asking the
        // product service.
        return !string.IsNullOrEmpty(articleGroup)
               && _productService.IsMemberOfArticleGroup(article.Mlfb, articleGroup);
    }

    private static string SelectedMultiFieldProtocolOf(IArticle multiFieldIm)
    {
        // A missing or non-string property value becomes an empty string, which the group lookups
        // map to an empty group name.
        return ((IGraphElement)multiFieldIm).GetProperty("MultiFieldProtocol") as string ?? string.Empty;
    }

    private static string ArticleGroupLimitedUsableWith(string selectedProtocol)
    {
        // Only these exact, case-sensitive protocol strings map to a group; anything else gives an
        // empty string.
        return selectedProtocol switch
        {
            "PROFINET" => "MultiFieldProfinetLimitedUsable",
            "Ethernet/IP" => "MultiFieldEthernetLimitedUsable",
            "Modbus" => "MultiFieldModbusLimitedUsable",
            _ => string.Empty,
        };
    }

    private static string ArticleGroupNotUsableWith(string selectedProtocol)
    {
        return selectedProtocol switch
        {
            "PROFINET" => "MultiFieldProfinetNotUsable",
            "Ethernet/IP" => "MultiFieldEthernetNotUsable",
            "Modbus" => "MultiFieldModbusNotUsable",
            _ => string.Empty,
        };
    }
}
