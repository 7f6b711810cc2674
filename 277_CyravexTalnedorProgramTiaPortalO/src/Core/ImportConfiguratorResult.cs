/*
 * Holds the outcome of an import calculation together with the chosen conflict-handling mode, and
 * saves or restores it as a JSON string. SerializeState copies the result into the private
 * SerializationData shape, turning the result graph into an XML string through GraphXmlSerializer
 * and the preview devices into plain data objects through the Convert overloads. DeserializeState
 * reverses each of those steps. The mode is set either from a conflict-page option key through
 * SetImportMode or from saved state, so the parameterless constructor leaves it at its default
 * until DeserializeState runs.
 */
using System;
using System.Text.Json;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core
{
    public class ImportConfiguratorResult : ConfiguratorResultBase, IStateSerializable
    {
        /// <summary>
        /// The private setter means the mode changes only through SetImportMode or
        /// DeserializeState.
        /// </summary>
        public ProjectImportMode ImportMode { get; private set; }

        /// <summary>
        /// JSON shape of the saved state; the result graph travels as serialized XML text nested
        /// inside the JSON.
        /// </summary>
        private class SerializationData
        {
            public ProjectImportMode ImportMode { get; set; }
            public bool Successful { get; set; }
            public string ResultGraph { get; set; }
            public List<string> ErrorMessages { get; set; }
            public List<string> WarningMessages { get; set; }
            /// <summary>
            /// Written from and restored into the base's SubGraphRoots.
            /// </summary>
            public List<Identifiable> SubRootGraphs { get; set; }
            public List<PreviewDeviceData> PreviewDevices { get; set; }
        }
        
        /// <summary>
        /// Plain settable copy of a PreviewDevice, so the JSON serializer can write and read it.
        /// </summary>
        private class PreviewDeviceData
        {
            public List<PreviewArticleData> Articles { get; set; }
            public string DeviceName { get; set; }
            public string DeviceType { get; set; }
            public string ParentName { get; set; }
        }
        
        private class PreviewArticleData
        {
            public int Count { get; set; }
            public string Mlfb { get; set; }
        }
        
        /// <summary>
        /// The Convert overloads are chosen by argument type, so Articles.Select(Convert) picks the
        /// overload that matches the element type. In this direction the article sequence is left
        /// as a deferred Select.
        /// </summary>
        private PreviewDevice Convert(PreviewDeviceData arg)
        {
            return new PreviewDevice(arg.DeviceType, arg.DeviceName, 
                arg.Articles.Select(Convert),arg.ParentName);
        }
        
        private PreviewDeviceData Convert(PreviewDevice arg)
        {
            return new PreviewDeviceData()
            {
                DeviceName = arg.DeviceName,
                DeviceType = arg.DeviceType,
                ParentName = arg.ParentName,
                Articles = arg.Articles.Select(Convert).ToList()
            };
        }
        
        private PreviewArticleData Convert(PreviewArticle arg)
        {
            return new PreviewArticleData()
            {
                Mlfb = arg.Mlfb,
                Count = arg.Count
            };
        }
        private PreviewArticle Convert(PreviewArticleData arg)
        {
            return new PreviewArticle(arg.Mlfb, arg.Count);
        }
        
        public ImportConfiguratorResult(string conflictRepairValue)
        {
            SetImportMode(conflictRepairValue);
        }

        public ImportConfiguratorResult()
        {
        }
        
        /// <summary>
        /// Maps a conflict-page option key to a mode by exact, case-sensitive match. Any other
        /// value, including null, falls to default and throws TiaPortalOpennessException, so
        /// constructing with an unknown key fails.
        /// </summary>
        public void SetImportMode(string conflictRepairValue)
        {
            switch (conflictRepairValue)
            {
                case "TiaPortal.ImportConfigurator.ConflictPage.ImportInNewGroup":
                    ImportMode = ProjectImportMode.NewGroup;
                    break;
                case "TiaPortal.ImportConfigurator.ConflictPage.NoImport":
                    ImportMode = ProjectImportMode.NoImport;
                    break;
                case "TiaPortal.ImportConfigurator.ConflictPage.ImportWithReplace":
                    ImportMode = ProjectImportMode.ReplaceItems;
                    break;
                default:
                    throw new TiaPortalOpennessException("No mode exists for import " +
                                                         conflictRepairValue + " conflict resolve value.");
            }
        }
        
        public void DeserializeState(string serializedData)
        {
            // Expects text produced by SerializeState, and ResultGraph must hold XML that
            // XElement.Parse accepts. The as-cast yields null if the factory builds something that
            // is not an ISolutionGraph.
            SerializationData result = JsonSerializer.Deserialize<SerializationData>(serializedData);
            ImportMode = result.ImportMode;
            Successful = result.Successful;
            ErrorMessages = result.ErrorMessages;
            WarningMessages = result.WarningMessages;
            ResultGraph = GraphXmlSerializer.Deserialize(XElement.Parse(result.ResultGraph), 
                new SolutionGraphFactory()) as ISolutionGraph;
            SubGraphRoots = result.SubRootGraphs;
            // Left as a deferred Select, so the saved device data is converted when the sequence
            // is enumerated.
            PreviewDevices = result.PreviewDevices.Select(Convert);
        }

        public string SerializeState()
        {
            // Null message and subgraph collections are stored as empty lists, so a restored
            // result gets empty collections rather than null. Non-null ones are copied with
            // ToList.
            SerializationData result = new SerializationData(){
                ImportMode = ImportMode, Successful = Successful, ErrorMessages = ErrorMessages?.ToList()?? new List<string>(),
                WarningMessages = WarningMessages?.ToList()?? new List<string>(), SubRootGraphs = SubGraphRoots?.ToList()?? new List<Identifiable>(),
                ResultGraph = GraphXmlSerializer.Serialize(ResultGraph).ToString(),
                PreviewDevices = PreviewDevices.Select(Convert).ToList()
            };
            // With no converter configured, the default JsonSerializer writes ImportMode as its
            // enum number.
            return JsonSerializer.Serialize(result);
        }
    }
}
