using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Helper
{
    /// <summary>
    /// Repairs a file containing Iwlan data which was saved before inside Product.Ip assembly.
    /// The delivery of this file had a mistake so the module is now in a separate assembly and the properties were updated in name.
    /// </summary>
    public static class IwlanRepairer
    {
        private static IEnumerable<string> OldKeys
        {
            get
            {
                yield return "StandaloneAPsAllowed";
            }
        }

        private static void RemoveOldKeys(IEnumerable<Device> devices, ICollection<System.Action> repairActions)
        {
            foreach (Device device in devices)
            {
                // Only process device identifiables which have the User Selections set.
                if (device.GetProperty("UserSelections") == null)
                {
                    continue;
                }

                List<KeyValuePair<string, string>> userSelectionsPairs = UserSelectionPersistenceHelper.GetUserSelections(device, null, "UserSelections").ToList();

                // Only remove items if there are Iwlan related properties.
                if (!userSelectionsPairs.Any(pair => pair.Key.Contains("Iwlan")))
                {
                    continue;
                }

                // Removal is deferred. The action writes the property only when the returned
                // repair delegate runs.
                repairActions.Add(() => RemoveUserSelections(device, userSelectionsPairs));
            }
        }


        private static void RemoveUserSelections(IBusinessObject device, IEnumerable<KeyValuePair<string, string>> userSelectionsPairs)
        {
            // The caller always passes a List, so the cast keeps the same instance and removals
            // affect that captured list. Any other sequence type would be replaced by an empty
            // list and skipped.
            IList<KeyValuePair<string, string>> iterableUserSelections = userSelectionsPairs as IList<KeyValuePair<string, string>> ?? new List<KeyValuePair<string, string>>();

            if (!iterableUserSelections.Any())
            {
                return;
            }

            foreach (string key in OldKeys)
            {
                // EndsWith matches keys stored with any prefix. If no key matches, FirstOrDefault
                // yields a default pair that is not in the list, so Remove changes nothing.
                KeyValuePair<string, string> itemToRemove = iterableUserSelections.FirstOrDefault(item => item.Key.EndsWith(key));
                iterableUserSelections.Remove(itemToRemove);
            }

            string formattedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(iterableUserSelections);
            device.SetProperty("UserSelections", formattedUserSelections, true);
        }

        public static System.Action Repair(ISolutionGraph graph, string fileVersion)
        {
            List<System.Action> repairActions = new List<System.Action>();

            RemoveOldKeys(graph.GetIdentifiables<Device>(), repairActions);

            // Null signals that no device needs repair, so callers must check for null before
            // invoking.
            if (!repairActions.Any())
            {
                return null;
            }

            // Runs the collected repairs in device order, once per invocation.
            return () => repairActions.ForEach(action => action());
        }
    }
}
