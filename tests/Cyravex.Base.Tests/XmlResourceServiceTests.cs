/*
 * Tests how XmlResourceService resolves files below a configured data folder: a product XML under
 * a named subfolder, ApplicationData paths with and without a wildcard, and a .capd graph found by
 * family folder. Each test gets its own temporary data folder, which the Write helper fills and
 * Dispose deletes. The configuration stub supplies only DataFolderPath.
 */
using System.Xml.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.Configuration;
using Cyravex.SelectionTool.ProductSystem.XML;
using Xunit;

namespace Cyravex.Base.Tests;

public class XmlResourceServiceTests : IDisposable
{
    /// <summary>
    /// An absolute path, created anew for each test instance.
    /// </summary>
    private readonly string _data = Directory.CreateTempSubdirectory("xmlresource").FullName;
    private readonly XmlResourceService _service;

    public XmlResourceServiceTests()
    {
        // As the bootstrapper joins it: the configured data folder (here an absolute one) under the application directory.
        _service = new XmlResourceService(new DataConfiguration(_data), new AppAssemblyService());
    }

    public void Dispose() => Directory.Delete(_data, true);

    /// <summary>
    /// Creates any missing folders and returns the full path, so tests can compare it with the path
    /// the service resolves.
    /// </summary>
    private string Write(string relativePath, string content)
    {
        var path = Path.Combine(_data, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, content);
        return path;
    }

    [Fact]
    public void ReadsAProductXmlFromTheDataFolder()
    {
        // The file sits in the "Products" subfolder, which GetXmlReader takes as its second
        // argument.
        Write(Path.Combine("Products", "Product.xml"), "<Products><Product Mlfb=\"6ES7 511-1AK02-0AB0\" /></Products>");

        using var reader = _service.GetXmlReader("Product.xml", "Products");
        var products = XElement.Load(reader);

        Assert.Equal("6ES7 511-1AK02-0AB0", (string)products.Element("Product").Attribute("Mlfb"));
    }

    [Fact]
    public void ApplicationDataPathsAreCheckedUnlessTheyHoldAPattern()
    {
        // The name holds '*', and the expected result is the joined path returned as it is, with
        // no check that a file exists.
        var pattern = _service.GetApplicationDataXmlPath("TechnicalValueTexts_*.xml", true);

        // The expected path is built with a backslash literal, so it matches only Windows-style
        // separators.
        Assert.Equal(Path.Combine(_data, @"ApplicationData\Technical", "TechnicalValueTexts_*.xml"), pattern);
        // Units.xml was never written, so the checked lookup throws XmlResourceServiceException.
        Assert.Throws<XmlResourceServiceException>(() => _service.GetApplicationDataXmlPath("Units.xml"));
    }

    [Fact]
    public void ProductDefinitionGraphIsFoundInTheFamilyFolderOrNull()
    {
        // The graph file is named after its family folder, "S7-1500\S7-1500.capd".
        var capd = Write(Path.Combine("S7-1500", "S7-1500.capd"), "<Graph />");

        Assert.Equal(capd, _service.GetPathOfProductDefinitionGraph("S7-1500"));
        // A family with no folder gives null rather than an exception.
        Assert.Null(_service.GetPathOfProductDefinitionGraph("S7-1200"));
    }

    /// <summary>The application configuration as far as the service reads it: the data folder.</summary>
    private sealed class DataConfiguration(string dataFolderPath) : IConfiguration
    {
        /// <summary>
        /// Every other member, including the indexer, returns null.
        /// </summary>
        public string DataFolderPath => dataFolderPath;
        public string this[string settingsName] => null;
        public string ActualEditionFilePath => null;
        public string BreakingNewsFile => null;
        public string ConnectionCode => null;
        public string DynamicTstCloudUrl => null;
        public string ExportGraphicsPath => null;
        public string FeatureConditionsFile => null;
        public string GraphicsPath => null;
        public string IpcCapdFile => null;
        public string LogFilePath => null;
        public string MedapsHtmFilePath => null;
        public string MediaInformationsFile => null;
        public string MediaInformationsPath => null;
        public string NetworkGraphicsPath => null;
        public string ExtractedGraphicsPath => null;
        public string OriginalRemoteNet => null;
        public string SharedContentPath => null;
        public string TargetServer => null;
        public string VirtualDirectoryRootPath => null;
        public string QuadatoExportApiProductionDomain => null;
        public string QuadatoExportApiProductionPath => null;
    }
}
