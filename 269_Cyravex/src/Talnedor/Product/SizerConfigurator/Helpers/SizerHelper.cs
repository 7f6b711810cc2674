/*
 * Supports round trips between the selection tool and an external sizer program. A MetaData.xml is
 * written into a temp folder and zipped into a basis configuration, which can then be
 * Base64-encoded. That zip needs the XML file to exist first. StartSizer runs the program on a
 * project file and blocks until it exits. Configuration.xml beside that file is deserialized into
 * a solution graph, and UpdateSizerCommand stores the encoded project file on the linked project
 * device. Other helpers find or create the sizer project device for the selected device, check the
 * network connections of a group's devices, and record call and return statistics.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.IO.Zip;
using Cyravex.State;

namespace Cyravex.Talnedor.Product.SizerConfigurator.Helpers;

internal static class SizerHelper
{
    /// <summary>
    /// SizerDevicesCount holds a string, and this value means that the sizer project has no devices
    /// left.
    /// </summary>
    private const string NoSizerDevices = "0";

    /// <summary>
    /// Prüft, ob bereits andere Geräte einer SIZER-Gruppe angehören.
    /// </summary>
    /// <param name="device">Das aktuelle Gerät</param>
    /// <param name="solutionGraph">Die Solution</param>
    public static bool CheckSizerGroup(IGraphElement device, ISolutionGraph solutionGraph)
    {
        // Gives false when the device has no count and true when its count is "0". Otherwise it
        // reports whether the first child project of the device's parent that has a count carries
        // the same string. For example, device "3" with project "3" gives true, and with project
        // "2" gives false.
        object sizerDevicesCountProperty = device.GetProperty("SizerDevicesCount");
        if (sizerDevicesCountProperty == null)
            return false;
        var sizerDevices = sizerDevicesCountProperty as string;

        // Falls keine Geräte mehr im SIZER Projekt sind gibt es auch keine Geräte, die geändert werden müssen.
        if (sizerDevices == NoSizerDevices)
            return true;

        // Vorhandene SIZER-Geräte einer Gruppe von einem Projekt einsammeln.
        Project parentProject = solutionGraph.GetParent<Project>((IIdentifiable<string>)device);
        // Only the first child project that carries the property is compared.
        Project sizerProject = solutionGraph.GetChildren<Project>(parentProject, false).FirstOrDefault(project => project.GetProperty("SizerDevicesCount") != null);
        if (sizerProject == null)
            return false;

        var sizerDevicesCount = sizerProject.GetProperty("SizerDevicesCount") as string;
        return sizerDevicesCount == sizerDevices;
    }

    /// <summary>
    /// Deletes the folder and all its contents. Returns false if the folder did not exist or if the
    /// delete threw, and any such exception is swallowed.
    /// </summary>
    public static bool ClearAndDeleteFolder(string directory)
    {
        if (!Directory.Exists(directory))
            return false;

        try
        {
            Directory.Delete(directory, true);
        }
        catch
        {
            return false;
        }

        return true;
    }

    public static string CreateAndGetTempFolder()
    {
        // Built on the process working directory rather than the system temp path, so the location
        // moves if the working directory changes.
        string currentDirectory = Directory.GetCurrentDirectory();
        string temporaryFolderPath = Path.Combine(currentDirectory, SizerConstants.TempFolderName);

        if (!Directory.Exists(temporaryFolderPath))
            Directory.CreateDirectory(temporaryFolderPath);

        return temporaryFolderPath;
    }

    public static void CreateBasisSizerConfigurationXml(string tempFolderPath, IAppSettings appSetting)
    {
        // Does nothing if the folder is missing, so callers create it first, for example with
        // CreateAndGetTempFolder.
        if (!Directory.Exists(tempFolderPath))
            return;

        string tstVersion = appSetting.AppVersion;
        var xmlDocument = new XmlDocument();

        XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", "utf-8", null);
        xmlDocument.AppendChild(xmlDeclaration);

        // The root and caller elements both use the xs prefix; DeserializeConfigurationFile looks
        // up that same prefix in the files it reads.
        XmlElement xmlRoot = xmlDocument.CreateElement("xs", "siemensIndustryConfiguration", SizerConstants.SiemensNamespace);
        xmlDocument.AppendChild(xmlRoot);

        XmlElement xmlCaller = xmlDocument.CreateElement("xs", "caller", SizerConstants.SiemensNamespace);
        xmlCaller.SetAttribute("name", "TIA Selection Tool");
        xmlCaller.SetAttribute("version", tstVersion);
        xmlCaller.SetAttribute("xmlVersion", "1.0");
        xmlRoot.AppendChild(xmlCaller);

        string filePath = Path.Combine(tempFolderPath, SizerConstants.MetaDataXml);
        // Overwrites any existing MetaData.xml; CreateSizerBasisConfigurationZip needs this file.
        xmlDocument.Save(filePath);
    }

    public static void CreateDevicesAndArticlesInSolution(ISolutionGraph subGraph, string projectPath, Tuple<Device, Project> sizerDeviceAndProject)
    {
        Device sizerProjectDevice = sizerDeviceAndProject.Item1;
        Project project = sizerDeviceAndProject.Item2;

        // The project file at projectPath is read whole and Base64-encoded into the command, which
        // runs at once with a null parameter.
        var command = new UpdateSizerCommand
        {
            SubGraph = subGraph,
            CurrentProject = project,
            LinkedSizerProjectDevice = sizerProjectDevice,
            EncryptedConfiguration = EncryptConfiguration(projectPath)
        };
        command.Execute(null);
    }

    public static void CreateSizerBasisConfigurationZip(string tempFolderPath, IZipService zipService)
    {
        string tempMetaDataXmlPath = Path.Combine(tempFolderPath, SizerConstants.MetaDataXml);
        string tempSizerConfigurationFilePath = Path.Combine(tempFolderPath, SizerConstants.BasisConfiguration);

        // Without MetaData.xml no archive is written, and GetEncryptedBasisSizerConfiguration then
        // returns an empty string.
        if (!File.Exists(tempMetaDataXmlPath))
            return;

        // The archive is written to the BasisConfiguration path in the same temp folder and holds
        // only MetaData.xml.
        zipService.PackArchiveRecursively(new ZipProperties(tempSizerConfigurationFilePath, new[] { tempMetaDataXmlPath }));
    }

    public static bool DecodeConfigurationToSizerProject(string targetProjectPath, string sizerConfiguration)
    {
        string projectFolder = Path.GetDirectoryName(targetProjectPath);
        // False only when the path has no directory part, such as a root path.
        if (projectFolder == null)
            return false;

        if (!Directory.Exists(projectFolder))
            Directory.CreateDirectory(projectFolder);

        // Reverses EncryptConfiguration and overwrites any file at the target. Invalid Base64
        // makes FromBase64String throw a FormatException instead of returning false.
        byte[] bytes = Convert.FromBase64String(sizerConfiguration);
        File.WriteAllBytes(targetProjectPath, bytes);

        return File.Exists(targetProjectPath);
    }

    /// <summary>
    /// Serialisiert den Inhalt aus der Configuration.xml
    /// </summary>
    /// <param name="projectPath">der Pfad zur Neuprojektierung (Hat nichts mit dem meta Projekt Typ zu tun)</param>
    /// <param name="industryConfigurationService">Service für Deserialisierung</param>
    public static ISolutionGraph DeserializeConfigurationFile(string projectPath, IIndustryConfigurationService industryConfigurationService)
    {
        string projectPathRoot = Path.GetDirectoryName(projectPath);
        if (projectPathRoot == null)
            return null;

        // Configuration.xml is expected next to the project file, not at projectPath itself.
        string pathConfiguration = Path.Combine(projectPathRoot, SizerConstants.ConfigurationXml);
        if (!File.Exists(pathConfiguration))
            return null;

        XElement document = XElement.Load(pathConfiguration);
        // A root with no child elements gives null rather than an empty graph.
        if (!document.HasElements)
            return null;

        // The namespace bound to xs is taken from the file itself, and the second output of
        // DeserializePublic is discarded.
        XNamespace defaultNamespace = document.GetNamespaceOfPrefix("xs");

        var xMapOldToNewArticles = industryConfigurationService.DeserializePublic(
            document,
            out IEnumerable<KeyValuePair<string, string>> _,
            "xs",
            defaultNamespace);
        return xMapOldToNewArticles;
    }

    private static string EncryptConfiguration(string filePath)
    {
        // Only Base64 encoding happens here, with no key or cipher. The whole file is read into
        // memory, and ReadExactly throws if fewer bytes arrive than the stream length.
        using var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
        var binBuffer = new byte[fs.Length];
        fs.ReadExactly(binBuffer, 0, Convert.ToInt32(binBuffer.Length));
        return Convert.ToBase64String(binBuffer);
    }

    public static string GetEncryptedBasisSizerConfiguration(string tempFolderPath)
    {
        string sizerConfigurationFilePath = Path.Combine(tempFolderPath, SizerConstants.BasisConfiguration);
        if (File.Exists(sizerConfigurationFilePath))
            return EncryptConfiguration(sizerConfigurationFilePath);

        // An empty string means no basis archive exists yet.
        return string.Empty;
    }

    /// <summary>
    /// Versucht das SIZER-Device im aktuell geöffneten Projekt zu finden (wird neu erstellt falls es nicht existiert).
    /// </summary>
    /// <param name="solutionGraph">Der aktuelle Solution Graph in welchem wir das SIZER Device suchen.</param>
    /// <param name="stateMachineClientBusiness">Der State Machine Client vom Business Projekt.</param>
    /// <param name="directDevice">true wenn die Metainformationen des Device geholt werden sollen und nicht des Projektes.</param>
    public static Device GetSizerDeviceProject(
        ISolutionGraph solutionGraph,
        IStateMachineClient stateMachineClientBusiness,
        bool directDevice = false)
    {
        // Any state other than DevicesSelectedState gives null.
        if (stateMachineClientBusiness.GetCurrentState() is not DevicesSelectedState currentState)
            return null;

        Device currentDevice = currentState.Device;

        // A selected SizerDriveSystemProject is returned as it is, and a selected SizerDriveSystem
        // is resolved through its project. Any other type gives null.
        return string.Equals(currentDevice.DeviceTypeId, "SizerDriveSystemProject")
            ? currentDevice
            : string.Equals(currentDevice.DeviceTypeId, "SizerDriveSystem")
                ? (GetSizerDeviceProjectFromParent(solutionGraph, currentDevice, directDevice))
                : null;
    }

    private static Device GetSizerDeviceProjectFromParent(ISolutionGraph solutionGraph, Identifiable selectedDevice, bool directDevice)
    {
        Project project = solutionGraph.GetProject(selectedDevice);

        // With directDevice set, returns the first SizerDriveSystem of the project, or null, and
        // creates nothing.
        if (directDevice)
            return solutionGraph.GetDevices(project).FirstOrDefault(device => device.DeviceTypeId == "SizerDriveSystem");

        // The project device is the source of the first incoming Sizer connection on the project.
        var outgoingConnections = solutionGraph.GetDirectIncomingConnections(project, conn => conn.ConnectionType == "Sizer");
        var firstOutgoingConnection = outgoingConnections.FirstOrDefault();

        // When no such connection exists, or its source is not a Device, a new
        // SizerDriveSystemProject device is created under the parent project.
        if (firstOutgoingConnection?.Source is not Device device)
        {
            // Das SIZER Projekt ist nicht angelegt -> es wurde von einer älteren TST Version erstellt
            object previousConfiguration = project.GetProperty(SizerConstants.SizerConfiguration);

            Project parentProject = solutionGraph.GetParent<Project>(project);

            var command = new CreateDeviceCommand { DeviceType = "SizerDriveSystemProject", Target = parentProject };
            command.Execute(null);
            device = command.CreatedDevice;

            // A configuration stored on the project is copied to the new device. Without one, the
            // selected device is removed from the graph, yet the new device is still returned.
            if (previousConfiguration != null)
                device.SetProperty(SizerConstants.SizerConfiguration, previousConfiguration, true);
            else
            {
                solutionGraph.Remove(selectedDevice);
            }
        }

        return device;
    }

    private static ProcessStartInfo GetSizerInfo(
        string projectPath,
        string sizerPath)
    {
        // Wrapping the path in double quotes passes a path with spaces as one argument.
        return new ProcessStartInfo(sizerPath, "\"" + projectPath + "\"");
    }

    public static double GetSizerVersion(string productVersion)
    {
        // InvariantCulture with NumberStyles.Float: "3.13" gives 3.13. A plain integer like "313"
        // would also parse, as 313.
        if (double.TryParse(productVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out double sizerVersion))
            return sizerVersion;

        // Fallback for strings with extra text: takes the first run of digits, optionally followed
        // by a dot or comma and more digits. For example, "V3,13 SP1" matches "3,13", which
        // becomes 3.13 once the comma is replaced.
        Match match = Regex.Match(productVersion, @"\d+(?:(?:\.|\,)?(?=\d+)\d+)?");
        if (!match.Success)
            return sizerVersion;

        double.TryParse(match.Value.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out sizerVersion);
        return sizerVersion;
    }

    private static IEnumerable<Device> GetSizerDevices(ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness)
    {
        // Only a DevicesSelectedState yields devices; any other state gives an empty sequence.
        if (stateMachineClientBusiness.GetCurrentState() is not SelectionState selectionState || selectionState is not DevicesSelectedState)
            return Enumerable.Empty<Device>();

        var currentDevice = (selectionState as DevicesSelectedState).Device;
        switch (currentDevice.DeviceTypeId)
        {
            case "SizerDriveSystem":
            {
                // A SizerDriveSystem yields every device of its parent project, and a missing
                // parent falls through to an empty sequence.
                Project project = solutionGraph.GetParent<Project>(currentDevice);
                if (project != null)
                    return solutionGraph.GetDevices(project);
                break;
            }
            case "SizerDriveSystemProject":
                return GetConnectedSizerDevices(currentDevice, solutionGraph);
            default:
                return Enumerable.Empty<Device>();
        }

        return Enumerable.Empty<Device>();
    }

    private static IEnumerable<Device> GetConnectedSizerDevices(Identifiable selectedDevice, ISolutionGraph solutionGraph)
    {
        // A project device reaches its group through its first outgoing Sizer connection, and only
        // when that connection's target is a Project.
        Connection sizerConnection = solutionGraph
            .GetDirectOutgoingConnections(selectedDevice, conn => conn.ConnectionType == "Sizer")
            .FirstOrDefault();

        if (sizerConnection == null)
            return Enumerable.Empty<Device>();

        Project sizerProject = sizerConnection.Target as Project;
        if (sizerProject != null)
        {
            return solutionGraph.GetDevices(sizerProject);
        }

        return Enumerable.Empty<Device>();
    }

    public static bool IsSizerWithNetworkConnection(ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness)
    {
        // ToList runs the device query once, so both Any and SelectMany use the same list.
        var connectedSizerDevices = GetSizerDevices(solutionGraph, stateMachineClientBusiness).ToList();

        if (!connectedSizerDevices.Any())
            return false;

        // True as soon as any network interface of any of these devices is connected.
        return connectedSizerDevices
            .SelectMany(device => device.GetNetworkInterfaces(solutionGraph))
            .Any(nInterface => NetworkHelper.IsConnected(solutionGraph, nInterface));
    }

    public static void SetSizerStats(IStatisticsService statisticsService, bool call, IEnumerable<Article> newArticles)
    {
        var properties = new Dictionary<string, string>
        {
            { "Source", "SizerConfigurator" }
        };

        var eventId = StatisticsEventIds.SizerConfiguratorCall;

        // With call set, only the call event with Source is recorded. Otherwise the return event
        // also gets Success and one entry per Mlfb with its count. For example, two articles of
        // one Mlfb and one of another give "2" and "1".
        if (!call)
        {
            eventId = StatisticsEventIds.SizerConfiguratorReturn;
            // Only a List<Article> is counted. A null value or any other sequence type counts as
            // empty and reports Success as false.
            var combineConfigArticles = newArticles as List<Article> ?? new List<Article>();
            properties.Add("Success", combineConfigArticles.Any() ? "true" : "false");
            properties.AddRange(combineConfigArticles.GroupBy(article => article.Mlfb)
                .ToDictionary(grouping => grouping.Key, grouping => grouping.Count().ToString()), true);
        }

        statisticsService.RecordAsync(eventId, properties);
    }

    public static bool StartSizer(string projectPath, string sizerPath)
    {
        // Blocks the calling thread until the program exits, and gives false only when
        // Process.Start returns no process.
        Process process = Process.Start(GetSizerInfo(projectPath, sizerPath));
        if (process == null)
            return false;
        process.WaitForExit();
        return true;
    }

    public static bool UnpackConfigurationFile(string targetZipConfigurationFilePath, IZipService zipService)
    {
        // Unpacks into the folder that holds the archive, so the extracted files land beside it.
        string unpackFolder = Path.GetDirectoryName(targetZipConfigurationFilePath);
        return zipService.UnpackArchive(new ZipProperties(targetZipConfigurationFilePath, unpackFolder));
    }
}
