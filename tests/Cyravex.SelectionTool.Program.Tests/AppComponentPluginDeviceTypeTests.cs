/*
 * Writes a minimal XML product database into a temp folder and builds an XML database service over
 * it. The service also gets a data source extension that holds the plug-in's device type. A
 * product service built on that database is registered in the locator. A solution with one device
 * of the plug-in's type is saved and then read back by a constructorless component, and the read
 * device must keep the plug-in's type id. The provider closure captures the dictionary itself, so
 * services added after SetLocatorProvider are still found when the read resolves them.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlService;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.SelectionTool.Platform.Product;
using Cyravex.SelectionTool.Platform.Product.Provider;
using Cyravex.SelectionTool.Program.App;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// A project with a plug-in's device is read by 041 AppComponent (created without its constructors, see
/// AppComponentJobTests) over 077's product service, whose XML database has the plug-ins' device types as 267 hands them
/// over (a DataSourceExtension of 016's plug-in device type data sources): 019's UnknownDeviceTypeConverter leaves the
/// device its type.
/// </summary>
[Collection("ServiceLocator")]
public sealed class AppComponentPluginDeviceTypeTests : IDisposable
{
    /// <summary>
    /// The shared namespace prefix of every data file, to which each root element appends its own
    /// file's name.
    /// </summary>
    private const string Ns = "http://www.cyravex.de/XmlData/";
    private readonly string _folder = Directory.CreateTempSubdirectory("project").FullName;

    public void Dispose() => Directory.Delete(_folder, true);

    [Fact]
    public void AnOpenedProjectKeepsThePluginDevicesType()
    {
        var drive = new DriveType();
        var extension = new DataSourceExtension();
        // The data source type is not reachable by a type reference, so it is found by full name
        // in the assembly of DataSource and created with the drive type as constructor argument. A
        // missing type makes the test throw.
        extension.Add([(DataSource)Activator.CreateInstance(typeof(DataSource).Assembly.GetType("Cyravex.Base.Prism.SelectionTool.Plugin.PluginDeviceTypeDataSource")!, drive)!]);
        // A product database of one native device type (empty lists are read as none, so each file has a row).
        Write("ArticleAvailabilities.xml", $"""<ArticleAvailabilities xmlns="{Ns}ArticleAvailabilities"><ArticleAvailability Mlfb="6ES7511-1AK02-0AB0" BasedOnMlfbMissing="False" MileStone="" /></ArticleAvailabilities>""");
        // Each file holds one row that ties the same article number and native device type
        // together. The database therefore knows one native type and not the plug-in's.
        Write("ApplicationProperties.xml", $"""<ApplicationProperties xmlns="{Ns}ApplicationProperties"><ApplicationProperty Id="S7_1500" Key="ApplicationModule" Value="TIA Selection Tool" /></ApplicationProperties>""");
        Write("Catalogs.xml", $"""<Catalogs xmlns="{Ns}Catalogs"><Catalog CatalogItemID="6ES7511-1AK02-0AB0" CatalogPosition="0.1" CatalogItemType="Article" Device="S7_1500" /></Catalogs>""");
        Write("DeviceTypes.xml", $"""<DeviceTypes xmlns="{Ns}DeviceTypes"><DeviceType DeviceType="S7_1500" DeviceFamily="Controllers" Published="true" /></DeviceTypes>""");
        var resources = new Mock<IXmlResourceService>();
        // Any requested data file resolves into the temp folder. The second argument must be false
        // for the setup to match.
        resources.Setup(service => service.GetApplicationDataXmlPath(It.IsAny<string>(), false)).Returns((string file, bool _) => Path.Combine(_folder, file));
        // A fixed culture, so reading does not depend on the culture of the machine running the
        // test.
        var locale = Mock.Of<ILocaleAppComponent>(component => component.CurrentCulture == CultureInfo.GetCultureInfo("en-US"));
        var editions = Mock.Of<IEditionsService>();
        // Only the feature service is registered when the database is built, and the remaining
        // services are added afterwards.
        var services = new Dictionary<Type, object> { [typeof(IFeatureService)] = Mock.Of<IFeatureService>() };
        ServiceLocator.SetLocatorProvider(() => new Locator(services));
        var database = new XmlDatabaseService(locale, resources.Object, extension);
        // Most constructor arguments are null. The product service gets the database, a group
        // service over it, the editions, the locale, the resources and a provider factory.
        services[typeof(IProductService)] = new XmlProductService(null, database, new XmlGroupService(database), null, null, null, null, editions, null, null, locale, null,
            null, resources.Object, null, null, null, new ProductProviderFactory());
        services[typeof(IEditionsService)] = editions;
        services[typeof(ITiaFileSerializerFactory)] = new TiaFileSerializerFactory();
        services[typeof(IPluginRepository)] = Mock.Of<IPluginRepository>();
        services[typeof(ITextAppComponent)] = Mock.Of<ITextAppComponent>();
        services[typeof(IIpcService)] = Mock.Of<IIpcService>();
        services[typeof(ISolutionGraphRepairService)] = Mock.Of<ISolutionGraphRepairService>();
        services[typeof(IGroupService)] = Mock.Of<IGroupService>();
        ISolutionGraph graph = new SolutionGraph();
        // The device takes its type id from the plug-in type, which only the extension supplies.
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("Plant"), "Line 4"), "Drive 1", drive.GetId());
        var file = Path.Combine(_folder, "Plant.tia");
        // The saved file is the only link to the read: reading builds a new graph from it.
        new TiaFileSerializerFactory().Construct(graph).Serialize().Save(file);

        var app = (AppComponent)RuntimeHelpers.GetUninitializedObject(typeof(AppComponent));
        // SolutionGraph is taken straight from the result, so a null read throws here instead of
        // failing an assertion.
        var opened = app.ReadTiaFile(file, false, true).SolutionGraph;

        // The device is looked up by its original id, and its type id must still be the plug-in's.
        Assert.Equal(drive.GetId(), opened.GetIdentifiable<Device>(device.Id).DeviceTypeId);
    }

    /// <summary>
    /// Overwrites any file of the same name in the temp folder.
    /// </summary>
    private void Write(string file, string content) => File.WriteAllText(Path.Combine(_folder, file), content);

    /// <summary>A plug-in's device type (as 190's drive types).</summary>
    private sealed class DriveType : PluginDeviceType
    {
        /// <summary>
        /// The device is created with drive.GetId(), so the id the base type derives from this
        /// value is the one the read must keep.
        /// </summary>
        protected override Guid PluginDeviceTypeId { get; } = new("04900000-0000-4000-8000-000000000049");

        /// <summary>
        /// Returns the same text for every culture.
        /// </summary>
        public override string GetText(CultureInfo culture) => "Drive";
    }
}
