/*
 * Checks, for the V120 and the V130 AutomationML model, that the attributes a communication
 * interface carries as a device item survive saving and loading. Each test builds a project with
 * one device holding the interface and sets the same values. SaveAndLoad serializes the project to
 * an AML stream, deserializes that stream, initializes a model from it and returns the single
 * element of the single device of the imported project. Both tests then assert the same four
 * values on what comes back.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Aml.Common.Serialization;
using Xunit;
using V120 = Cyravex.Aml.Apc.V120;
using V130 = Cyravex.Aml.Apc.V130;

namespace Cyravex.Components.Tests;

public class AutomationMlCommunicationInterfaceTests
{
    /// <summary>
    /// Kept in UTC because the read value is converted with ToUniversalTime before it is compared.
    /// </summary>
    private static readonly DateTime Installed = new(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);

    /// <summary>
    /// Saves a project holding one device with the interface, loads the file again and returns the
    /// interface as the import reads it.
    /// </summary>
    private static IModelBase SaveAndLoad(ApcVersion version, IAutomationProject project, IModelBase device,
        IModelBase communicationInterface, CAEXFileInstanceHierarchy hierarchy)
    {
        device.AddElement(communicationInterface);
        project.AddElement(device);
        var file = new CAEXFile { FileName = "plant.aml", InstanceHierarchy = [hierarchy] };
        var stream = new AutomationMlSerializer().Serialize(new CaexWrapper(version, file), new WriterHeader());

        var read = ModelInitializerFactory.Initialize(AutomationMlSerializer.Deserialize(stream).CaexFile).GetAutomationProject();
        // The nested Assert.Single calls fail unless the read project holds exactly one device and
        // that device exactly one element, which is returned as the interface.
        return Assert.Single(Assert.Single(Assert.IsAssignableFrom<IAutomationProject>(read).Elements).Elements);
    }

    [Fact]
    public void V120_interface_keeps_its_device_item_attributes_through_save_and_load()
    {
        var factory = new V120.Implementation.ModelFactory();
        var project = factory.CreateProject("Plant");
        var item = factory.CreateCommunicationInterface("PROFINET interface");
        item.Manufacturer = "ACME";
        item.InstallationDate = Installed;
        item.ProductDesignationIec = "-K1";
        item.DeviceItemType = "Interface";
        item.DeviceItemTypeCustomized = true;

        // IsAssignableFrom fails unless the import reads the element back as this version's
        // communication interface, not just as a plain model element.
        var read = Assert.IsAssignableFrom<V120.Interface.ICommunicationInterface>(SaveAndLoad(ApcVersion.V120,
            project, factory.CreateDevice("D1", "PLC_1"), item, factory.CreateInstanceHierarchy("Plant", project)));

        Assert.Equal("ACME", read.Manufacturer);
        Assert.Equal(Installed, read.InstallationDate?.ToUniversalTime());
        Assert.Equal("-K1", read.ProductDesignationIec);
        Assert.True(read.DeviceItemTypeCustomized);
    }

    [Fact]
    public void V130_interface_keeps_its_device_item_attributes_through_save_and_load()
    {
        var factory = new V130.Implementation.ModelFactory();
        var project = factory.CreateProject("Plant");
        var item = factory.CreateCommunicationInterface("PROFINET interface");
        item.Manufacturer = "ACME";
        item.InstallationDate = Installed;
        item.ProductDesignationIec = "-K1";
        item.DeviceItemType = "Interface";
        item.DeviceItemTypeCustomized = true;

        var read = Assert.IsAssignableFrom<V130.Interface.ICommunicationInterface>(SaveAndLoad(ApcVersion.V130,
            project, factory.CreateDevice("D1", "PLC_1"), item, factory.CreateInstanceHierarchy("Plant", project)));

        Assert.Equal("ACME", read.Manufacturer);
        Assert.Equal(Installed, read.InstallationDate?.ToUniversalTime());
        Assert.Equal("-K1", read.ProductDesignationIec);
        Assert.True(read.DeviceItemTypeCustomized);
    }
}
