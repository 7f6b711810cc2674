/*
 * Finds migrated devices whose source devices take part in Profinet or Profibus networks, and maps
 * each new device's id to those network connections. MigrateExistingProfinetNetworks collects the
 * candidates with a Profinet connection, then those with a Profibus connection, and passes the
 * combined sequence to BuildDeviceToNetworkMap. That method reads each source device's connections
 * in the original solution graph and the first device in the candidate's own graph. Neither graph
 * is changed; the result is only a lookup.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

public static class NetworkMigrationHelper
{
    /// <summary>
    /// Returns dictionary that maps device ID to collection of logical connections
    /// </summary>
    private static Dictionary<string, IEnumerable<LogicalConnection>> BuildDeviceToNetworkMap(ISolutionGraph solutionGraph, IEnumerable<MigrationCandidate> migrationCandidates)
    {
        var deviceToNetworkMap = new Dictionary<string, IEnumerable<LogicalConnection>>();

        // get required information for networks
        foreach (var candidate in migrationCandidates)
        {
            // Source is cast with 'as', so it is expected to be a Device; both network types are
            // kept whichever pass found the candidate.
            var localNetworks = (candidate.Source as Device).GetLogicalConnections(solutionGraph).Where(nw =>
                nw.Network.NetworkType == "Profinet" || nw.Network.NetworkType == "Profibus").ToList();
            if (localNetworks.Any())
            {
                var device = candidate.SolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
                if (device != null)
                {
                    // A candidate found by both passes comes through twice; the indexer overwrites
                    // instead of throwing, and both visits store the same list of Profinet and
                    // Profibus connections.
                    deviceToNetworkMap[device.Id] = localNetworks;
                }
            }
        }

        return deviceToNetworkMap;
    }

    private static IEnumerable<MigrationCandidate> GetCandidatesForMigratingProfinetNetworks(ISolutionGraph solutionGraph, IEnumerable<MigrationCandidate> migrationCandidates, string networkType)
    {
        var candidatesToMigrateProfinet = new List<MigrationCandidate>();
        // migrate local Profinet networks:
        foreach (var candidate in migrationCandidates)
        {
            // A candidate with a connection of the requested type but no device in its migrated
            // graph throws MigrationException instead of being skipped.
            if ((candidate.Source as Device).GetLogicalConnections(solutionGraph).Any(nw => nw.Network.NetworkType == networkType))
            {
                var device = candidate.SolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
                if (null == device)
                {
                    throw new MigrationException("No migrated device?");
                }
                candidatesToMigrateProfinet.Add(candidate);
            }
        }
        return candidatesToMigrateProfinet;
    }

    public static Dictionary<string, IEnumerable<LogicalConnection>> MigrateExistingProfinetNetworks(ISolutionGraph solutionGraph,
        IEnumerable<MigrationCandidate> migrationCandidates)
    {
        // Materialised once so that both passes enumerate the same candidates.
        var candidateList = migrationCandidates.ToList();

        // migrate local Profinet networks:
        var candidatesToMigrateProfinet =
            GetCandidatesForMigratingProfinetNetworks(solutionGraph, candidateList, "Profinet");

        // now also networks of type Profibus
        var combinedCandidates =
            candidatesToMigrateProfinet.Concat(
                GetCandidatesForMigratingProfinetNetworks(solutionGraph, candidateList, "Profibus"));

        return BuildDeviceToNetworkMap(solutionGraph, combinedCandidates);
    }
}
