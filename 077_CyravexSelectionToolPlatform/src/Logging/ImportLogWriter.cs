/*
 * Writes a plain-text summary of an imported solution graph, either to a file or to an in-memory
 * buffer whose text the GetLogGraph methods return. LogGraph creates the writer through
 * InitWriter, and WriteResultInfos then emits a header with counts, followed by networks, groups
 * and per-device article tallies. LogGraphWithErrors runs the same path and appends a block of
 * collected error messages. All output goes through the single _writer field, so each logging call
 * replaces the previous writer. A file log is only fully written once the writer is flushed by
 * Dispose or replaced by the next call.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Reflection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Cyravex.SelectionTool.Platform.Logging
{
    public class ImportLogWriter : IImportLogWriter
    {
        private const string DevicesCountTextId = "ImportLogs.Devices.Count";
        private const string DevicesHeaderTextId = "ImportLogs.Devices.Header";
        private const string GroupsCountTextId = "ImportLogs.Groups.Count";
        private const string GroupsHeaderTextId = "ImportLogs.Groups.Header";
        private const string NetworksCountTextId = "ImportLogs.Networks.Count";
        private const string NetworksHeaderTextId = "ImportLogs.Networks.Header";
        private const string ProjectTextId = "MB.PM.Project";
        private const string UnknownApcVersionTextId = "ImportLogs.UnknownApcVersion";
        private const string Module = "Module";
        private const string Accessory = "Accessory";
        private const string Separator = "--------------------------------------------------------------------------------";
        private const string RightArrow = "==>";
        private const string TopicBorder = "================================================================================";
        private readonly ITextAppComponent _textAppComponent;
        /// <summary>
        /// Null until the first LogGraph with a non-null graph, and every private Log and Write
        /// helper assumes it has been set.
        /// </summary>
        private TextWriter _writer;

        public ImportLogWriter(ITextAppComponent textAppComponent)
        {
            _textAppComponent = textAppComponent;
        }

        /// <summary>
        /// Groups articles by Mlfb and writes one line per distinct value with the number of
        /// articles sharing it, in order of first appearance. For example, three modules with the
        /// same Mlfb give a single line ending in "==&gt;  3".
        /// </summary>
        private void AddDeviceArticlesOfType(IEnumerable<Article> articles, string type)
        {
            var articleGroups = articles.GroupBy(a => a.Mlfb);
            foreach (var articleGroupItem in articleGroups)
            {
                _writer.WriteLine($"  {articleGroupItem.Key}\t\t[{type}]\t\t{RightArrow}  {articleGroupItem.Count()}");
            }
        }

        public void Dispose()
        {
            DisposeWriter();
        }

        /// <summary>
        /// The null-conditional calls make Dispose a no-op when nothing has been logged yet.
        /// </summary>
        private void DisposeWriter()
        {
            _writer?.Flush();
            _writer?.Close();
        }

        private static IEnumerable<Device> GetDevices(ISolutionGraph solutionGraph)
        {
            return solutionGraph.GetIdentifiables<Device>();
        }

        private static IEnumerable<Project> GetGroups(ISolutionGraph solutionGraph)
        {
            return solutionGraph.GetIdentifiables<Project>();
        }

        /// <summary>
        /// Logs with an empty path, so InitWriter creates a StringWriter and ToString returns the
        /// collected text. For a null graph no writer is set up here, and the result is null or
        /// whatever an earlier writer returns from ToString.
        /// </summary>
        public string GetLogGraph(ISolutionGraph solutionGraph, ApcVersion? apcVersion = null)
        {
            LogGraph(solutionGraph, string.Empty, apcVersion);
            return _writer?.ToString();
        }

        public string GetLogGraphWithErrors(ISolutionGraph solutionGraph, IDictionary<Device, HashSet<string>> collectedErrors)
        {
            LogGraphWithErrors(solutionGraph, string.Empty, collectedErrors);
            return _writer?.ToString();
        }

        private static IEnumerable<Network> GetNetworks(ISolutionGraph solutionGraph)
        {
            return solutionGraph.GetIdentifiables<Network>();
        }

        /// <summary>
        /// Every call closes the previous _writer before replacing it. A null or empty path gives
        /// an in-memory log, and any other path creates or overwrites that file.
        /// </summary>
        private void InitWriter(string logFilePath)
        {
            _writer?.Dispose();
            if (string.IsNullOrEmpty(logFilePath))
            {
                _writer = new StringWriter(new StringBuilder());
            }
            else
            {
                _writer = new StreamWriter(logFilePath);
            }
        }

        private void LogDevices(ISolutionGraph solutionGraph, IEnumerable<Device> devices)
        {
            foreach (var deviceItem in devices)
            {
                _writer.WriteLine();
                _writer.WriteLine($"{_textAppComponent.GetText(DevicesHeaderTextId)}: {deviceItem.Name} [{deviceItem.DeviceTypeId}]");
                _writer.WriteLine(TopicBorder);

                WriteDeviceDetails(solutionGraph, deviceItem);
            }
        }

        public void LogGraphWithErrors(ISolutionGraph solutionGraph, string logFilePath, IDictionary<Device, HashSet<string>> collectedErrors)
        {
            // Errors are appended after the full graph log. LogErrors expects the writer from
            // LogGraph, so nothing is logged for a null graph.
            if (solutionGraph is null)
            {
                return;
            }

            LogGraph(solutionGraph, logFilePath);

            LogErrors(collectedErrors);
        }

        public void LogGraph(ISolutionGraph solutionGraph, string logFilePath, ApcVersion? apcVersion = null)
        {
            if (solutionGraph is null)
            {
                return;
            }

            InitWriter(logFilePath);
            WriteResultInfos(solutionGraph, apcVersion);
        }

        /// <summary>
        /// An empty dictionary writes nothing, not even the border. Each device gets a line with
        /// its name and type id, then its non-empty messages joined by newlines. For example,
        /// messages {"a", "", "b"} give "a\nb" under the header, and a device whose messages are
        /// all empty still gets its header line.
        /// </summary>
        private void LogErrors(IDictionary<Device, HashSet<string>> collectedErrors)
        {
            if (collectedErrors.Count == 0)
                return;

            _writer.WriteLine(TopicBorder);

            var logErrors = new StringBuilder();
            // The embedded \n plus AppendLine leaves a blank line after the title.
            logErrors.AppendLine("Import problems: \n");
            foreach (var deviceWithErrors in collectedErrors)
            {
                var notEmptyErrors = deviceWithErrors.Value.Where(p => !string.IsNullOrEmpty(p));
                var allErrors = string.Join("\n", notEmptyErrors);
                logErrors.AppendLine($"{deviceWithErrors.Key.Name} {deviceWithErrors.Key.DeviceTypeId}:\n{allErrors}");
            }

            _writer.WriteLine(logErrors.ToString());
        }

        /// <summary>
        /// The border is written even when there are no groups, so the section boundary always
        /// appears.
        /// </summary>
        private void LogGroups(IEnumerable<Project> projects)
        {
            foreach (var project in projects)
            {
                _writer.WriteLine(_textAppComponent.GetText(GroupsHeaderTextId) + ": " + project.Name);
            }

            _writer.WriteLine(TopicBorder);
        }

        /// <summary>
        /// As with groups, the border follows even an empty list.
        /// </summary>
        private void LogNetworks(IEnumerable<Network> networks)
        {
            foreach (var network in networks)
            {
                _writer.WriteLine($"{_textAppComponent.GetText(NetworksHeaderTextId)}: {network.Name} [{network.NetworkType}]");
            }

            _writer.WriteLine(TopicBorder);
        }

        /// <summary>
        /// Only modules and accessories reachable by outgoing edges from the device are counted,
        /// and modules are listed before accessories.
        /// </summary>
        private void WriteDeviceDetails(ISolutionGraph solutionGraph, Device device)
        {
            var deviceSubGraph = solutionGraph.CreateSubGraphFromOutgoingEdges(device);
            var modules = deviceSubGraph.GetIdentifiables<Module>();
            var accessories = deviceSubGraph.GetIdentifiables<Accessory>();
            AddDeviceArticlesOfType(modules, Module);
            AddDeviceArticlesOfType(accessories, Accessory);
        }

        /// <summary>
        /// This method is public but needs _writer from InitWriter, which LogGraph supplies. The
        /// three lists are materialized once, so their counts and the later section loops read the
        /// same items without querying the graph again.
        /// </summary>
        public void WriteResultInfos(ISolutionGraph solutionGraph, ApcVersion? apcVersion)
        {
            var networks = GetNetworks(solutionGraph).ToList(); 
            var groups = GetGroups(solutionGraph).ToList();
            var devices = GetDevices(solutionGraph).ToList();

            var executingAssemblyVersion = AssemblyHelper.GetEntryAssembly().GetName().Version;

            _writer.WriteLine($@"TIA Selection Tool - Import (v{executingAssemblyVersion})");
            // DateTime.Now gives the local time, written in the current culture's default format.
            _writer.WriteLine(DateTime.Now);

            _writer.WriteLine(Separator);
            _writer.WriteLine($"{_textAppComponent.GetText(ProjectTextId)}: {solutionGraph.GetSolution().Name}");
            _writer.WriteLine($"{_textAppComponent.GetText(NetworksCountTextId)}: {networks.Count}");
            _writer.WriteLine($"{_textAppComponent.GetText(GroupsCountTextId)}: {groups.Count}");
            _writer.WriteLine($"{_textAppComponent.GetText(DevicesCountTextId)}: {devices.Count}");

            WriteSeparatorBlanks();

            // A null apcVersion compares unequal to Unknown, so the note appears only when the
            // version is explicitly Unknown.
            if (apcVersion == ApcVersion.Unknown) 
            {
                _writer.WriteLine(_textAppComponent.GetText(UnknownApcVersionTextId));
                _writer.WriteLine();
            }

            LogNetworks(networks);
            LogGroups(groups);
            LogDevices(solutionGraph, devices);
        }

        private void WriteSeparatorBlanks()
        {
            _writer.WriteLine(Separator);
            _writer.WriteLine();
            _writer.WriteLine();
        }
    }
}
