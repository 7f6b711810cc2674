/*
 * Tests the product catalog end to end over files written into a temporary data folder. WriteOther
 * puts each file under the folder's ApplicationData\Other subfolder. CreateProductService then
 * installs feature and locator mocks and builds XmlProductService over an XmlDatabaseService that
 * reads the folder. The first test uses that service to browse one device type's catalog tree and
 * to search it by part of an order number. The second test only deserializes a single properties
 * relation element with XmlSerializer and does not touch the folder.
 */
using System.Globalization;
using System.Xml.Serialization;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.CatalogFilters;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;
using Cyravex.SelectionTool.Platform.Data.XmlService;
using Cyravex.SelectionTool.Platform.Product;
using Cyravex.SelectionTool.Platform.Product.Provider;
using Cyravex.SelectionTool.ProductSystem.XML;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Structures;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// The product catalog as XmlProductService reads it through XmlDatabaseService from the data folder that the settings
/// name: a device type's catalog tree with its texts, and an order number found in it; and a relation between two
/// property keys as its schema reads it.
/// </summary>
public class CatalogJobTests : IDisposable
{
    /// <summary>
    /// The root namespace that the availability, catalog, article, group and application property
    /// files and the relation element each extend with their own element name.
    /// </summary>
    private const string Ns = "http://www.cyravex.de/XmlData/";
    /// <summary>
    /// xUnit creates a class instance for each test, so each test gets its own folder, which
    /// Dispose deletes with its contents.
    /// </summary>
    private readonly string _data = Directory.CreateTempSubdirectory("catalog").FullName;

    public void Dispose() => Directory.Delete(_data, true);

    [Fact]
    public void TheCatalogIsBrowsedAndAProductFoundByItsOrderNumber()
    {
        WriteOther("ApplicationProperties.xml", $"""
            <ApplicationProperties xmlns="{Ns}ApplicationProperties">
              <ApplicationProperty Id="S7_1500" Key="ApplicationModule" Value="TIA Selection Tool" />
            </ApplicationProperties>
            """);
        WriteOther("ArticleAvailabilities.xml", $"""
            <ArticleAvailabilities xmlns="{Ns}ArticleAvailabilities">
              <ArticleAvailability Mlfb="6ES7511-1AK02-0AB0" BasedOnMlfbMissing="False" MileStone="" />
            </ArticleAvailabilities>
            """);
        // CatalogPosition builds the tree: 0.1 and 0.2 are the two folders under the root, 0.1.1
        // and 0.1.2 are the CPUs in the first folder and 0.2.1 is the input module in the second;
        // the search below returns such positions.
        WriteOther("Catalogs.xml", $"""
            <Catalogs xmlns="{Ns}Catalogs">
              <Catalog CatalogItemID="CPU" CatalogPosition="0.1" CatalogItemType="Folder" Device="S7_1500" />
              <Catalog CatalogItemID="6ES7511-1AK02-0AB0" CatalogPosition="0.1.1" CatalogItemType="Article" Device="S7_1500" />
              <Catalog CatalogItemID="6ES7513-1AL02-0AB0" CatalogPosition="0.1.2" CatalogItemType="Article" Device="S7_1500" />
              <Catalog CatalogItemID="DI" CatalogPosition="0.2" CatalogItemType="Folder" Device="S7_1500" />
              <Catalog CatalogItemID="6ES7521-1BH00-0AB0" CatalogPosition="0.2.1" CatalogItemType="Article" Device="S7_1500" />
            </Catalogs>
            """);
        WriteOther("Articles.xml", $"""
            <Articles xmlns="{Ns}Articles">
              <Article Mlfb="6ES7511-1AK02-0AB0" Type="M" />
              <Article Mlfb="6ES7513-1AL02-0AB0" Type="M" />
              <Article Mlfb="6ES7521-1BH00-0AB0" Type="M" />
            </Articles>
            """);
        WriteOther("Groups.xml", $"""
            <Groups xmlns="{Ns}Groups">
              <Group GroupName="Cpu" GroupMember="6ES7511-1AK02-0AB0" />
              <Group GroupName="Cpu" GroupMember="6ES7513-1AL02-0AB0" />
              <Group GroupName="OnlyWhenLoggedIn" GroupMember="6ES7521-1BH00-0AB0" />
            </Groups>
            """);
        // No technical property: header line, then zero keys, key groups, value groups and id lines.
        WriteOther("Properties_Mappings.txt", "Properties\n0\n0\n0\n0\n");
        WriteOther("Properties_Values.xml", "<Properties />");
        // The texts file has no namespace and maps each id, the device type id included, to the
        // display text the asserts read.
        WriteOther("Texts_en.xml", """
            <Texts>
              <Text TextID="S7_1500" TextValue="S7-1500" />
              <Text TextID="CPU" TextValue="CPUs" />
              <Text TextID="6ES7511-1AK02-0AB0" TextValue="CPU 1511-1 PN" />
              <Text TextID="6ES7513-1AL02-0AB0" TextValue="CPU 1513-1 PN" />
              <Text TextID="DI" TextValue="Digital inputs" />
              <Text TextID="6ES7521-1BH00-0AB0" TextValue="DI 16x24VDC HF" />
            </Texts>
            """);

        var productService = CreateProductService();

        var catalog = productService.GetCatalog("S7_1500");
        Assert.Equal("S7-1500", catalog.Root.Text);
        // The predicate accepts every item, yet the expected order lists both folders before any
        // article, so the items come level by level rather than depth first.
        var items = catalog.GetAllItems(_ => true).ToList();
        // The input module is offered to signed-in users only: the signed-out catalog leaves it out.
        Assert.Equal(new[] { "CPUs", "Digital inputs", "CPU 1511-1 PN", "CPU 1513-1 PN" }, items.Select(item => item.Text));

        var found = catalog.GetAllItems(item => item.Id == "6ES7513-1AL02-0AB0").Single();
        Assert.Equal("CPU 1513-1 PN", found.Text);
        // Part of an order number is enough to match, and the result holds catalog positions, not
        // ids.
        Assert.Equal(["0.1.2"], productService.GetSearchCatalogItemResult("S7_1500", "6ES7513", CultureInfo.GetCultureInfo("en-US")));
        // A number that no article carries gives an empty result.
        Assert.Empty(productService.GetSearchCatalogItemResult("S7_1500", "6ES7999", CultureInfo.GetCultureInfo("en-US")));
    }

    [Fact]
    public void APropertiesRelationBetweenTwoPropertyKeysIsRead()
    {
        // The root override names the element and namespace the serializer expects at the top, so
        // the single relation element can be read on its own.
        var serializer = new XmlSerializer(typeof(PropertiesRelationsPropertiesRelation),
            new XmlRootAttribute("PropertiesRelation") { Namespace = $"{Ns}PropertiesRelations" });
        using var reader = new StringReader($"""
            <PropertiesRelation xmlns="{Ns}PropertiesRelations" Id="1" PropertyKey1="Voltage" PropertyValue1="24"
                                PropertyKey2="Current" PropertyValue2="2" RelationType="Requires" />
            """);

        var relation = (PropertiesRelationsPropertiesRelation)serializer.Deserialize(reader)!;

        // Only the two key and value pairs are compared; Id and RelationType are not checked.
        Assert.Equal(("Voltage", "24", "Current", "2"), (relation.PropertyKey1, relation.PropertyValue1, relation.PropertyKey2, relation.PropertyValue2));
    }

    /// <summary>The product service as the bootstrapper builds it over the XML database of the data folder.</summary>
    private XmlProductService CreateProductService()
    {
        // No feature is switched: every feature is in its default mode.
        var features = new Mock<IFeatureService>();
        features.Setup(service => service.GetMode(It.IsAny<Feature>())).Returns((Feature feature) => feature.GetDefaultMode());
        // FeatureFlags.Service is static and is set here by reflection, so it keeps this mock for
        // later code in the same process.
        typeof(FeatureFlags).GetProperty(nameof(FeatureFlags.Service))!.SetValue(null, features.Object);
        // Registers the feature service and two mocks for code that resolves them from the locator
        // rather than through its constructor.
        Locator.Install(new Dictionary<Type, object>
        {
            [typeof(IFeatureService)] = features.Object,
            [typeof(ICatalogFilterRepository)] = Mock.Of<ICatalogFilterRepository>(),
            [typeof(IStructuredContextService)] = Mock.Of<IStructuredContextService>(service => service.StructuredContextContainer == new StructuredContextContainer()),
        });

        // DataFolderPath points the resource service at the temporary folder that WriteOther
        // fills.
        var settings = new LocalCloud.Settings(new Dictionary<string, string> { ["DataFolderPath"] = _data });
        var xmlResourceService = new XmlResourceService(settings, new AppAssemblyService());
        var locale = new Mock<ILocaleAppComponent>();
        locale.SetupGet(l => l.CurrentCulture).Returns(CultureInfo.GetCultureInfo("en-US"));
        var database = new XmlDatabaseService(locale.Object, xmlResourceService, new DataSourceExtension());

        // The edition in use hides no device type and no article.
        var editions = Mock.Of<IEditionsService>(service => service.GetHiddenMlfbs() == new HashSet<string>() && service.GetHiddenDeviceTypes() == new HashSet<string>());
        // Every collaborator not given here is passed as null.
        return new XmlProductService(null, database, new XmlGroupService(database), null, null, null, null, editions, null, new NonPersistentProductService(), locale.Object, null,
            null, xmlResourceService, null, null, new AppAssemblyService(), new ProductProviderFactory());
    }

    private void WriteOther(string file, string content)
    {
        // CreateDirectory does nothing when the folder already exists, so each write can call it.
        var folder = Path.Combine(_data, @"ApplicationData\Other");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, file), content);
    }
}
