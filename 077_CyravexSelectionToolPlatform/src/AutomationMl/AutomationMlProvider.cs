/*
 * Reads and writes AutomationML project files by choosing an importer or exporter for the file's
 * tool version. An export builds a new CAEX document, picks the exporter from the selection's APC
 * version, and returns the written stream with the document's writer header. An import
 * deserializes the stream into _caexWrapper, builds the project tree from it, picks the importer
 * from the file's version, and returns the solution graph with a log text. Each Load or
 * ExportSolution call overwrites the two mutable fields, which the private helpers then read, so
 * those fields must be set before the helpers run.
 */
using Cyravex.Aml.Common.Serialization;
using Cyravex.Aml.Common.IO;
using Cyravex.Base.ValueObjects;
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Cyravex.Aml.Apc;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common;
using Cyravex.Aml.Common.Schema;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Common.Export;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Import;
using Cyravex.SelectionTool.Platform.AutomationMl.V110;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Import;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Import;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Import;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;
using Cyravex.SelectionTool.Platform.Logging;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.SelectionTool.Platform.AutomationMl.V130;
using Cyravex.SelectionTool.Platform.AutomationMl.V140;

namespace Cyravex.SelectionTool.Platform.AutomationMl;

class AutomationMlProvider : IProjectImportExportProvider
{
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IEquipmentIdentifierService _equipmentIdentifierService;
    private readonly IProductService _productService;
    private readonly IFailsafeService _failsafeService;
    private readonly ILocaleAppComponent _localeAppComponent;

    /// <summary>
    /// Set only by LoadProjectConfiguration from the deserialized file, and null until an import
    /// has run.
    /// </summary>
    private IAutomationProjectTree _automationProject;
    private readonly ITextAppComponent _textAppComponent;
    /// <summary>
    /// Holds the CAEX document of the latest Load or ExportSolution call, and GetAutomationProject
    /// and the import's version lookup read it.
    /// </summary>
    private CaexWrapper _caexWrapper;

    public AutomationMlProvider(
        IDeviceFactoryService deviceFactoryService,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        ILocaleAppComponent localeAppComponent,
        IEquipmentIdentifierService equipmentIdentifierService,
        ITextAppComponent textAppComponent)
    {
        _deviceFactoryService = deviceFactoryService;
        _productService = productService;
        _failsafeService = failsafeService;
        _accessoryTypeService = accessoryTypeService;
        _equipmentIdentifierService = equipmentIdentifierService;
        _localeAppComponent = localeAppComponent;
        _textAppComponent = textAppComponent;
    }

    /// <summary>
    /// Builds the tree through ModelInitializerFactory from the current _caexWrapper, so it throws
    /// NullReferenceException if neither Load nor ExportSolution has set that field.
    /// </summary>
    private IAutomationProjectTree GetAutomationProject()
    {
        var result = ModelInitializerFactory.Initialize(_caexWrapper.CaexFile);
        return result.GetAutomationProject();
    }

    /// <summary>
    /// Returns the WriterHeader from the file's first AdditionalInformation entry as XML text, or
    /// null if there is none, and handles both an XmlNode array and an XElement as the entry's
    /// shape.
    /// </summary>
    private string GetWriterHeader(CAEXFile caexFile)
    {
        ArgumentNullException.ThrowIfNull(caexFile, nameof(caexFile));

        var additionalInfo = caexFile.AdditionalInformation.FirstOrDefault();

        if (additionalInfo == null)
        {
            return null;
        }
        switch (additionalInfo)
        {
            // Returns the outer XML of the first node whose text contains "WriterHeader", so nodes
            // [<A/>, <WriterHeader .../>] give the second one. This is a substring test, so any
            // node that mentions the word matches.
            case XmlNode[] xmlNodes:
            {
                var result = xmlNodes
                    .Select(additionalInformation => additionalInformation.OuterXml)
                    .FirstOrDefault(xmlString => xmlString.Contains("WriterHeader"));
                return result;
            }
            case XElement linqElement:
                // Finds only a direct child named WriterHeader, and the null-conditional turns a
                // missing child into null.
                return linqElement.Element("WriterHeader")?.ToString();
            default:
                return null;
        }
    }


    /// <summary>
    /// A null stream throws instead of returning false, and false means deserialization produced no
    /// CAEX file.
    /// </summary>
    private bool Load(Stream amlStream)
    {
        if (amlStream == null)
            throw new AutomationMlException("aml stream is not set.");

        _caexWrapper = AutomationMlSerializer.Deserialize(amlStream);
        return _caexWrapper.CaexFile != null;
    }

    /// <summary>
    /// The new document is named after the export file's name without its folder, and an unmapped
    /// selection throws ArgumentOutOfRangeException before any work is done.
    /// </summary>
    public IImportExportInformations ExportSolution(AmlExportSettings settings)
    {
        var caexFile = DocumentFactory.CreateDocument(Path.GetFileName(settings.ExportFilePath));
        var apcVersion = settings.Selection.GetApcVersion();

        switch (apcVersion)
        {
            case ApcVersion.TiaPortalV18:
                var exportViaPlugin = new V130.AutomationMlExportV130(_productService, _equipmentIdentifierService);
                // _caexWrapper is replaced so the exporter writes into the new document. Object
                // initializers run in order, so the writer header is read from caexFile only after
                // Export has filled it in.
                _caexWrapper = new(apcVersion, caexFile);

                return new ImportExportInformation
                {
                    ExportStream = exportViaPlugin.Export(_caexWrapper, settings),
                    WriterHeaderInfo = GetWriterHeader(caexFile)
                };
            case ApcVersion.TiaPortalV19:
                // The V19 exporter also needs the locale component, which the V18 exporter does
                // not take.
                var export = new V140.AutomationMlExportV140(_productService, _equipmentIdentifierService, _localeAppComponent);
                _caexWrapper = new(apcVersion, caexFile);

                return new ImportExportInformation
                {
                    ExportStream = export.Export(_caexWrapper, settings),
                    WriterHeaderInfo = GetWriterHeader(caexFile)
                };

            default:
                // GetApcVersion only yields TiaPortalV18 or TiaPortalV19, so this branch guards
                // against new enum values.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Returns null when the stream yields no CAEX file or no project tree, and throws when the
    /// tree is not an IAutomationProject. Otherwise it returns the graph, the writer header, the
    /// version as an int and the log text.
    /// </summary>
    public IImportExportInformations LoadProjectConfiguration(Stream amlStream)
    {  
        if (!Load(amlStream))
        {
            return null;
        }

        _automationProject = GetAutomationProject();
        if (_automationProject == null)
        {
            return null;
        }

        // Each importer takes the IAutomationProject bound by this pattern, not the broader tree
        // interface.
        if (_automationProject is not IAutomationProject automationProject)
        {
            throw new Exception("Current version is not supported.");
        }

        // Each version uses its own importer. Files without a known version are read with the V140 importer, the
        // same as V19.
        var version = ModelInitializerFactory.GetApcVersion(_caexWrapper.CaexFile);
        ISolutionGraph solutionGraph;
        switch (version)
        {
            case ApcVersion.V100:
                solutionGraph = new V100.Import.AutomationMlImport(_productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, automationProject).GetImportGraph();
                break;
            case ApcVersion.V110:
                solutionGraph = new V110.Import.AutomationMlImport(_productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, automationProject).GetImportGraph();
                break;
            case ApcVersion.V120:
                solutionGraph = new V120.Import.AutomationMlImport(_productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, automationProject).GetImportGraph();
                break;
            case ApcVersion.TiaPortalV18:
                solutionGraph = new V130.Import.AutomationMlImport(_productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, automationProject).GetImportGraph();
                break;
            case ApcVersion.TiaPortalV19:
            case ApcVersion.Unknown:
                solutionGraph = new V140.Import.AutomationMlImport(_productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, automationProject).GetImportGraph();
                break;
            default:
                // Any other ApcVersion value throws, so a new enum member needs its own case here.
                throw new ArgumentOutOfRangeException();
        }

        string logString;
        // The log text is built from the finished graph, and the writer is disposed straight
        // after.
        using (var logWriter = new ImportLogWriter(_textAppComponent))
        {
            logString = logWriter.GetLogGraph(solutionGraph);
        }

        return new ImportExportInformation
        {
            ImportGraph = solutionGraph,
            WriterHeaderInfo = GetWriterHeader(_caexWrapper.CaexFile),
            ApcVersion = (int)version,
            ImportLogs = logString
        };
    }
}
