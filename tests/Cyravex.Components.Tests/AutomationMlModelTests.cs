/*
 * Round-trips the AutomationML model. ModelFactory builds a project tree, and CreateDocument wraps
 * it in a CAEXFile whose additional information holds a WriterHeader element carrying the version.
 * ModelInitializerFactory then reads that file back. The header version decides which model the
 * reader builds, so both tests depend on how CreateDocument places it.
 */
using System.Xml;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Implementation;
using Cyravex.Aml.Common.Schema;
using Xunit;
using V140 = Cyravex.Aml.Apc.V140.Interface;

namespace Cyravex.Components.Tests;

public class AutomationMlModelTests
{
    /// <summary>
    /// A CAEX file as the export writes it: the APC version in the additional information and
    /// the project in the first instance hierarchy.
    /// </summary>
    private static CAEXFile CreateDocument(string version, IAutomationProject project, ModelFactory factory)
    {
        // The element is created from a throwaway XmlDocument; only the element itself is stored
        // in the file.
        var header = new XmlDocument().CreateElement("WriterHeader");
        header.SetAttribute("Version", version);
        return new CAEXFile
        {
            FileName = "plant.aml",
            AdditionalInformation = [new XmlNode[] { header }],
            InstanceHierarchy = [factory.CreateInstanceHierarchy("Plant", project)]
        };
    }

    [Fact]
    public void V140_project_with_a_device_in_a_user_folder_is_read_back_as_typed_model()
    {
        var factory = new ModelFactory();
        var project = factory.CreateProject("Plant");
        var folder = factory.CreateDeviceUserFolder("F1", "Hall 1");
        var device = (V140.IDevice)factory.CreateDevice("D1", "PLC_1");
        device.TypeIdentifier = "OrderNumber:6ES7 512-1CK01-0AB0";
        device.Manufacturer = "ACME";
        // The rail item is created as built-in at position 0, and the read-back test checks the
        // BuiltIn flag.
        device.AddElement(factory.CreateDeviceItem("Rail", true, 0));
        folder.AddElement(device);
        project.AddElement(folder);

        // The "1.4.0" header makes the reader build the typed V140 model, which is why the
        // assertions cast to V140 interfaces.
        var read = ModelInitializerFactory.Initialize(CreateDocument("1.4.0", project, factory)).GetAutomationProject();

        var readProject = Assert.IsAssignableFrom<IAutomationProject>(read);
        // Assert.Single also proves that the folder is the project's only element and that the
        // device is the folder's only element.
        var readFolder = Assert.IsAssignableFrom<IDeviceUserFolder>(Assert.Single(readProject.Elements));
        var readDevice = Assert.IsAssignableFrom<V140.IDevice>(Assert.Single(readFolder.Elements));
        Assert.Equal("PLC_1", readDevice.Name);
        Assert.Equal("OrderNumber:6ES7 512-1CK01-0AB0", readDevice.TypeIdentifier);
        Assert.Equal("ACME", readDevice.Manufacturer);
        var item = Assert.IsAssignableFrom<V140.IDeviceItem>(Assert.Single(readDevice.Elements));
        Assert.True(item.BuiltIn);
        Assert.Equal("Rail", item.Name);
    }

    [Fact]
    public void Version_of_the_document_selects_the_model_and_a_missing_version_is_rejected()
    {
        var factory = new ModelFactory();
        var document = CreateDocument("1.2.0", factory.CreateProject("Plant"), factory);

        Assert.Equal(ApcVersion.V120, ModelInitializerFactory.GetApcVersion(document));
        // A version outside the known set maps to ApcVersion.Unknown rather than throwing.
        Assert.Equal(ApcVersion.Unknown, ModelInitializerFactory.GetApcVersion(CreateDocument("2.0.0", factory.CreateProject("P"), factory)));
        // Emptying AdditionalInformation removes the header. GetApcVersion then throws an
        // ArgumentException or a derived type.
        document.AdditionalInformation = [];
        Assert.ThrowsAny<ArgumentException>(() => ModelInitializerFactory.GetApcVersion(document));
    }
}
