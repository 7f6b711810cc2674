/*
 * Upgrades a project graph in two phases. DoMigration rewrites stored properties of frequency
 * converters and axes, moves misplaced subgroups into a "Lost&Found" group, converts DC-link tier
 * strings into serialized graph ids, and then hands DriveCliq properties to a helper.
 * DoFinalizeMigration repairs motion-control network connections and gives terminal modules new,
 * ordered creation times. Each step reads through read-only accessors and writes through objects
 * that it gets from the graph by id or through a writer. The steps share no state apart from the
 * graph.
 */
using Cyravex.Plugin;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.CE.PlugIn.Types.Article;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2022_12VersionObjects;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.PowerSupply24V;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.SerializationHelper;
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.PlugIn.Types.Article;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System;
using Newtonsoft.Json;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// One migration step, reached through IMigrationStep: the main rewrite runs in DoMigration,
    /// and the network and terminal-module repairs run in DoFinalizeMigration.
    /// </summary>
    public sealed class MigratorFromVersion2022_12_ToVersion2023_02 : IMigrationStep
    {        
        /// <summary>
        /// Runs three repairs in a fixed order: missing axes are first connected to their
        /// motion-control network, then duplicate connections on those networks are rebuilt, and
        /// only then are terminal module creation times rewritten.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph)
        {
            RepairWronglyMigratedControlElectronics(graph);

            RepairMotionControlNetworks(graph);

            MigrateTerminalModulesCreationTime(graph);
        }

        /// <summary>
        /// Property-bag key on 24V DC-link logical connections, read and rewritten by
        /// MigrateDcLinkTierIdToGraphId.
        /// </summary>
        public const string DcLinkTierId = "DcLinkTierId";

        /// <summary>
        /// Runs the property migrations in sequence on the same graph; the DriveCliq migration is
        /// done last by a separate helper.
        /// </summary>
        public void DoMigration(IGraph graph)
        {
            ExtendFreqConvDataIds(graph);
            DoPortfolioMigration(graph.GetExtensibleGroups(AxisGroupType.GetInstance()), graph);
            RepairInvalidSubItemsFromAxisAndLoad(graph);
            MigrateDcLinkTierIdToGraphId(graph);
            DriveCliqMigrationHelper.MigrateDriveCliqProperties(graph);
        }

        /// <summary>
        /// Appends "##" to the stored DataId_Basetype of every frequency converter device inside an
        /// axis group; for example "ABC" becomes "ABC##".
        /// </summary>
        private void ExtendFreqConvDataIds(IGraph graph)
        {
            var freqConvDeviceType = FrequencyConverterDeviceType.GetInstance();
            var devices = graph.GetExtensibleGroups(AxisGroupType.GetInstance())
                .SelectMany(axis => axis.GetDevices()
                    .Where(device => device.DeviceType.Equals(freqConvDeviceType)));

            foreach (var device in devices)
            {
                var basetype = device.RestoreString("DataId_Basetype");
                // Null or empty base types are left untouched, so devices without a stored value
                // gain no "##" suffix.
                if (!string.IsNullOrEmpty(basetype))
                {
                    string withExtension = basetype + "##";
                    device.StoreString("DataId_Basetype", withExtension);
                }
            }
        }

        /// <summary>
        /// Connects each control electronics group's axes to the motion-control network that
        /// already serves at least one of them.
        /// </summary>
        private void RepairWronglyMigratedControlElectronics(IGraph graph)
        {
            // Materialized once, because connections on these networks are changed inside the
            // loop.
            var allMotionControlNeworks = graph.GetNetworks().Where(x => x.Type is MotionControlNetworkType).ToList();
            foreach (var ce in graph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()).ToList())
            {
                var ceDevices = ce.GetDevices().Where(x => x.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString());
                // Target ids of the ControlUnitAxisConnection links of every control unit in this
                // group; the query is deferred, so it is evaluated again on each use.
                var allAxisIds = ceDevices.SelectMany(x => x.GetLogicalConnections(Shared.Common.Infrastructure.Commons.LogicalConnectionGuids.ControlUnitAxisConnection).Select(lc => lc.Target.Id));
                // is there a MC network attached to any ceDevice
                var mcNetwork = allMotionControlNeworks.FirstOrDefault(x => x.GetConnectedExtensibleGroups().Any(a => allAxisIds.Contains(a.Id)));

                if (mcNetwork != null)
                {
                    var alreadyConnectedIds = mcNetwork.GetConnectedExtensibleGroups().Select(x => x.Id);
                    // Except also removes duplicate ids, so each missing axis is connected once.
                    var missingAxes = allAxisIds.Except(alreadyConnectedIds);
                    foreach (var id in missingAxes)
                    {
                        var missingAxis = graph.GetExtensibleGroup(id);
                        mcNetwork.Connect(missingAxis);
                    }
                }
            }
        }

        /// <summary>
        /// For every motion-control network, each extensible group id that is connected more than
        /// once gets its first occurrence disconnected, and that group is connected again after all
        /// ids have been checked.
        /// </summary>
        private void RepairMotionControlNetworks(IGraph graph)
        {
            foreach (var network in graph.GetNetworks().Where(x => x.Type is MotionControlNetworkType).ToList())
            {
                // Reconnection is deferred to this list so the counting loop below does not see
                // connections added while it is still running.
                var toBeMovedToCom = new List<IReadOnlyExtensibleGroup>();
                var allConnectedExtensibleGroups = network.GetConnectedExtensibleGroups();
                foreach (var axisId in allConnectedExtensibleGroups.Select(x => x.Id).Distinct())
                {
                    if (allConnectedExtensibleGroups.Count(x => x.Id == axisId) > 1)
                    {
                        var move = allConnectedExtensibleGroups.FirstOrDefault(x => x.Id == axisId);
                        toBeMovedToCom.Add(move);
                        network.Disconnect(move);
                    }
                }

                foreach (var move in toBeMovedToCom)
                {
                    network.Connect(move);
                }              
            }
        }

        /// <summary>
        /// Gives the terminal modules of each control unit distinct, increasing creation times in
        /// name order. For example, modules "A", "B" and "C" with a current UTC tick count T
        /// receive T+1, T+2 and T+3.
        /// </summary>
        private void MigrateTerminalModulesCreationTime(IGraph graph)
        {
            foreach (var controlUnit in GetControlUnits(graph))
            {
                var terminalModules = GetTerminalModules(controlUnit).OrderBy(x => x.Name).ToArray();

                // Ticks are taken from UtcNow, but new DateTime(ticks) produces a value with
                // DateTimeKind.Unspecified.
                var creationTime = DateTime.UtcNow.Ticks;
                for (var i = 0; i < terminalModules.Length; i++)
                {
                    creationTime++;
                    terminalModules[i].CreationTime = new DateTime(creationTime);
                }
                SaveTerminalModules(graph, controlUnit, terminalModules);
            }
        }

        /// <summary>
        /// Matches devices whose type equals the control unit device type instance.
        /// </summary>
        private static IEnumerable<IDevice> GetControlUnits(IGraph graph) => graph.GetDevices().Where(d => d.DeviceType.Equals(ControlUnitDeviceType.GetInstance()));

        /// <summary>
        /// Restores the terminal module configuration stored on a control unit and flattens each
        /// entry into a container. The order number is the first article's number, or null when the
        /// entry has no articles.
        /// </summary>
        private static IList<TerminalModuleContainer> GetTerminalModules(IReadOnlyDevice controlUnit)
        {
            var tmContainers = new List<TerminalModuleContainer>();
            ArticleConfigBase cu = new TerminalModuleConfig();
            cu.Restore(controlUnit);

            foreach (var article in cu.Config)
            {
                var container = new TerminalModuleContainer
                {
                    Id = article.Id,
                    OrderNumber = article.Articles.Select(x => x.OrderNumber).FirstOrDefault(),
                    Name = article.Properties.Name,
                    TerminalModuleType = article.Properties.SubType.As<TerminalModule>().Value
                };

                // Performance level and creation time exist only on TerminalModuleProperties; for
                // other property types they keep the container's defaults.
                if (article.Properties is TerminalModuleProperties terminalModule)
                {
                    container.PerformanceLevel = terminalModule.PerformanceLevel;
                    container.CreationTime = terminalModule.CreationTime;
                }

                tmContainers.Add(container);
            }

            return tmContainers;
        }

        /// <summary>
        /// Rebuilds article stores from the containers and writes them back to the control unit
        /// only when they differ from what is already stored.
        /// </summary>
        private static void SaveTerminalModules(IGraph graph, IReadOnlyDevice controlUnit, IList<TerminalModuleContainer> terminalModules)
        {
            var articleStores = terminalModules.Select(tm =>
            {
                var articleStore = new ArticleStore("TerminalModule", tm.Id, new TerminalModuleProperties()
                {
                    Name = tm.Name,
                    SubType = new SerializableEnumBase(tm.TerminalModuleType),
                    PerformanceLevel = tm.PerformanceLevel,
                    CreationTime = tm.CreationTime
                });

                // An additional-product article is added only for a non-empty order number,
                // mirroring how GetTerminalModules read it.
                if (!string.IsNullOrEmpty(tm.OrderNumber))
                {
                    articleStore.Articles.Add(new ArticleWithProperties(tm.OrderNumber, ArticleType.AdditionalProduct, null));
                }

                return articleStore;
            }).ToArray();

            var cu = new TerminalModuleConfig();

            // A fresh config is restored from the device so that CreateChanges compares the
            // rebuilt stores against the current stored state.
            cu.Restore(controlUnit);

            cu.CreateChanges(articleStores);

            if (cu.HasChanges)
            {
                // The control unit is passed in read-only, so a writable accessor is requested
                // from the graph just for storing.
                var writableDevice = graph.GetWriter(controlUnit);
                cu.StoreChanges(writableDevice);
            }
        }

        /// <summary>
        /// Converts each axis's old motion-control enum to the new one and sets numerical control
        /// to HighlyProductiveMachineTools on every axis. Values are read from the read-only axis
        /// and written through the group fetched by id.
        /// </summary>
        private static void DoPortfolioMigration(IEnumerable<IReadOnlyExtensibleGroup> axes, IGraph graph)
        {
            foreach (var axis in axes)
            {
                var motionControl = ConvertMotionControl(axis.RestoreEnum<TechnologyMotionControlOld>("TechMotionControl"));
                var writablePorperties = graph.GetExtensibleGroup(axis.Id);
                writablePorperties.StoreEnum("TechMotionControl", motionControl);
                writablePorperties.StoreEnum("TechnologyNumericalControl", TechnologyNumericalControlType.HighlyProductiveMachineTools);
                // A coolant temperature selection of Manually is written back unchanged through
                // the writable group; any other value is not written.
                if (axis.RestoreEnum<CoolantTemperatureSelection>("MotCoolantTempSelection") == CoolantTemperatureSelection.Manually)
                {
                    writablePorperties.StoreEnum("MotCoolantTempSelection", CoolantTemperatureSelection.Manually);
                }
            }
        }

        /// <summary>
        /// Maps old motion-control values onto the smaller new set: EPOS becomes
        /// DriveControllerEpos, both Simatic PLC variants become PlcBased, Sinumerik becomes
        /// NumericalControl, and null or any other value becomes Any.
        /// </summary>
        private static TechnologyMotionControl ConvertMotionControl(TechnologyMotionControlOld? oldValue) => oldValue switch
        {
            null => TechnologyMotionControl.Any,
            var x when x == TechnologyMotionControlOld.Any || x == TechnologyMotionControlOld.SpeedControl || x == TechnologyMotionControlOld.Drive_Sinamics => TechnologyMotionControl.Any,
            var x when x == TechnologyMotionControlOld.Drive_EPOS => TechnologyMotionControl.DriveControllerEpos,
            var x when x == TechnologyMotionControlOld.PLC_Position_Simatic || x == TechnologyMotionControlOld.PLC_Motion_Simatic => TechnologyMotionControl.PlcBased,
            var x when x == TechnologyMotionControlOld.NC_Sinumerik => TechnologyMotionControl.NumericalControl,
            _ => TechnologyMotionControl.Any,
        };

        /// <summary>
        /// Migrates the dc link tier id to the graph id by extracting the parent id and storing it to the property bag.
        /// Does this only for connections that contain PowerSupply24VDcLinkConnection as logical connection
        /// </summary>
        /// <param name="graph"></param>
        private void MigrateDcLinkTierIdToGraphId(IGraph graph)
        {
            var powerSupply24vId = Guids4Plugin.PowerSupply24VDeviceTypeId.ToString();
            var powerSupply24V = graph.GetDevices().Where(x => x.DeviceType.DeviceTypeId == powerSupply24vId);           

            foreach (var ps24 in powerSupply24V)
            {
                var connections = ps24.GetLogicalConnections(Shared.Common.Infrastructure.Commons.LogicalConnectionGuids.PowerSupply24VDcLinkConnection);
                foreach (var connection in connections)
                {
                    var dcLinkTierString = connection.RestoreString(DcLinkTierId);
                    // Only values containing an underscore are converted. The tier is the second
                    // underscore-separated segment, so "A_2" and "A_2_B" both yield "2". The
                    // result is a GraphId, serialized to JSON, that pairs the connection's target
                    // id with that tier.
                    if (dcLinkTierString.Contains('_'))
                    {
                        var tier = dcLinkTierString.Split('_')[1];
                        var graphId = JsonConvert.SerializeObject(new GraphId(connection.Target.Id, tier));
                        connection.StoreString(DcLinkTierId, graphId);
                    }
                }
            }
        }        

        /// <summary>
        /// Header of the repair dialog; MoveGroupsToLostAndFound appends each moved element's name
        /// on its own line.
        /// </summary>
        private const string Message = "The project contains elements on unexpected locations.\nThese elements were moved into the group Lost&Found.\nPlease verify if these elements are still needed.\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\nMoved elements:";

        /// <summary>
        /// Collects misplaced groups in two passes and moves them to one shared Lost&amp;Found
        /// group. The first pass takes every subgroup of a load container group. The second takes
        /// every subgroup of an axis group that either cannot be fetched as an extensible group or
        /// is itself an axis group.
        /// </summary>
        public void RepairInvalidSubItemsFromAxisAndLoad(IGraph graph)
        {
            // Created lazily and shared between both passes through ref, so at most one Lost&Found
            // group is created per call.
            IGroup lostAndFoundGroup = null;
            var migrationMessage = Message;
            var groupsToBeMovedToLoadAndFound = new List<IReadOnlyAccessor>();
            var groupsFound = false;

            foreach (var loadContainerGroup in graph.GetExtensibleGroups(LoadContainerGroupType.GetInstance()))
            {
                foreach (var migratedGroup in loadContainerGroup.GetGroups())
                {
                    groupsFound = true;
                    groupsToBeMovedToLoadAndFound.Add(migratedGroup);
                }
            }

            if (groupsToBeMovedToLoadAndFound.Any())
            {
                migrationMessage = MoveGroupsToLostAndFound(graph, groupsToBeMovedToLoadAndFound, migrationMessage, ref lostAndFoundGroup);
            }

            // Cleared so the second pass does not move the first pass's groups again.
            groupsToBeMovedToLoadAndFound.Clear();

            foreach (var axisContainer in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                foreach (var item in axisContainer.GetGroups())
                {
                    var validAxis = graph.GetExtensibleGroup(item.Id);
                    if (validAxis == null)
                    {
                        groupsFound = true;
                        groupsToBeMovedToLoadAndFound.Add(item);
                    }
                    else
                    if (validAxis.Type is AxisGroupType)
                    {
                        groupsFound = true;
                        groupsToBeMovedToLoadAndFound.Add(item);
                    }
                }
            }

            if (groupsToBeMovedToLoadAndFound.Any())
            {
                migrationMessage = MoveGroupsToLostAndFound(graph, groupsToBeMovedToLoadAndFound, migrationMessage, ref lostAndFoundGroup);
            }

            groupsToBeMovedToLoadAndFound.Clear();

            // When this environment variable is "1", the dialog is suppressed but the moves above
            // have already been done.
            var isPortfolioSetup = Environment.GetEnvironmentVariable("SZ4_running_migration_project_loading");

            if (!string.IsNullOrEmpty(isPortfolioSetup) && isPortfolioSetup == "1") { return; }

            if (groupsFound)
            {
                MessageBox.Show(migrationMessage, "Project Repair");
            }
        }

        /// <summary>
        /// Creates the Lost&amp;Found group if the caller has none yet, moves each item into it,
        /// and returns the message with one line per item name appended.
        /// </summary>
        private string MoveGroupsToLostAndFound(IGraph graph, List<IReadOnlyAccessor> groupsToBeMovedToLoadAndFound, string migrationMessage, ref IGroup lostAndFoundGroup)
        {
            if (lostAndFoundGroup == null)
            {
                lostAndFoundGroup = CreateGroupLostAndFound(graph);
            }

            foreach (var item in groupsToBeMovedToLoadAndFound)
            {
                var itemName = item.GetName();
                migrationMessage += "\n" + itemName;
                graph.Move(item, lostAndFoundGroup);
            }

            return migrationMessage;
        }

        /// <summary>
        /// Creates a new project-level group named "Lost&amp;Found" on every call; callers reuse
        /// the result to avoid duplicates.
        /// </summary>
        public IGroup CreateGroupLostAndFound(IGraph graph)
        {
            return graph.GetProject().CreateGroup("Lost&Found");
        }
    }
}
