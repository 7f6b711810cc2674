/*
 * Two unrelated checks share this class. The first writes a small semicolon-separated battery
 * table to a temp file, with two rows that name the same main modules in a different order, and
 * expects the loader to make one configuration of them. The second builds a product search core
 * without its constructor, fills the fields the offline search reads with mocks, and checks that
 * the device types found for an article hit are not carried over to the family hit that follows
 * it. Both this class and the others in the ServiceLocator collection swap global state, so xUnit
 * runs them one after another.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects.Search;
using Cyravex.Base.Web;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Product.ProductSearch.ValueObjects;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// DC UPS battery table rows that list the same main modules in another order, and an offline product search whose
/// article hit is followed by a device family hit.
/// </summary>
[Collection("ServiceLocator")]
public class DcUpsTableAndProductSearchTests
{
    [Fact]
    public void RowsListingTheSameMainModulesInAnotherOrderMakeOneBatteryConfiguration()
    {
        // These are the nine headers J0 to J8 of the first column block; the second block uses the
        // same nine ages with spaces around each header name.
        var ages = string.Join(";", Enumerable.Range(0, 9).Select(age => $"J{age}_Kapazitaetsentnahme"));
        var durations = string.Join(";", Enumerable.Range(0, 9).Select(age => $" J{age}_Entladedauer "));
        // Each data row holds 90 in all nine columns of the first block and 1 in all nine of the
        // second, matching the eighteen headers.
        var values = string.Join(";", Enumerable.Repeat("90", 9)) + ";" + string.Join(";", Enumerable.Repeat("1", 9));
        var path = Path.GetTempFileName();
        // The two data rows differ only in the order of the comma-separated basic units and in the
        // Temp column (25 versus 40), so a single configuration shows that reordered units name
        // the same configuration.
        File.WriteAllLines(path, new[]
        {
            "Category;Basic Unit;Battery Module;Prioritaet;Battery Anzahl;Total Kapazitaet;Temp;Entladeschlussspannung;Entladestrom Total;" + ages + ";" + durations,
            "Standard;6EP4134-3AB00-1AY0, 6EP4136-3AB00-1AY0;6EP4135-0GB00-0AY0;1;1;1200;25;19;5;" + values,
            "Standard;6EP4136-3AB00-1AY0, 6EP4134-3AB00-1AY0;6EP4135-0GB00-0AY0;1;1;1200;40;19;5;" + values
        });

        // The finally block deletes the temp file even when the loader or the assertion throws.
        try
        {
            var configurations = new DcUpsCsvLoader(path).GetConfigurations().ToList();

            Assert.Single(configurations);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void AnOfflineFamilyHitAfterAnArticleHitCarriesNoDeviceTypesOfThatArticle()
    {
        var products = new Mock<IProductService>();
        // The service knows one device type, DT1, which belongs to article ART1, and one device
        // family, FAM.
        products.Setup(p => p.GetAllDeviceTypeIds(EditionsFilterMode.All)).Returns(new[] { "DT1" });
        products.Setup(p => p.GetAllDeviceFamilies()).Returns(new List<DeviceFamily> { new("FAM") });
        products.Setup(p => p.GetDeviceTypeIdsForArticle("ART1", It.IsAny<EditionsFilterMode>())).Returns(new[] { "DT1" });
        var features = new Mock<IFeatureService>();
        // Each feature reports its own default mode, so the search runs with the flags as they are
        // by default.
        features.Setup(f => f.GetMode(It.IsAny<Feature>())).Returns((Feature feature) => feature.GetDefaultMode());
        var search = new Mock<IMlfbSearchService>();
        // Only the query "x" with the offline page size and page 1 is set up; it returns the
        // article hit first and the family hit second, both with a total count of 2.
        search.Setup(s => s.CompareWithSearchString("x", null, null, ProductSearchCore.OfflinePageSize, 1, false, null))
              .Returns(new[] { new SearchResult("ART1") { TotalCount = 2 }, new SearchResult("FAM") { TotalCount = 2 } });

        // The core is created without its constructor, which takes eighteen arguments, and given only what the offline
        // search reads; the mocked connection service reports no connection.
        // The catalog items of the hits ask the locator for their filters; every service it hands out is an empty mock.
        ServiceLocator.SetLocatorProvider(() => new Mock<IServiceLocator> { DefaultValue = DefaultValue.Mock }.Object);
        // GetUninitializedObject runs no constructor and no field initializer, so every field the
        // offline path reads has to be set by hand below; all other fields stay null.
        var core = (ProductSearchCore)RuntimeHelpers.GetUninitializedObject(typeof(ProductSearchCore));
        Set(core, "<ProductService>k__BackingField", products.Object);
        Set(core, "<MlfbSearchService>k__BackingField", search.Object);
        Set(core, "<LocaleAppComponent>k__BackingField", Mock.Of<ILocaleAppComponent>(l => l.CurrentCulture == CultureInfo.InvariantCulture));
        Set(core, "<FeatureService>k__BackingField", features.Object);
        Set(core, "_appSettings", Mock.Of<IAppSettings>());
        Set(core, "_connectionService", Mock.Of<IConnectionService>());

        // The single call is expected to take the offline path, because the mocked connection
        // service reports no connection.
        var items = core.GetSearchResult("x", null, null).SearchResult.SearchResultItems;

        // The article hit keeps its own device type DT1, and the family hit that comes after it
        // must end up with an empty list.
        Assert.Equal(new[] { "DT1" }, items.Single(item => item.Id == "ART1").DeviceTypes);
        Assert.Empty(items.Single(item => item.Id == "FAM").DeviceTypes);
    }

    /// <summary>
    /// The field is found by name among the non-public instance fields; a name that no longer
    /// matches makes GetField return null, and the call then throws NullReferenceException.
    /// </summary>
    private static void Set(ProductSearchCore core, string field, object value) =>
        typeof(ProductSearchCore).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(core, value);
}
