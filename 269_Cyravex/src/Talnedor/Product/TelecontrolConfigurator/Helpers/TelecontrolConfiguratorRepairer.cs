/*
 * Finds Telecontrol devices whose saved user selections choose the CompactRtu3000C controller but
 * have no CompactRtuOption entry, and prepares a deferred repair that adds the internal-modem
 * option to each of them. MustRepairSolutionGraph filters the graph's devices,
 * CheckNewRtuSelection queues one closure per affected device, and the caller gets back either
 * null or a single action that runs the queue in order. Nothing in the graph changes until that
 * action is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers
{
    /// <summary>
    /// Helper class used to repair data preserved by older version
    /// </summary>
    public static class TelecontrolConfiguratorRepairer
    {

        #region private methods

        /// <summary>
        /// Appends the pair to the same list that was read from the device, then formats the whole
        /// list and writes it back over the "UserSelections" property.
        /// </summary>
        private static void AddUserSelections(Device device, ICollection<KeyValuePair<string, string>> selections,
            KeyValuePair<string, string> keyValue)
        {
            ArgumentNullException.ThrowIfNull(device, nameof(device));

            selections.Add(keyValue);

            var userSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(selections);
            device.SetProperty("UserSelections", userSelections);
        }

        private static void CheckNewRtuSelection(IEnumerable<Device> configurations, ICollection<Action> repairActions)
        {
            foreach (var configuration in configurations)
            {
                var userSelectionObject = configuration.GetProperty("UserSelections");

                if (userSelectionObject == null)
                {
                    continue;
                }
                // Materialised so that the closure below holds a list it can append to.
                var userSelectionsPairs = UserSelectionPersistenceHelper.GetUserSelections(configuration, null).ToList();

                var controllerPair = userSelectionsPairs.FirstOrDefault(item => item.Key.Contains("Controller"));
                var compactRtuOptionPair = userSelectionsPairs.FirstOrDefault(item => item.Key.Contains("CompactRtuOption"));
                // If no key contains "Controller", the default pair has a null Value and the
                // device is skipped; a null Key on the option pair means no option entry was
                // found.
                if (controllerPair.Value != "CompactRtu3000C" ||
                    !string.IsNullOrEmpty(compactRtuOptionPair.Key))
                {
                    continue;
                }

                const string key = "TelecontrolConfigurator.System.CompactRtuOption";
                var rtuOption = new KeyValuePair<string, string>(key, "TelecontrolConfigurator.CompactRtuOptions.RtuInternalModem");
                // The foreach variable is fresh on each iteration, so each closure repairs its own
                // device.
                repairActions.Add(() =>
                {
                    AddUserSelections(configuration, userSelectionsPairs, rtuOption);
                });
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Check selections and return an action to stash them if a migration is required
        /// </summary>
        /// <param name="graph">the graph</param>
        /// <param name="fileVersion">the graph version</param>
        /// <returns>the action to be executed to repair if needed, the repaired graph is returned</returns>
        public static Action MustRepairSolutionGraph(ISolutionGraph graph, string fileVersion)
        {

            ArgumentNullException.ThrowIfNull(graph, nameof(graph));
            // An empty version string is rejected the same way as null.
            if (string.IsNullOrEmpty(fileVersion))
                throw new ArgumentNullException(nameof(fileVersion));

           var configurations = graph.GetIdentifiables<Device>().Where(device => device.ProductType == "Telecontrol").ToList();

            var repairActions = new List<Action>();
            CheckNewRtuSelection(configurations, repairActions);

            // Null tells the caller that no repair is needed, so the result must be null-checked
            // before it is invoked.
            if (!repairActions.Any())
            {
                return null;
            }

            return () =>
            {
                repairActions.ForEach(action => { action.Invoke(); });
            };
        }
        #endregion


    }
}
