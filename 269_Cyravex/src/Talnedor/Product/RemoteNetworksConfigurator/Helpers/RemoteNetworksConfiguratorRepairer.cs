/*
 * Builds a deferred repair for solution graphs. It finds devices whose product type is
 * "RemoteNetworks" and parses their stored "UserSelections" pairs. A device qualifies when a
 * pair's key has "Networks" as its second dot-separated segment and its value mentions
 * ConnectionType or DataTransmission. For each such device it queues an action that replaces the
 * RemoteNetworksConfigurator prefix in those values with NetworkComponentConfigurator and writes
 * the selections back. Nothing changes until the caller invokes the returned action, and null
 * means no device needs repair.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers
{
    public static class RemoteNetworksConfiguratorRepairer
    {
        /// <summary>
        /// Devices without a UserSelections property are skipped. Each queued action captures its
        /// own device, its parsed pair list and its matching pairs.
        /// </summary>
        private static void CheckNetworksKeyAndValues(IEnumerable<Device> configurations, ICollection<Action> repairActions)
        {
            foreach (var configuration in configurations)
            {
                if (configuration.GetProperty("UserSelections") == null)
                {
                    continue;
                }

                var userSelectionsPairs = UserSelectionPersistenceHelper.GetUserSelections(configuration, (Func<Device, IEnumerable<KeyValuePair<string, string>>>?)null, "UserSelections").ToList();
                var renameValues = userSelectionsPairs.Where(IsRenameNetworksValuesRelevant).ToList();

                if (renameValues.Any())
                {
                    repairActions.Add(() =>
                    {
                        RenameNetworksValues(configuration, userSelectionsPairs, renameValues);
                    });
                }
            }
        }

        /// <summary>
        /// Example: the key "Page.Networks.Kind" splits into three parts whose second is
        /// "Networks", so it passes on to the value test. A key with no dot has one part and is
        /// rejected. The value test is a case-sensitive substring match.
        /// </summary>
        private static bool IsRenameNetworksValuesRelevant(KeyValuePair<string, string> keyValue)
        {
            var splits = keyValue.Key.Split('.');

            if (splits.Length <= 1 || "Networks" != splits[1])
            {
                return false;
            }

            return keyValue.Value.Contains("ConnectionType") || keyValue.Value.Contains("DataTransmission");
        }

        /// <summary>
        /// Throws ArgumentNullException when graph is null or fileVersion is null or empty.
        /// </summary>
        public static Action? MustRepairSolutionGraph(ISolutionGraph graph, string fileVersion)
        {
            ArgumentNullException.ThrowIfNull(graph);
            if (string.IsNullOrEmpty(fileVersion))
            {
                throw new ArgumentNullException(nameof(fileVersion));
            }

            var remoteNetworksConfigurationDevices = graph.GetIdentifiables<Device>().Where(device => device.ProductType == "RemoteNetworks").ToList();
            var repairActions = new List<Action>();

            CheckNetworksKeyAndValues(remoteNetworksConfigurationDevices, repairActions);

            if (!repairActions.Any())
            {
                return null;
            }

            // One action runs every queued repair in the order the devices were found.
            return () =>
            {
                repairActions.ForEach(action => action());
            };
        }

        /// <summary>
        /// Rewrites each matching pair inside the selections collection, then serializes the whole
        /// collection back into the device's UserSelections property.
        /// </summary>
        private static void RenameNetworksValues(Device configuration, ICollection<KeyValuePair<string, string>> selections, IEnumerable<KeyValuePair<string, string>> renameValues)
        {
            foreach (var renameValue in renameValues)
            {
                // When no key matches, FirstOrDefault returns a default pair whose Key is null,
                // and the emptiness check skips it.
                var selection = selections.FirstOrDefault(item => item.Key == renameValue.Key);

                if (!string.IsNullOrEmpty(selection.Key))
                {
                    var key = selection.Key;
                    // Replace changes every occurrence of the prefix within the value, not just
                    // the first.
                    var value = selection.Value.Replace("RemoteNetworksConfigurator", "NetworkComponentConfigurator");
                    // Removing and re-adding the pair moves it to the end of the collection before
                    // formatting.
                    selections.Remove(selection);
                    selections.Add(new KeyValuePair<string, string>(key, value));
                }
            }

            var newValue = UserSelectionPersistenceHelper.GetFormattedUserSelections(selections);
            configuration.SetProperty("UserSelections", newValue, true);
        }
    }
}
