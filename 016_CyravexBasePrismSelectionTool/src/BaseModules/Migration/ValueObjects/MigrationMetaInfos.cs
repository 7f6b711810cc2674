/*
 * Groups what a device migration works with: target type and migrated name, the info manager,
 * source device and graph, destination project, target mappings, and the device factory and
 * product services. Every property defaults to null except MigratedSolutionGraph.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects
{
    internal class MigrationMetaInfos
    {
        internal string TargetDeviceType { get; set; }

        internal string MigratedDeviceName { get; set; }

        internal InfoManager InfoManager { get; set; }

        internal Device SourceDevice { get; set; }

        internal ISolutionGraph SourceSolutionGraph { get; set; }

        internal Project DestinationProject { get; set; }

        internal IDictionary<string, MigrationTargetInfo> MigrationMappings { get; set; }

        internal IDeviceFactoryService DeviceFactoryService { get; set; }

        internal IProductService ProductService { get; set; }

        /// <summary>
        /// Starts as a new empty SolutionGraph, so it is non-null until replaced.
        /// </summary>
        internal ISolutionGraph MigratedSolutionGraph { get; set; } = new SolutionGraph();
    }
}
