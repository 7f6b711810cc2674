using System.Text;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.SelectionTool.Platform;
using Cyravex.SelectionTool.Platform.Product;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// Editions: an edition file is read (016's EditionHelper) and applied: the platform's cache works out what it hides
/// (EditionsCache) and the catalog's filters leave that out (EditionsServiceHelper). EditionsService itself shows WPF
/// message boxes, so it can't run here; the hidden sets it hands on are the cache's.
/// </summary>
public class EditionsJobTests
{
    private const string EditionXml = """
        <Edition Name="Machines" IsMlfbHiddenDefault="false" IsDeviceTypeHiddenDefault="true">
          <DeviceTypes>
            <DeviceType IsHidden="false">S7_1500</DeviceType>
            <DeviceType IsHidden="true">S7_1200</DeviceType>
            <DeviceType>ET200_SP</DeviceType>
          </DeviceTypes>
          <Mlfbs>
            <Mlfb IsHidden="true">6ES7211-1AE40-0XB0</Mlfb>
            <Mlfb IsHidden="false">6ES7511-1AK02-0AB0</Mlfb>
            <Mlfb IsHidden="false">6ES7131-6BF01-0BA0</Mlfb>
            <Mlfb>6ES7590-1AB60-0AA0</Mlfb>
          </Mlfbs>
        </Edition>
        """;

    [Fact]
    public void AnEditionIsReadAndHidesItsDeviceTypesAndArticles()
    {
        var edition = EditionHelper.LoadEditionFromFile(new MemoryStream(Encoding.UTF8.GetBytes(EditionXml)));
        // An article marked visible stays hidden when none of its device types is shown.
        var productService = new Mock<IProductService>();
        productService.Setup(p => p.GetDeviceTypeIdsForArticle("6ES7511-1AK02-0AB0", EditionsFilterMode.Use)).Returns(["S7_1500"]);
        productService.Setup(p => p.GetDeviceTypeIdsForArticle("6ES7131-6BF01-0BA0", EditionsFilterMode.Use)).Returns([]);
        var cache = new EditionsCache();
        var editionsService = new Mock<IEditionsService>();
        editionsService.Setup(e => e.GetHiddenDeviceTypes()).Returns(() => cache.HiddenDeviceTypesFor(edition));
        editionsService.Setup(e => e.GetHiddenMlfbs()).Returns(() => cache.HiddenMlfbsFor(edition, productService.Object));

        var deviceTypes = EditionsServiceHelper.ApplyEditionsFilterForDeviceType(["S7_1500", "S7_1200", "ET200_SP", "S7_300"], EditionsFilterMode.Use,
            editionsService.Object);
        var mlfbs = EditionsServiceHelper.ApplyEditionsFilterForMlfb(
            ["6ES7211-1AE40-0XB0", "6ES7511-1AK02-0AB0", "6ES7131-6BF01-0BA0", "6ES7590-1AB60-0AA0"], EditionsFilterMode.Use, editionsService.Object);

        Assert.Equal("Machines", edition.Name);
        Assert.Equal(["S7_1500", "S7_300"], deviceTypes);
        Assert.Equal(["6ES7511-1AK02-0AB0", "6ES7590-1AB60-0AA0"], mlfbs);
        Assert.Equal(4, EditionsServiceHelper.ApplyEditionsFilterForMlfb(mlfbs.Concat(["6ES7211-1AE40-0XB0", "X"]), EditionsFilterMode.None,
            editionsService.Object).Count());
    }
}
