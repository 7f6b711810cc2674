/*
 * Builds a throwaway data folder with one family folder, ET200SP, that holds a family XML and a
 * device type XML, then points an XmlService at it through a mocked resource service. The tests
 * read those files back through the service: article properties with their conditions, limits,
 * device and compare properties, and the family's decision graph together with the extension a
 * device type adds. xUnit creates a new instance for each test, so every test gets a fresh folder,
 * and Dispose deletes that folder recursively afterwards.
 */
using Cyravex.Base.Services.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlService;
using Cyravex.Shared.FeatureFlag;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// The product XML of the data folder: a device type's property contexts (article properties with the conditions the
/// article filters evaluate) and the decision graph of a family extended by a device type.
/// </summary>
public class XmlServiceJobTests : IDisposable
{
    /// <summary>
    /// Family file: one decision group ASS.SA.1 with one category and one combo box option holding
    /// a single value, plus a CompareProperties context that lists Voltage and Width in that order.
    /// </summary>
    private const string FamilyXml = """
        <DeviceFamily>
          <Context Type="Decisions">
            <SelectionGroup SelectionTypeId="ASS.SA.1" SelectionGroupType="Main">
              <SelectionCategory SelectionTypeId="ASS.SA.1.1" SelectionCategoryType="Voltage" TableColumn="Voltage">
                <SelectionOption SelectionTypeId="ASS.SA.1.1.1" SelectionOptionType="ComboBox" TableColumn="Voltage">
                  <SelectionOptionValue SelectionTypeId="V24" Value="24" />
                </SelectionOption>
              </SelectionCategory>
            </SelectionGroup>
          </Context>
          <Context Type="CompareProperties"><Property Key="Voltage" /><Property Key="Width" /></Context>
        </DeviceFamily>
        """;

    /// <summary>
    /// Device type file for IM155: one group with two article property categories, the first a
    /// combo box with one option and an exclusion condition and the second a text box with no
    /// condition, plus a decision group ASS.SA.2 that extends the family graph.
    /// </summary>
    private const string DeviceTypeXml = """
        <DeviceType>
          <Context Type="ArticleProperties">
            <Group SelectionTypeId="Equipment">
              <Category SelectionTypeId="EquipmentUnit" CategoryType="ComboBox" DefaultValue="EquipmentUnit.None" Enabled="True">
                <Option SelectionTypeId="EquipmentUnit.None" Value="None" />
                <Condition Type="Exclusion" Key="ArticleGroup" Value="PseudoArticle" />
              </Category>
              <Category SelectionTypeId="EquipmentLabel" CategoryType="TextBox" DefaultValue="" MaxLength="20" />
            </Group>
          </Context>
          <Context Type="Decisions">
            <SelectionGroup SelectionTypeId="ASS.SA.2" SelectionGroupType="Interface" />
          </Context>
        </DeviceType>
        """;

    /// <summary>
    /// A uniquely named subfolder of the temp folder is created per test instance, so tests never
    /// see each other's files.
    /// </summary>
    private readonly string _data = Directory.CreateTempSubdirectory("xmlservice").FullName;
    private readonly XmlService _service;
    private readonly DeviceFamily _family = new("ET200SP");

    public XmlServiceJobTests()
    {
        // The files follow the layout the service reads: a folder named after the family that
        // contains <family>.xml and <device type>.xml.
        Directory.CreateDirectory(Path.Combine(_data, "ET200SP"));
        File.WriteAllText(Path.Combine(_data, "ET200SP", "ET200SP.xml"), FamilyXml);
        File.WriteAllText(Path.Combine(_data, "ET200SP", "IM155.xml"), DeviceTypeXml);

        var resources = new Mock<IXmlResourceService>();
        // Only GetDataLocation is set up; the product database and feature service are bare mocks.
        resources.Setup(r => r.GetDataLocation()).Returns(_data);
        _service = new XmlService(resources.Object, Mock.Of<IProductDatabaseService>(), Mock.Of<IFeatureService>());
    }

    public void Dispose() => Directory.Delete(_data, true);

    [Fact]
    public void ArticlePropertiesCarryTheirConditions()
    {
        var properties = _service.GetArticleProperties(_family, new DeviceType("IM155", _family));

        // The keys keep the document order of the categories: EquipmentUnit, then EquipmentLabel.
        Assert.Equal(["EquipmentUnit", "EquipmentLabel"], properties.Keys.Select(item => item.SettingName));
        // A ComboBox category yields a PropertyGridComboBoxItem whose default comes from the
        // DefaultValue attribute.
        var unit = Assert.IsType<PropertyGridComboBoxItem>(properties.Keys.First());
        Assert.Equal("EquipmentUnit.None", unit.DefaultValue);
        // Each key maps to the conditions read from its own category; EquipmentUnit has exactly
        // one, the Exclusion condition.
        var condition = Assert.Single(properties[unit]);
        Assert.Equal(("Exclusion", "ArticleGroup", "PseudoArticle"), (condition.Type, condition.Key, condition.Value));
        // EquipmentLabel has no Condition element, so it maps to an empty list rather than being
        // absent.
        Assert.Empty(properties.Values.Last());
        // A device type without XML has no properties.
        Assert.Empty(_service.GetLimits(_family, new DeviceType("IM155", _family)));
        // There is no IM999.xml in the ET200SP folder, so the device properties come back empty.
        Assert.Empty(_service.GetDeviceProperties(_family, new DeviceType("IM999", _family)));
        // Compare properties are looked up by family name and keep the order of the Property
        // elements.
        Assert.Equal(["Voltage", "Width"], _service.GetCompareProperties("ET200SP"));
    }

    [Fact]
    public void DecisionGraphOfTheFamilyIsExtendedByTheDeviceType()
    {
        // The family graph is read only from the Decisions context of ET200SP.xml.
        var graph = _service.GetDecisionGraph(_family);

        var group = Assert.Single(graph.GetSelectionGroups(_family));
        var category = Assert.Single(graph.GetSelectionCategories(group));
        // A ComboBox selection option becomes a ListOption node.
        var option = Assert.IsType<ListOption>(Assert.Single(graph.GetSelectionOptions(category)));
        Assert.Equal(("ASS.SA.1", "ASS.SA.1.1", "ASS.SA.1.1.1"), (group.SelectionTypeId, category.SelectionTypeId, option.SelectionTypeId));

        // The extension is a separate graph rooted at the same family instance, and it holds only
        // the device type's decision groups.
        var extension = _service.GetExtendDecisionGraphForDeviceType(_family, new DeviceType("IM155", _family));
        Assert.Same(_family, extension.RootNodes.Single());
        Assert.Equal("ASS.SA.2", Assert.Single(extension.GetSelectionGroups(_family)).SelectionTypeId);
    }
}
