using System.IO;
using Cyravex.Base.Services;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.IpcConfigurator.Services;
using Cyravex.Text;
using Moq;
using Xunit;
using ArticleDefinition = Cyravex.Business.ProductDefinition.Model.Article.Article;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The IPC configurator: IpcService loads one IPC type's product-definition structure from the catalog (CAPD) file and
/// configures that IPC: the type's base article holds its master order number, each option value of a component
/// group sets characters of it through an MLFB-setter rule, and choosing an option gives the IPC's new order number.
/// </summary>
[Collection("ServiceLocator")]
public class IpcJobTests
{
    private const string BaseMlfb = "6AG4141-0AA00-0AA0";

    /// <summary>Adds "if <paramref name="value" /> is selected then character <paramref name="index" /> of the base article's MLFB is <paramref name="character" />".</summary>
    private static void AddMlfbSetter(ProductDefinitionGraph graph, OptionListValue value, ArticleDefinition baseArticle, int index, string character)
    {
        var setter = ProductDefinitionFactory.CreateConditionedAction("MlfbSetter.Processor." + value.Name);
        setter.MappingMode = MappingMode.Family;
        setter.DefinedIn = ProductLevels.ProductType;
        setter.ConditionedActionType = ConditionedActionType.IpcMlfbSetter;
        graph.AddConditionedAction(setter);
        var and = ProductDefinitionFactory.CreateLogicalOperator(LogicalOperators.And);
        graph.AddLogicalOperator(setter, and);
        var condition = ProductDefinitionFactory.CreateConditionExpression(CompareOperators.Equal);
        graph.AddExpressions(and, condition);
        graph.AddOperandsToExpression(ProductDefinitionFactory.CreateOperand(OperandPositions.Left, value, nameof(OptionValue.Selected), condition, 0),
            [ProductDefinitionFactory.CreateOperand(OperandPositions.Right, bool.TrueString, condition, 0)]);
        var action = ProductDefinitionFactory.CreateActionExpression(ActionOperators.MlfbModifier);
        graph.AddActionExpressions(setter, action);
        graph.AddOperandsToExpression(ProductDefinitionFactory.CreateOperand(OperandPositions.Left, baseArticle, nameof(ArticleDefinition.Mlfb), action, 0),
            [ProductDefinitionFactory.CreateOperand(OperandPositions.Right, index.ToString(), action, 0),
             ProductDefinitionFactory.CreateOperand(OperandPositions.Right, character, action, 1)]);
    }

    [Fact]
    public void TheServiceLoadsOneIpcTypeAndChoosingAnOptionChangesItsOrderNumber()
    {
        var locator = new Mock<IServiceLocator>();
        locator.Setup(l => l.GetInstance<IProductService>()).Returns(new Mock<IProductService>().Object);
        ServiceLocator.SetLocatorProvider(() => locator.Object);
        var capdFile = Path.GetTempFileName();
        try
        {
            // The IPC type, its base article with the master order number, and a processor group whose two values set
            // character 9 of it.
            var typeStructure = new ProductDefinitionGraph(ProductLevels.ProductType);
            var productDefinition = ProductDefinitionFactory.CreateProductDefinition();
            typeStructure.AddProductDefinition(productDefinition);
            var ipcType = ProductDefinitionFactory.CreateGroup("IPC427E", true, true);
            ipcType.ProductType = ipcType.DefaultActive = ipcType.DefaultVisible = true;
            typeStructure.AddSubGroups(productDefinition, ipcType);
            typeStructure.AddSelectedProductType(productDefinition, ipcType);
            var baseArticle = new ArticleDefinition(BaseMlfb, "IPC427E", ArticleTypes.M);
            typeStructure.AddArticle(ipcType, baseArticle);
            var processorGroup = ProductDefinitionFactory.CreateGroup("Processor", true, true);
            processorGroup.DefaultActive = processorGroup.DefaultVisible = true;
            typeStructure.AddSubGroups(ipcType, processorGroup);
            var processor = ProductDefinitionFactory.CreateOptionList("Processor");
            processor.Active = processor.Visible = processor.DefaultActive = processor.DefaultVisible = true;
            processor.DefinedIn = ProductLevels.ProductType;
            typeStructure.AddOptions(processorGroup, processor);
            var celeron = new OptionListValue("Celeron", "Celeron", true, true);
            var coreI7 = new OptionListValue("CoreI7", "Core i7", true, true) { Sorting = 1 };
            typeStructure.AddOptionValues(processor, [celeron, coreI7]);
            AddMlfbSetter(typeStructure, celeron, baseArticle, 9, "A");
            AddMlfbSetter(typeStructure, coreI7, baseArticle, 9, "B");

            var serializer = new Mock<IDeliveryXmlSerializer>();
            serializer.Setup(s => s.Deserialize(capdFile, "IPC427E", ProductLevels.ProductType, It.IsAny<bool>())).Returns(typeStructure);
            var service = new IpcService(new Mock<ITextProvider<string>>().Object, new Mock<ISolutionGraph>().Object,
                new Mock<INormalizedTextService>().Object, new Mock<IAppAssemblyService>().Object, serializer.Object,
                new ProductDefinitionGraphService());

            var structure = service.GetIpcTypeStructure("IPC427E", capdFile);
            Assert.Same(typeStructure, structure);
            Assert.Same(ipcType, service.GetIpcType(structure));

            // Without an order number the IPC starts from its base configuration.
            Assert.True(service.PreSelectIpcOptions(structure, null, true));
            Assert.True(celeron.Selected);
            Assert.Equal(BaseMlfb, service.GetIpcMasterMlfb(structure));

            // The preview names the order number the option would give and changes nothing.
            Assert.Equal("6AG4141-0BA00-0AA0", service.GetIpcMlfbWithSelectedListOptionValue(structure, coreI7));
            Assert.True(celeron.Selected);

            Assert.Equal("6AG4141-0BA00-0AA0", service.UpdateIpcMlfbByOption(structure, coreI7, processor));
            Assert.True(coreI7.Selected);
            Assert.False(celeron.Selected);
            Assert.Equal("6AG4141-0BA00-0AA0", service.GetIpcMasterMlfb(structure));

            // An order number selects its options again; a character no option sets, or a fixed position that differs,
            // is named by its index.
            Assert.True(service.PreSelectIpcOptions(structure, BaseMlfb, true));
            Assert.True(celeron.Selected);
            Assert.Equal(BaseMlfb, service.GetIpcMasterMlfb(structure));
            Assert.Equal(-1, service.GetFirstInvalidMlfbIndexForMlfb(structure, "6AG4141-0BA00-0AA0"));
            Assert.Equal(9, service.GetFirstInvalidMlfbIndexForMlfb(structure, "6AG4141-0CA00-0AA0"));
            Assert.Equal(8, service.GetFirstInvalidMlfbIndexForMlfb(structure, "6AG4141-1AA00-0AA0"));
        }
        finally
        {
            File.Delete(capdFile);
        }
    }
}
