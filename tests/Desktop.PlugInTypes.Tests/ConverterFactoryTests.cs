/*
 * Both factories are built on chains of fakes that resolve the way a project does: project to axis
 * to frequency converter in the first test, and project to DC link to line module in the second.
 * Each fake answers only the members named in its handler and returns null for the rest. The first
 * test expects the DriveCliq info to be empty when the only stored article is an additional
 * product. The second expects the start-configuration builder to report the order number it was
 * given when the line module stores no articles.
 */
using System.Collections.Generic;
using System.Globalization;
using Desktop.Converter.Infrastructure.Factories.FrequencyConverter;
using Desktop.Converter.Infrastructure.Factories.LineModule;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.PlugInTypes.Tests;

/// <summary>
/// The converter factories on a project whose converter holds no primary article yet. The printouts of 137 format
/// through IFormatHelper, whose icon members return System.Windows.Controls.Image and so can't load here.
/// </summary>
public class ConverterFactoryTests
{
    [Fact]
    public void DriveCliq_info_of_a_frequency_converter_without_a_primary_article_is_empty()
    {
        // The one article is an AdditionalProduct, so the converter has articles but none of them
        // is primary.
        var articles = new List<ArticleWithQuantity> { new("6SL3255-0AA00-4CA1", ArticleType.AdditionalProduct) };
        var converter = Fake<IReadOnlyFrequencyConverter>.Of((name, _) => name == "GetArticles" ? articles : null);
        var axis = Fake<IReadOnlyAxis>.Of((name, _) => name == "GetFrequencyConverter" ? converter : null);
        // The project returns "axis-1" and the same axis for any device id, so "freq-conv-1" needs
        // no mapping of its own.
        var project = Fake<IReadOnlyProject>.Of((name, _) => name switch
        {
            "GetAxisIdByDevice" => "axis-1",
            "GetAxisByDevice" => axis,
            _ => null
        });

        var info = new FreqConvDqInfoFactory(project).Create("freq-conv-1");

        // Order number and short options are compared as one tuple, so a failure shows both values
        // together.
        Assert.Equal((string.Empty, string.Empty), (info.OrderNumber, info.ShortOptions));
    }

    [Fact]
    public void Start_configuration_of_a_new_line_module_without_a_stored_article_uses_the_base_type()
    {
        // GetArticles returns an empty list rather than null, so the builder sees a line module
        // with no stored article at all.
        var lineModule = Fake<IReadOnlyLineModule>.Of((name, _) => name switch
        {
            "get_Id" => "line-module-1",
            "GetArticles" => new List<ArticleWithQuantity>(),
            _ => null
        });
        var dcLink = Fake<IReadOnlyDCLink>.Of((name, _) => name switch
        {
            "get_Id" => "dc-link-1",
            "GetLineModuleById" => lineModule,
            _ => null
        });
        var project = Fake<IReadOnlyProject>.Of((name, _) => name == "GetDCLinkByDevice" ? dcLink : null);
        var dimSpecProvider = Fake<IDcLinkDimSpecProviderForLineModule>.Of();
        // Only GetDimSpecProvider is answered, with an empty provider fake; every other factory
        // member returns null.
        var dcLinkFactory = Fake<IDCLinkForLineModuleFactory>.Of((name, _) => name == "GetDimSpecProvider" ? dimSpecProvider : null);
        var factory = new LineModuleConfigInputBuilderFactory(project, Fake<IDBAdapterForLineModules>.Of(), Fake<IConfigContextMapper>.Of(), dcLinkFactory);

        // The second argument is null and the third is the order number that the assertion expects
        // back as the primary order number.
        var builder = factory.GetLineModuleInputBuilder4StartConfig("line-module-1", null, "6SL3130-7TE21-6AA4", CultureInfo.InvariantCulture);

        Assert.Equal("6SL3130-7TE21-6AA4", builder.GetPrimaryOrderNumber());
    }
}
