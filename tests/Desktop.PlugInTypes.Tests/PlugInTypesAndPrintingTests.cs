/*
 * Exercises several desktop plug-in helpers on fake projects, devices and containers. It covers
 * how Product reads an order number, which articles count as DRIVE-CLiQ articles, and which safety
 * function names the control electronics printing lists. It also checks how two printing helpers
 * filter and group status messages. Article and Container build read-only fakes, and Message
 * creates status messages through their non-public constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.CE.Infrastructure.Printing;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.PrintingModule.Helpers;
using Desktop.Common.PlugIn.Types.ProductAdapter;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.DQ.PlugIn.Types.Article;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.PlugInTypes.Tests;

/// <summary>
/// The desktop plug-in types (129, 157) and the printing data (113, 123, 133) on a small project made of fakes.
/// </summary>
public class PlugInTypesAndPrintingTests
{
    /// <summary>
    /// Id and Mlfb both return the order number. For a missing key, FirstOrDefault returns the
    /// default tuple, so GetProperty yields null.
    /// </summary>
    private static IReadOnlyArticle Article(string mlfb, params (string Key, string Value)[] properties)
        => Fake<IReadOnlyArticle>.Of((name, args) => name switch
        {
            "get_Mlfb" => mlfb,
            "get_Id" => mlfb,
            "GetProperty" => properties.FirstOrDefault(p => p.Key == (string)args[0]).Value,
            _ => null
        });

    private static IReadOnlyArticleContainer Container(string type, params IReadOnlyArticle[] articles)
        => Fake<IReadOnlyArticleContainer>.Of((name, _) => name switch
        {
            "get_ContainerType" => type,
            "GetArticles" => articles,
            _ => null
        });

    // The host creates status messages; the test plays the host.
    private static StatusMessage Message(string text, CalculationResultType type)
        => (StatusMessage)Activator.CreateInstance(typeof(StatusMessage), BindingFlags.Instance | BindingFlags.NonPublic, null,
            new object[] { text, type, "calc", null, null }, null);

    [Fact]
    public void ProductReadsTheOrderNumberAndShortOptionsOfThePrimaryArticleOfAContainer()
    {
        // Only the motor article is marked primary, and it follows the brake in the container, so
        // the product must pick by the flag rather than by position.
        var motor = Article("1FK7042-5AF71-1DA0-Z G47+N05", ("Type", "Article"), ("isPrimaryArticle", "1"));
        var brake = Article("6SL3000-0BE21-6DA0", ("Type", "Article"));
        var device = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_DeviceType" => DeviceType.OtherDevice,
            "GetContainers" => new[] { Container("Inverter"), Container("Motor", brake, motor) },
            _ => null
        });
        var graph = Fake<IReadOnlyGraph>.Of((name, args) => name == "GetDevice" && (string)args[0] == "axis-motor" ? device : null);

        (string orderNumber, string shortOptions) = new Product("axis-motor", graph).GetProductOrderNumber("Motor");

        // Hyphens are dropped from the part before "-Z", and the text after the space becomes the
        // short options: "1FK7042-5AF71-1DA0-Z G47+N05" gives "1FK70425AF711DA0" and "G47+N05".
        Assert.Equal("1FK70425AF711DA0", orderNumber);
        Assert.Equal("G47+N05", shortOptions);
        // A container type the device lacks yields two empty strings rather than null.
        Assert.Equal((string.Empty, string.Empty), new Product("axis-motor", graph).GetProductOrderNumber("LineModule"));
    }

    [Fact]
    public void OnlyDriveCliqArticlesOfAConnectionContainerCountAsDqArticles()
    {
        var cable = Article("6FX5002-2DC10-1AF0", ("Type", "Article"), ("ArticleAtConnectionType", ((int)ArticleAtConnectionType.BasicDriveCliQCable).ToString()));
        var powerCable = Article("6FX5002-5CN06-1AF0", ("Type", "Article"), ("ArticleAtConnectionType", ((int)ArticleAtConnectionType.BasicCable).ToString()));
        // This article has no ArticleAtConnectionType at all, so its lookup returns null.
        var untyped = Article("6SL3055-0AA00-2TA0", ("Type", "Article"));
        var container = Container("AdditionalConfiguration", cable, powerCable, untyped);

        // Only the BasicDriveCliQCable article remains; the power cable and the untyped article
        // are filtered out.
        Assert.Equal(new[] { cable }, container.GetDQArticles().ToArray());
        Assert.False(container.IsCentralContainer());
        // Here the container type alone decides: AdditionalConfiguration is not central, while
        // DriveCliqConnection is, even with no articles.
        Assert.True(Container("DriveCliqConnection").IsCentralContainer());
    }

    [Fact]
    public void ControlElectronicsPrintingListsTheSafetyFunctionsOfTheAxisUpToItsHighestCategory()
    {
        var settings = Fake<IPortfolioSettings>.Of((name, _) => name == "GetSafetyFunctions" ? SafetyFunctions.STO | SafetyFunctions.SS1t | SafetyFunctions.SLS : null);
        var axis = Fake<IAxis>.Of((name, _) => name == "GetPortfolioSettings" ? settings : null);
        var project = Fake<IProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "axis-1" ? axis : null);
        // Only the project argument of the factory is set; the resulting data source looks up the
        // axis by id.
        var dataSource = new ControlElectronicsDataSourceFactory(project, null, null, null, null, null).GetControlElectronicsDataSource();

        // Each flag set in the settings maps to a display name, with SS1t written as SS1-t. An
        // axis id the project doesn't know gives an empty list.
        Assert.Equal(new[] { "STO", "SS1-t", "SLS" }, dataSource.GetSelectedSafetyFunctionsName("axis-1").ToArray());
        Assert.Empty(dataSource.GetSelectedSafetyFunctionsName("no-axis"));
    }

    [Fact]
    public void DevicePrintingDropsEmptyMessagesAndGroupsErrorsWarningsAndTheRest()
    {
        var messages = new[]
        {
            Message("info", CalculationResultType.Info), Message("none", CalculationResultType.None),
            Message("error", CalculationResultType.Error), Message("warning", CalculationResultType.Warning),
            Message("ok", CalculationResultType.Ok)
        };
        var status = Fake<ISizerStatusCalculationService>.Of((name, args) => name == "GetMessagesDirect" && (string)args[0] == "cu-1" ? messages : null);

        // The input order is info, none, error, warning, ok. The helper drops the None message and
        // returns the rest as error, warning, info, ok.
        var printed = DataSourceHelper.GetStatusMessages("cu-1", status).ToList();
        var groups = DataSourceHelper.GroupMessages(printed);

        Assert.Equal(new[] { "error", "warning", "info", "ok" }, printed.Select(m => m.Message));
        // Grouping puts errors and Ok messages together first, warnings second and infos third.
        Assert.Equal(new[] { "error", "ok" }, groups[0].Select(m => m.Message));
        Assert.Equal(new[] { "warning" }, groups[1].Select(m => m.Message));
        Assert.Equal(new[] { "info" }, groups[2].Select(m => m.Message));
        // A null device id yields no messages at all.
        Assert.Empty(DataSourceHelper.GetStatusMessages(null, status));
    }

    [Fact]
    public void UiPrintingPutsWarningsAndErrorsBeforeInfosAndTheRest()
    {
        var messages = new[]
        {
            Message("ok", CalculationResultType.Ok), Message("info", CalculationResultType.Info),
            Message("error", CalculationResultType.Error), Message("none", CalculationResultType.None),
            Message("warning", CalculationResultType.Warning)
        };
        var status = Fake<IStatusCalculationService>.Of((name, args) => name == "GetMessagesDirect" && (string)args[0] == "motor-1" ? messages : null);

        // Unlike the device printing helper, this one groups errors with warnings first, infos
        // second and Ok third; the None message appears in none of these groups.
        var groups = DataCollectorHelper.GroupMessages(DataCollectorHelper.GetStatusMessages("motor-1", status).ToList());

        Assert.Equal(new[] { "error", "warning" }, groups[0].Select(m => m.Message));
        Assert.Equal(new[] { "info" }, groups[1].Select(m => m.Message));
        Assert.Equal(new[] { "ok" }, groups[2].Select(m => m.Message));
    }
}
