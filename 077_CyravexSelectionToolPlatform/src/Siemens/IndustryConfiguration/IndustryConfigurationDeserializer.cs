/*
 * Rebuilds a solution graph from an industry configuration XML document. Deserialize first
 * resolves the namespace. It then either visits the public part into a fresh graph, or requires a
 * caller element and restores a saved graph from saveData, falling back to an external converter
 * process. While visiting, each component group creates a device held in _device, and its
 * components become accessory articles with Z options gathered in _zOptions. The group's network
 * interface counts are then attached to one article of a drive system device. These fields are
 * shared between visits, so a group's device must exist before its components are visited.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using static Cyravex.Base.SelectionTool.Services.IndustryConfigurationValues.Caller;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Runtime.Serialization;
using Cyravex.Xml;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;

public class IndustryConfigurationDeserializer : IndustryConfigurationVisitor
{
    /// <summary>
    /// Name of the memory-mapped file that DeserializeOldGraph fills. The converter receives it as
    /// its first argument.
    /// </summary>
    private const string MemoryMappedFileName = "3ACC7DB1-9490-46B7-808B-6151D51853F5";

    private readonly IDeviceFactoryService _deviceFactoryService;
    /// <summary>
    /// Full path of the converter executable under the configured data folder.
    /// </summary>
    readonly string _converterPath;
    private readonly IProductService _productService;

    /// <summary>
    /// Interface counts of the most recent component group; CreateDevice overwrites them and
    /// AddNetworkInterfaces reads them.
    /// </summary>
    int _communicationProfibusCount;
    int _communicationProfinetCount;
    /// <summary>
    /// Device of the component group being visited; VisitComponentGroup sets it before visiting its
    /// components.
    /// </summary>
    Device? _device;
    XNamespace? _namespace;
    /// <summary>
    /// Z option values of the current component, each followed by "+"; VisitComponent empties it
    /// after adding the article.
    /// </summary>
    string _zOptions = default!;

    public IndustryConfigurationDeserializer(IDeviceFactoryService deviceFactoryService, IProductService productService, IConfiguration configuration)
    {
        _deviceFactoryService = deviceFactoryService;
        _productService = productService;
        _converterPath = Path.Combine(configuration.DataFolderPath, "Other", "BinaryToXml", "SolutionGraphBinaryToXml.exe");
    }

    /// <summary>
    /// Filled by DeserializeCaller through the implicit XElement conversion, so only on the
    /// non-public path.
    /// </summary>
    public CallerElement? Caller
    {
        get;
        set;
    }

    /// <summary>
    /// Not assigned when the saveData element is missing or its text is empty.
    /// </summary>
    public ISolutionGraph? Graph
    {
        get; private set;
    }

    /// <summary>
    /// Creates an accessory on the current device from the component's attributes. With collected Z
    /// options, orderNo "A1" and "K01+L02+" become "A1-Z K01+L02" after the trailing "+" is
    /// trimmed. Convert.ToInt32 turns a null quantity into 0 and throws on non-numeric text.
    /// </summary>
    void AddArticleToDevice(XElement element)
    {
        var orderNo = element.GetAttributeValue(ComponentElement.Xml.Attributes.OrderNo);
        if (!string.IsNullOrEmpty(_zOptions))
        {
            orderNo = orderNo + "-Z " + _zOptions.TrimEnd('+');
        }
        var quantity = element.GetAttributeValue(ComponentElement.Xml.Attributes.Quantity);
        var description = element.GetAttributeValue(ComponentElement.Xml.Attributes.Description);

        var accessory = Graph!.CreateAccessory(_device!, orderNo);
        accessory.SetProperty("ArticleText", description, true);
        accessory.ProposedOrderQuantity = Convert.ToInt32(quantity);
        accessory.SetProperty("CreatedBySizer", true, true);
    }

    /// <summary>
    /// All interfaces go to the same article, Profibus ones first; a count of zero or less adds
    /// none.
    /// </summary>
    void AddNetworkInterfaces(Article article)
    {
        for (int i = 0; i < _communicationProfibusCount; i++)
        {
            AddProfibusNetworkInterface(article);
        }

        for (int i = 0; i < _communicationProfinetCount; i++)
        {
            AddProfinetNetworkInterface(article);
        }
    }

    /// <summary>
    /// The interface is flagged as created by an auto rule and attached to the article within the
    /// graph. The Profinet variant below differs only in protocol and name.
    /// </summary>
    void AddProfibusNetworkInterface(Article module)
    {
        var networkInterface = SolutionFactory.CreateNetworkInterface("0", "Profibus", null);
        networkInterface.SetProperty("CreatedByAutoRule", bool.TrueString, true);
        networkInterface.Name = "2";

        module.Add(networkInterface, Graph!);
    }

    void AddProfinetNetworkInterface(Article module)
    {
        var networkInterface = SolutionFactory.CreateNetworkInterface("0", "Profinet", null);
        networkInterface.SetProperty("CreatedByAutoRule", bool.TrueString, true);
        networkInterface.Name = "1";

        module.Add(networkInterface, Graph!);
    }

    /// <summary>
    /// Creates the group's device in the solution's first project, using the factory for the
    /// derived device type. For the three listed types, the order number becomes a CPU article only
    /// when it has no dot, is listed for that type and is in the Cpu article group. Otherwise it is
    /// stored as SizerBasisCpuMlfb. The group's communication counts are then kept for
    /// AddNetworkInterfaces.
    /// </summary>
    Device CreateDevice(XElement childElement)
    {
        var solution = Graph!.GetSolution();
        var project = Graph.GetProjects(solution).FirstOrDefault();
        var deviceType = GetDeviceType(childElement);
        var factory = _deviceFactoryService.GetFactory(deviceType, Graph);
        var deviceName = childElement.GetAttributeValue(ComponentElement.Xml.Attributes.Name)!;

        var device = factory.CreateDevice(project!, deviceName);

        if (new string[] { "S7_1500", "ET200_SP", "ET200_PRO" }.Contains(device.DeviceTypeId))
        {
            var orderNo = childElement.GetAttributeValue(ComponentElement.Xml.Attributes.OrderNo)!;
            if (!orderNo.Contains(".") && _productService.GetArticlesForDeviceType(device.DeviceTypeId).Contains(orderNo) && _productService.IsMemberOfArticleGroup(orderNo, "Cpu"))
            {
                var article = factory.AddArticle(orderNo);
                article.SetProperty("CreatedBySizer", true, true);
            }
            else
            {
                device.SetProperty("SizerBasisCpuMlfb", orderNo, true);
            }
        }
        SetDeviceProperties(childElement, deviceName, device);

        _communicationProfibusCount = GetCountOfProfibusCommunication(childElement);
        _communicationProfinetCount = GetCountOfProfinetCommunication(childElement);

        return device;
    }

    /// <summary>
    /// An explicit namespace wins; otherwise the first namespace declaration on the root is used.
    /// With neither, elements are matched by local name without a namespace. With onlyPublic, the
    /// document is visited into a new graph and caller and saveData are ignored. Otherwise a
    /// missing caller element throws, while a missing saveData element returns with Graph
    /// unassigned.
    /// </summary>
    public void Deserialize(XElement rootElement, XNamespace? @namespace = null, bool onlyPublic = false)
    {
        if (null != @namespace)
        {
            _namespace = @namespace;
        }
        else
        {
            var attribute = rootElement.GetAttributesWithNamespaceDeclaration().FirstOrDefault();
            if (null != attribute)
            {
                _namespace = attribute.Value; // assume just one namespace and grab first
            }
        }

        if (onlyPublic)
        {
            DeserialzePublicElement(rootElement);
            return;
        }

        //find caller element
        var callerElement = null == _namespace ? rootElement.Descendants(CallerElement.Xml.Elements.Caller).FirstOrDefault() :
                                rootElement.Descendants(_namespace + CallerElement.Xml.Elements.Caller).FirstOrDefault();
        DeserializeCaller(callerElement);

        //find save data element
        var saveDataElement = null == _namespace ? rootElement.Descendants("saveData").FirstOrDefault() :
                                rootElement.Descendants(_namespace + "saveData").FirstOrDefault();
        if (saveDataElement is null)
        {
            return;
        }

        DeserializeSaveData(saveDataElement);

    }

    /// <summary>
    /// ArgumentNullException here means Deserialize found no caller element; the name check guards
    /// any other element passed in.
    /// </summary>
    void DeserializeCaller(XElement? element)
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));

        if (CallerElement.Xml.Elements.Caller != element.Name.LocalName)
        {
            throw new IndustryConfigurationException("missing caller element");
        }

        Caller = element;
    }

    /// <summary>
    /// Creates one solution and one project before visiting, because CreateDevice takes the first
    /// project of the solution.
    /// </summary>
    void DeserialzePublicElement(XElement rootElement)
    {
        Graph = SolutionFactory.CreateGraph();
        Graph.CreateSolution("Mock-Sizer-Solution");
        Graph.CreateProject(Graph.GetSolution(), "Mock-Sizer-Project");

        Visit(rootElement);
    }

    /// <summary>
    /// Tries the current serializer on the data from SaveDataElement.ToData first. If that throws,
    /// the raw text goes to DeserializeOldGraph. The original exception is rethrown only when that
    /// also gives no graph.
    /// </summary>
    void DeserializeSaveData(XElement? element)
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));

        if ("saveData" != element.Name.LocalName)
        {
            throw new IndustryConfigurationException("missing saveData element");
        }

        var value = element.Value;
        if (!string.IsNullOrEmpty(value))
        {
            try
            {
                var data = SaveDataElement.ToData(element);

                Graph = SerializationHelper.Deserialize<SolutionGraph>(data);
            }
            catch
            {
                Graph = DeserializeOldGraph(value);
                if (Graph is null)
                {
                    throw;
                }
            }

        }
    }

    /// <summary>
    /// Writes the text as ASCII bytes into a named memory-mapped file and starts the converter with
    /// the map name and byte length. It waits for the converter to exit and keeps a graph parsed
    /// from its standard output. An exception thrown in this method yields null.
    /// </summary>
    ISolutionGraph? DeserializeOldGraph(string value)
    {
        try
        {
            var valueAsBytes = Encoding.ASCII.GetBytes(value);
            var length = valueAsBytes.Length;
            using var file = MemoryMappedFile.CreateNew(MemoryMappedFileName, length, MemoryMappedFileAccess.ReadWrite);

            using var stream = file.CreateViewStream();
            stream.Write(valueAsBytes);

            ISolutionGraph? graph = null;
            var process = new Process
            {
                StartInfo =
            {
                FileName= _converterPath,
                Arguments=$"{MemoryMappedFileName} {length}",
                CreateNoWindow=true,
                UseShellExecute = false,
                RedirectStandardOutput = true,


            }
            };
            // Once a graph is set, ??= skips Parse, so later output lines are ignored.
            process.OutputDataReceived += (_, e) => { graph ??= Parse(e); };
            process.Start();
            process.BeginOutputReadLine();
            // The map and its view stay open until the method returns, so the converter can read
            // them while it runs.
            process.WaitForExit();

            return graph;
        }
        catch
        {
            return null;
        }

    }

    /// <summary>
    /// A null line marks the end of output; any other line must hold one complete XML graph
    /// document.
    /// </summary>
    private static ISolutionGraph? Parse(DataReceivedEventArgs e)
    {
        if (e.Data is null)
        {
            return null;
        }
        else
        {
            return (ISolutionGraph)GraphXmlSerializer.Deserialize(XElement.Parse(e.Data), new SolutionGraphFactory());
        }
    }

    /// <summary>
    /// Prefers the first article of the current device whose Mlfb is not in the product service's
    /// full list, otherwise the first article. Returns null when the device has no articles.
    /// </summary>
    Article? GetArticleForNetworkInterfaces()
    {
        var articles = Graph!.GetArticles(_device!).ToList();
        var allMlfbs = _productService.GetAllMlfb();
        var article = articles.FirstOrDefault(article => !allMlfbs.Contains(article.Mlfb));
        if (article != null)
        {
            return article;
        }
        return articles.FirstOrDefault();
    }



    /// <summary>
    /// A missing or non-integer communicationCountDP gives 0, so "3" gives 3 and "x" gives 0.
    /// </summary>
    private static int GetCountOfProfibusCommunication(XElement childElement)
    {
        return childElement.GetAttributeValue(ComponentElement.Xml.Attributes
                   .CommunicationCountDp) is null ? 0 :
               int.TryParse(
                   childElement.GetAttributeValue(
                       ComponentElement.Xml.Attributes
                           .CommunicationCountDp), out var res)
                   ? res
                   : 0;
    }

    /// <summary>
    /// Same rule for communicationCountPN.
    /// </summary>
    private static int GetCountOfProfinetCommunication(XElement childElement)
    {
        return childElement.GetAttributeValue(ComponentElement.Xml.Attributes
                   .CommunicationCountPn) is null ? 0 :
               int.TryParse(
                   childElement.GetAttributeValue(
                       ComponentElement.Xml.Attributes
                           .CommunicationCountPn), out var res)
                   ? res
                   : 0;
    }

    /// <summary>
    /// A missing type, or any type other than S7-1500 in any case, gives the drive system type. For
    /// S7-1500 the order number decides: none gives S7_1500, and an ET200_SP member or a number
    /// with a dot gives ET200_SP. An ET200_PRO member gives ET200_PRO, and anything else gives
    /// S7_1500.
    /// </summary>
    string GetDeviceType(XElement childElement)
    {
        var type = childElement.GetAttributeValue(ComponentElement.Xml.Attributes.Type);
        if (string.IsNullOrEmpty(type))
        {
            return "SizerDriveSystem";
        }

        if (!String.Equals(type, ComponentElement.Xml.TypeValues.S71500, StringComparison.InvariantCultureIgnoreCase))
        {
            return "SizerDriveSystem";
        }

        var mlfb = childElement.GetAttributeValue(ComponentElement.Xml.Attributes.OrderNo);
        if (string.IsNullOrEmpty(mlfb))
        {
            return "S7_1500";
        }

        if (_productService.IsMemberOfDeviceType(mlfb, "ET200_SP") || mlfb.Contains("."))
        {
            return "ET200_SP";
        }

        if (_productService.IsMemberOfDeviceType(mlfb, "ET200_PRO"))
        {
            return "ET200_PRO";
        }

        return "S7_1500";
    }

    /// <summary>
    /// Marks the device locked and created by the sizer and records the group name. referenceID is
    /// copied only when present and non-empty.
    /// </summary>
    void SetDeviceProperties(XElement childElement, string? deviceName, Device device)
    {
        device.SetProperty("SizerDeviceName", deviceName);
        device.SetProperty("Locked", bool.TrueString);
        device.SetProperty("SizerDeviceName", deviceName);
        device.SetProperty("CreatedBySizer", true, true);
        var refId = childElement.GetAttributeValue("referenceID");
        if (string.IsNullOrEmpty(refId))
        {
            return;
        }

        device.SetProperty("ReferenceId", refId);
    }

    /// <summary>
    /// A missing status counts as complete; otherwise only "complete", in any case, sets
    /// SizerStatus true.
    /// </summary>
    private void SetStatusProperty(XElement element)
    {
        var status = element.GetAttributeValue("status");
        var solution = Graph!.GetSolution();
        if (status is null)
        {
            solution.SetProperty("SizerStatus", true);
        }
        else
        {
            var statusIsComplete = status.Equals("complete", StringComparison.InvariantCultureIgnoreCase);
            solution.SetProperty("SizerStatus", statusIsComplete);
        }
    }

    /// <summary>
    /// Sets the solution status first, so Graph must already exist. It then visits private and
    /// public children in document order and ignores any others.
    /// </summary>
    protected override void VisitBusiness(XElement element)
    {
        if ("business" != element.Name.LocalName)
        {
            throw new ArgumentOutOfRangeException(nameof(element));
        }

        SetStatusProperty(element);

        foreach (var childElement in element.Elements())
        {
            switch (childElement.Name.LocalName)
            {
                case "private":
                    VisitPrivate(childElement);
                    break;
                case "public":
                    VisitPublic(childElement);
                    break;
            }
        }
    }

    /// <summary>
    /// Z options are collected before the article is added so they go into its order number.
    /// Clearing _zOptions afterwards stops them carrying over to the next component. Other
    /// children, such as properties, are not read.
    /// </summary>
    protected override void VisitComponent(XElement element)
    {
        if (ComponentElement.Xml.Elements.Component != element.Name.LocalName)
        {
            throw new ArgumentOutOfRangeException(nameof(element));
        }

        foreach (var childElement in element.Elements())
        {
            if (childElement.Name.LocalName == ComponentElement.Xml.Elements.ZOption)
            {
                VisitZOption(childElement);
            }
        }

        AddArticleToDevice(element);

        _zOptions = string.Empty;
    }

    /// <summary>
    /// The device is created before its components so AddArticleToDevice adds them to it. Only
    /// direct component children are visited. For drive system devices, interfaces are added once
    /// all articles exist, to the article GetArticleForNetworkInterfaces picks.
    /// </summary>
    protected override void VisitComponentGroup(XElement element)
    {
        if (ComponentGroupElement.Xml.Elements.ComponentGroup != element.Name.LocalName)
        {
            throw new ArgumentOutOfRangeException(nameof(element));
        }

        _device = CreateDevice(element);

        foreach (var childElement in element.Elements())
        {
            if (childElement.Name.LocalName == ComponentElement.Xml.Elements.Component)
            {
                VisitComponent(childElement);
            }
        }

        if (_device.DeviceTypeId == "SizerDriveSystem")
        {
            var firstArticle = GetArticleForNetworkInterfaces();
            if (firstArticle != null)
            {
                AddNetworkInterfaces(firstArticle);
            }
        }
    }

    /// <summary>
    /// Options "A" then "B" give "A+B+"; a Z option without a value attribute throws.
    /// </summary>
    void VisitZOption(XElement childElement)
    {
        _zOptions = _zOptions + childElement.Attribute(ComponentElement.Xml.Attributes.Value)!.Value + "+";
    }
}
