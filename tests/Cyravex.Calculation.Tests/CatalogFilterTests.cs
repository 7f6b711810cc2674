/*
 * Tests the catalog, device-properties, article-image and accessory filters with a product service
 * built as a DispatchProxy. Products creates a proxy that implements IProductService and is itself
 * a FilterProductData, so one object serves the filters and holds the table the test fills. Calls
 * are first looked up by method name in Answers, and otherwise go to ProductData's own handling.
 * Each test builds the device and catalog items it needs and checks which items come out, enabled
 * or disabled, or which values are set.
 */
using System.Reflection;
using Cyravex;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter;
using Cyravex.SelectionTool.Business.Filters.ArticleImage;
using Cyravex.SelectionTool.Business.Filters.Catalog;
using Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;
using Cyravex.Shared.Units;
using Xunit;

namespace Cyravex.Calculation.Tests;

/// <summary>Catalog filtering: the catalog, device-properties, article-image and accessory filters narrowing what the test builds.</summary>
public class CatalogFilterTests
{
    /// <summary>ProductData that also answers the filters' extra queries from the given table.</summary>
    public class FilterProductData : ProductData
    {
        /// <summary>
        /// Keyed by method name only, so every overload of a method shares one answer, which
        /// receives the call's arguments as an array.
        /// </summary>
        public readonly Dictionary<string, Func<object[], object>> Answers = new();

        /// <summary>
        /// The hook DispatchProxy calls for every interface method; the table is checked before
        /// ProductData.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args)
            => Answers.TryGetValue(method.Name, out var answer) ? answer(args) : base.Invoke(method, args);
    }

    private static (IProductService Service, FilterProductData Data) Products()
    {
        // DispatchProxy.Create returns an instance of a generated class that derives from
        // FilterProductData, so the cast through object succeeds.
        var service = DispatchProxy.Create<IProductService, FilterProductData>();
        return (service, (FilterProductData)(object)service);
    }

    /// <summary>
    /// The MLFB is used as both the item's id and its name.
    /// </summary>
    private static CatalogItem Article(string mlfb, CatalogItem parent = null) => new(mlfb, mlfb, "Module", "Article", parent);

    /// <summary>
    /// A LOGO! device on the SIPLUS catalog: a standard article is hidden, a SIPLUS article rated for the
    /// device's temperatures stays enabled, one rated too narrowly stays listed but greyed with its reason.
    /// </summary>
    [Fact]
    public void LogoCatalogOnSiplusHidesStandardArticlesAndGreysThoseOutsideTheTemperatureRange()
    {
        // STD is a plain Cpu article; SIP-WIDE is rated -25 to 70 and SIP-NARROW 0 to 55.
        var (productService, data) = Products();
        var noExtremeRail = ("SiplusExtremeRail", ValueWithUnit.Create(false));
        data.Article("STD", "Cpu", noExtremeRail)
            .Article("SIP-WIDE", "Siplus", noExtremeRail, ("TemperatureMinHorizontalInstallation", (-25d).As(Unit.Number)), ("TemperatureMaxHorizontalInstallation", 70d.As(Unit.Number)))
            .Article("SIP-NARROW", "Siplus", noExtremeRail, ("TemperatureMinHorizontalInstallation", 0d.As(Unit.Number)), ("TemperatureMaxHorizontalInstallation", 55d.As(Unit.Number)));
        var device = new Device("Logo", "LOGO8");
        device.SetProperty("SiplusCatalog", "True");
        // The device needs -20 to 60: SIP-WIDE covers this because -25 ≤ -20 and 70 ≥ 60;
        // SIP-NARROW misses both ends.
        device.SetProperty("TemperatureMin", -20);
        device.SetProperty("TemperatureMax", 60);
        var folder = new CatalogItem("LOGO8_Modules", "Modules", null, "Folder", null);
        var catalog = new[] { Article("STD", folder), Article("SIP-WIDE", folder), Article("SIP-NARROW", folder) };

        var filtered = CatalogFiltersFactory.GetCatalogFilter("LOGO8", folder, productService)
            .GetFilterItems(null, device, new SolutionGraph(), folder, catalog, productService).ToList();

        // STD is gone, while both SIPLUS articles remain in catalog order.
        Assert.Equal(new[] { "SIP-WIDE", "SIP-NARROW" }, filtered.Select(i => i.Id));
        Assert.True(filtered[0].IsEnabled);
        Assert.False(filtered[1].IsEnabled);
        // The disabled item carries its reason both as a list and as a single text id.
        Assert.Equal(new[] { "CatalogDisabled.SiplusEnvironment" }, filtered[1].IsEnabledTextIds);
        Assert.Equal("CatalogDisabled.SiplusEnvironment", filtered[1].IsEnabledTextId);
    }

    /// <summary>
    /// The LOGO! device properties: the equipment unit offers the default then the project's unit tags,
    /// the label takes the device's tag, and with the SIPLUS catalog chosen the extreme-rail choice opens.
    /// </summary>
    [Fact]
    public void LogoDevicePropertiesFillEquipmentChoicesAndOpenExtremeRailOnSiplus()
    {
        // Builds a grid item from a key-value container; every item starts disabled, and a default
        // value is added only when one is given.
        static PropertyGridItem Item(string name, string valueType, string defaultValue = null)
        {
            var container = new KeyValueContainer<string, object>();
            container[PropertyGridItem.ValueSettingName] = name;
            container[PropertyGridItem.ValueValueType] = valueType;
            container[PropertyGridItem.ValueEnabled] = "False";
            if (defaultValue != null) container[PropertyGridItem.ValueDefaultValue] = defaultValue;
            return PropertyGridItemFactory.CreatePropertyGridItem(container);
        }

        var (productService, data) = Products();
        var properties = new List<PropertyGridItem>
        {
            Item("EquipmentUnit", PropertyGridItem.ValueTypeComboBox, "-"),
            Item("EquipmentLabel", "TextBox"),
            Item("SiplusExtremeRail", PropertyGridItem.ValueTypeComboBox),
        };
        // Any call to GetDevicePropertiesWithCurrentValues returns this same list, so the result
        // can be checked item by item.
        data.Answers[nameof(IProductService.GetDevicePropertiesWithCurrentValues)] = _ => properties;
        // A second proxy of the same class serves IEquipmentIdentifierService with its own
        // separate Answers table.
        var tags = DispatchProxy.Create<IEquipmentIdentifierService, FilterProductData>();
        var tagAnswers = ((FilterProductData)(object)tags).Answers;
        tagAnswers[nameof(IEquipmentIdentifierService.UnitTags)] = _ => new[] { new EquipmentTag { Identifier = "=U1", Guid = "g1" } };
        // The tag is "+" followed by the device name, which gives the expected "+Logo".
        tagAnswers[nameof(IEquipmentIdentifierService.GetTagFor)] = args => "+" + ((Device)args[0]).Name;
        var device = new Device("Logo", "LOGO8");
        device.SetProperty("SiplusCatalog", "True");

        var result = new DevicePropertyFilterFactory().GetDevicePropertyFilter("LOGO8")
            .GetFilteredPropertyItems(null, device, productService, tags);

        var unit = Assert.IsType<PropertyGridComboBoxItem>(result[0]);
        // The "-" default comes first, then the project's unit tag "=U1".
        Assert.Equal(new[] { "-", "=U1" }, unit.PossibleValues.Select(v => v.Key));
        Assert.Equal("+Logo", result[1].DefaultValue);
        // SiplusExtremeRail was created disabled and becomes enabled because SiplusCatalog is
        // "True".
        Assert.True(result[2].Enabled);
    }

    /// <summary>
    /// ET200SP images: a plain module shows its base unit's customisation, a potential distributor module
    /// shows its own and the base unit's together.
    /// </summary>
    [Fact]
    public void Et200SpArticleImageTakesTheBaseUnitOfThePluggedModule()
    {
        var (productService, data) = Products();
        data.Article("BU", "BaseUnit").Article("POT", "PotModule");
        // Each tuple's first item is the article id it was asked for, so the results show which
        // articles took part.
        data.Answers[nameof(IProductService.GetArticleImageCustomizeProperties)] =
            args => new[] { Tuple.Create((string)args[0], "Color", "Grey") };
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "Station", "ET200_SP");
        var rack = graph.CreateRack(device, "RAIL");
        var diSlot = graph.CreateSlot(rack, "1", 1);
        // "DI" has no row in the table, while its accessory BU is a base unit.
        graph.CreateAccessory(graph.CreateModule(diSlot, "DI"), "BU");
        var potSlot = graph.CreateSlot(rack, "2", 2);
        graph.CreateAccessory(graph.CreateModule(potSlot, "POT"), "BU");
        var service = new ArticleImageService();

        // For the plain module, only the base unit's customisation is returned.
        Assert.Equal(new[] { "BU" }, service.GetPotentialDistributionOnSlot(diSlot, device, graph, productService).Select(t => t.Item1));
        // For the PotModule, its own customisation comes first, followed by the base unit's.
        Assert.Equal(new[] { "POT", "BU" }, service.GetPotentialDistributionOnSlot(potSlot, device, graph, productService).Select(t => t.Item1));
    }

    /// <summary>ET200eco PN accessories: the extra M8/M12 cable is offered only once the F-DI module is in the station.</summary>
    [Fact]
    public void Et200EcoPnAccessoriesOfferTheFdiCableOnlyWithTheFdiModule()
    {
        var (productService, _) = Products();
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "Station", "ET200_ECOPN");
        var rack = graph.CreateRack(device, "ECO");
        var folder = new CatalogItem("AccessoryM8M12", "M8/M12", null, "Folder", null);
        // The first article must stay hidden until the F-DI module is in the station, while the
        // second is always offered.
        var items = new[] { Article("6ES7194-6KC00-0XA0", folder), Article("6XV1870-8AH20", folder) };

        var filter = AccessoryCatalogFilterFactory.GetCatalogFilter(productService, graph, device);
        Assert.Equal(new[] { "6XV1870-8AH20" }, filter.GetFilteredItems(folder, items).Select(i => i.Id));

        // The filter is built again after the module is plugged, because the one from 665 was made
        // before it existed.
        graph.CreateModule(graph.CreateSlot(rack, "1", 1), "6ES7146-6FF00-0AB0");
        Assert.Equal(2, AccessoryCatalogFilterFactory.GetCatalogFilter(productService, graph, device).GetFilteredItems(folder, items).Count());
    }
}
