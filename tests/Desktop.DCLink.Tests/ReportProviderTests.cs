/*
 * Feeds the DC link and common overview report providers a few faked groups, then checks which
 * groups become print results and what each report object holds. Each provider gets its data
 * source factory from the resolver passed to Configure, and here that resolver returns the same
 * factory for any Resolve call. Only groups of the DC link type yield DC link reports. The
 * overview depends on a parentless root group and on whether a DC link group sits below it.
 */
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.UI.PrintingNewGen;
using Desktop.Project.Infrastructure.Printing;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.DCLink.Tests;

/// <summary>
/// The print reports of 147 (DC link) and 192 (common overview) on a small project: which objects of the project they
/// print and which data each report carries. The data sources behind them (137's line module and DC link sources,
/// 147's DcLinkDataSource) format through the WPF IFormatHelper, which can't load here: the test hands in their
/// factories through the resolver, as 190 registers them.
/// </summary>
public class ReportProviderTests
{
    /// <summary>
    /// The construction type is read back as the enum's integer value, so Booksize and Combi differ
    /// only in this property.
    /// </summary>
    private static IReadOnlyDevice LineModule(TypeOfConstruction construction) => Fake<IReadOnlyDevice>.Of((name, args) => name switch
    {
        "get_Id" => "line-module",
        "get_DeviceType" => LineModuleDeviceType.GetInstance(),
        "GetProperty" when (string)args[0] == "TypeOfConstruction" => ((int)construction).ToString(),
        _ => null
    });

    /// <summary>
    /// Only the id, type, parent and devices are answered; anything else gets null.
    /// </summary>
    private static IReadOnlyExtensibleGroup Group(string id, ExtensibleGroupType type, IReadOnlyGroup parent, params IReadOnlyDevice[] devices)
        => Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Id" => id,
            "get_Type" => type,
            "GetParent" => parent,
            "GetDevices" => devices,
            _ => null
        });

    [Fact]
    public void DcLinkReport_PrintsEachDcLinkGroup_WithItsLineModule_UnlessTheLineModuleIsACombi()
    {
        var messages = new DeviceStatusMessagesData();
        // The power calculation method comes back as a byte, and the message object is kept so the
        // test can check that it reaches the report unchanged.
        var dcLinkData = Fake<IDcLinkDataSource>.Of((name, _) => name switch
        {
            "GetPowerCalculationMethod" => (byte)1,
            "GetAllDeviceStatusMessages" => messages,
            _ => null
        });
        var lineModuleData = Fake<ILineModuleDataSource>.Of((name, _) => name == "GetProductImage" ? new byte[] { 7 } : null);
        // A DC link source exists only for the two DC link ids; every line module gets the same
        // source, whose product image is the single byte 7.
        var factory = Fake<ILineModuleDataSourceFactory>.Of((name, args) => name switch
        {
            "GetDcLinkDataSource" when (string)args[0] == "dc-link-1" || (string)args[0] == "dc-link-2" => dcLinkData,
            "GetLineModuleDataSource" => lineModuleData,
            _ => null
        });
        var provider = new DcLinkReportProvider();
        provider.Configure(Fake<IInstanceProvider>.Of((name, _) => name == "Resolve" ? factory : null));
        var dcLink = Group("dc-link-1", DcLinkGroupType.GetInstance(), null, LineModule(TypeOfConstruction.Booksize));
        var combiDcLink = Group("dc-link-2", DcLinkGroupType.GetInstance(), null, LineModule(TypeOfConstruction.Combi));
        var otherGroup = Group("other", null, null);

        // The non-DC-link group in the middle yields no result, and the DC link groups keep their
        // order.
        var results = provider.CreateResults(new IReadOnlyAccessor[] { dcLink, otherGroup, combiDcLink }).Cast<PrintReportResult>().ToList();

        Assert.Equal(new[] { "dc-link-1", "dc-link-2" }, results.Select(r => r.Sources.Single().Id));
        var report = Assert.IsType<DcLinkReportObject>(results[0].Content);
        Assert.Equal(1, report.PowerCalculationMethod);
        // The messages that 002's layout prints under AllDeviceStatusMessages.
        Assert.Same(messages, report.AllDeviceStatusMessages);
        Assert.Equal(new byte[] { 7 }, report.LineModuleReportObject.ProductImage);
        // The combi DC link still gets a report, but with no line module part.
        Assert.Null(((DcLinkReportObject)results[1].Content).LineModuleReportObject);
    }

    [Fact]
    public void CommonOverview_PrintsTheProjectRootOnce_WhenItHoldsSizerObjects()
    {
        var labels = new GeneralLabelsData { GroupName = "Project" };
        var overview = Fake<ICommonOverviewDataSource>.Of((name, _) => name == "GetGeneralLabels" ? labels : null);
        var factory = Fake<ICommonOverviewDataSourceFactory>.Of((name, _) => name == "GetCommonOverviewDataSource" ? overview : null);
        var provider = new CommonOverviewReportProvider();
        provider.Configure(Fake<IInstanceProvider>.Of((name, _) => name == "Resolve" ? factory : null));
        // The root has no parent, which makes it the project root, and the DC link under it gives
        // the project a sizer object.
        var root = Group("root", null, null);
        var dcLink = Group("dc-link-1", DcLinkGroupType.GetInstance(), root);

        var result = Assert.IsType<PrintReportResult>(Assert.Single(provider.CreateResults(new IReadOnlyAccessor[] { root, dcLink })));

        // The overview's only source is the root, not the DC link, even though both were passed
        // in.
        Assert.Same(root, result.Sources.Single());
        Assert.Same(labels, Assert.IsType<CommonOverviewReportObject>(result.Content).GeneralLabels);
        // A sub-tree (its first group has a parent) or a project without sizer objects prints no overview.
        Assert.Empty(provider.CreateResults(new IReadOnlyAccessor[] { dcLink }));
        Assert.Empty(provider.CreateResults(new IReadOnlyAccessor[] { root, Group("plain", null, root) }));
    }
}
