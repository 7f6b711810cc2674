using System;
using System.IO;
using Cyravex.Base.Services;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.IpcConfigurator.Services;
using Cyravex.Text;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The IPC configurator: IpcService loads one IPC type's product-definition structure from the catalog (CAPD) file, at
/// the product-type level, runs its rules once, keeps it for the next request and names its selected IPC type; a
/// structure of another level is refused as an IPC type.
/// </summary>
[Collection("ServiceLocator")]
public class IpcJobTests
{
    [Fact]
    public void TheServiceLoadsOneIpcTypeStructureAndKeepsIt()
    {
        var locator = new Mock<IServiceLocator>();
        locator.Setup(l => l.GetInstance<IProductService>()).Returns(new Mock<IProductService>().Object);
        ServiceLocator.SetLocatorProvider(() => locator.Object);
        var capdFile = Path.GetTempFileName();
        try
        {
            var typeStructure = new ProductDefinitionGraph(ProductLevels.ProductType);
            var productDefinition = ProductDefinitionFactory.CreateProductDefinition();
            typeStructure.AddProductDefinition(productDefinition);
            var ipcType = ProductDefinitionFactory.CreateGroup("IPC427E", true, true);
            typeStructure.AddSubGroups(productDefinition, ipcType);
            typeStructure.AddSelectedProductType(productDefinition, ipcType);
            var serializer = new Mock<IDeliveryXmlSerializer>();
            serializer.Setup(s => s.Deserialize(capdFile, "IPC427E", ProductLevels.ProductType, It.IsAny<bool>())).Returns(typeStructure);
            var service = new IpcService(new Mock<ITextProvider<string>>().Object, new Mock<ISolutionGraph>().Object,
                new Mock<INormalizedTextService>().Object, new Mock<IAppAssemblyService>().Object, serializer.Object,
                new Mock<IProductDefinitionGraphService>().Object);

            Assert.Same(typeStructure, service.GetIpcTypeStructure("IPC427E", capdFile));
            Assert.Same(typeStructure, service.GetIpcTypeStructure("IPC427E", capdFile));
            serializer.Verify(s => s.Deserialize(capdFile, "IPC427E", ProductLevels.ProductType, It.IsAny<bool>()), Times.Once);
            Assert.Same(ipcType, service.GetIpcType(typeStructure));
            Assert.Throws<ArgumentException>(() => service.GetIpcType(new ProductDefinitionGraph(ProductLevels.ProductFamily)));
        }
        finally
        {
            File.Delete(capdFile);
        }
    }
}
