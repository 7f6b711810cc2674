/*
 * Implements IExternalConfigurator directly, without ExternalConfiguratorBase. The result offers
 * no external configuration: no variants, no cloud configuration, empty HTML and an empty result.
 * Only the article list is real, read through a DefaultArticleProvider for the device.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific;

internal class SizerConfigurator : IExternalConfigurator
{
    private readonly Device _device;
    private readonly IArticleProvider _articleProvider;

    /// <summary>
    /// The graph is used only to build the article provider, and the device is kept for
    /// InitialData.
    /// </summary>
    public SizerConfigurator(Device device, ISolutionGraph solutionGraph)
    {
        _device = device;
        _articleProvider = new DefaultArticleProvider(solutionGraph);
    }

    /// <summary>
    /// Articles are read on each call. IsCloudConfigurable is false, and the variant list is empty.
    /// </summary>
    public InitialData InitialData()
    {
        return new()
        {
            Variants = Enumerable.Empty<ConfiguratorVariant>(),
            Articles = _articleProvider.GetArticles(_device),
            IsCloudConfigurable = false
        };
    }

    public TextIds TextIds => new() { HeaderTextId = "Sizer.Header", DescriptionTextId = "Sizer.AboutSizerConfig" };

    /// <summary>
    /// Returns an empty string for any suggested Kmat.
    /// </summary>
    public string HtmlContent(string suggestedKmat) => string.Empty;

    /// <summary>
    /// The result string is not read; every call returns a new DtConfigurationResultArgument.
    /// </summary>
    public DtConfigurationResultArgument ProcessResult(string result)
    {
        return new DtConfigurationResultArgument();
    }
}
