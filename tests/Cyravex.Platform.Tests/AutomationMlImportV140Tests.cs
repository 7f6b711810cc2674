/*
 * Checks which device type the V140 AutomationML import derives for a device whose item holds a
 * nested item with its own order number. The test reaches the helper by reflection through the
 * import service's assembly. The catalogue mock reports every order number as existing and answers
 * every other query with an empty default.
 */
using System.Reflection;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140.Implementation;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// AutomationML import (V140): the device type that the import derives from a device's own article, when that
/// article's item holds further items with catalog order numbers.
/// </summary>
public class AutomationMlImportV140Tests
{
    [Fact]
    public void SoftStarterTypeComesFromTheDevicesOwnArticleAndNotFromANestedOne()
    {
        var factory = new ModelFactory();
        var device = factory.CreateDevice("device-1", "Soft starter");
        device.TypeIdentifier = "System:Device.DSStarter3RW5";
        var starter = factory.CreateDeviceItem("Starter");
        starter.TypeIdentifier = "OrderNumber:3RW5213-1AC04";
        var hmi = factory.CreateDeviceItem("HMI");
        hmi.TypeIdentifier = "OrderNumber:3RW5980-0HS00";
        starter.AddElement(hmi);
        device.AddElement(starter);
        var catalogue = new Mock<IProductService> { DefaultValue = DefaultValue.Empty };
        catalogue.Setup(p => p.CheckMlfbExists(It.IsAny<string>(), It.IsAny<EditionsFilterMode>())).Returns(true);

        var helper = typeof(ProjectImportExportService).Assembly
            .GetType("Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers.AutomationMlStructureHelper", true)!;
        var deviceType = helper.GetMethod("GetAutomationDeviceType", BindingFlags.Public | BindingFlags.Static,
            [typeof(IDevice), typeof(IProductService)])!.Invoke(null, [device, catalogue.Object]);

        // The expected type is the opening five characters of the starter's own order number; the
        // nested item's number begins differently.
        Assert.Equal("3RW52", deviceType);
    }
}
