/*
 * Raises a rack's proposed order quantity from 0 to 1 when the rack has a concrete length, for
 * controller and IO-system devices. When chooses the devices, and OnDeviceSelected checks each
 * rack of a selected device. The device subgraph is rebuilt only if some quantity changed, and the
 * rule then records that it passed.
 */
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    /// <summary>
    /// Wenn für den Rack eine festgelegte Länge angegeben ist und der ProposedOrderQuantity des Racks 0 ist,
    /// wird er auf 1 gesetzt. Dadurch wird der Rack dann bestellt.
    /// </summary>
    public class OrderQuantityRackAutoRule : PureBaseDeviceRule
    {
        #region Constructors

        public OrderQuantityRackAutoRule()
        {
            RuleType = "Auto";
        }

        #endregion

        #region bool When()

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The predicate given to IterateDevices keeps devices whose type id is in either the
            // controller list or the IO-system list.
            var deviceTypesForRule = DeviceTypes.Controller.All.Union(DeviceTypes.IoSystems.All);

            return IterateDevices(d => deviceTypesForRule.Contains(d.DeviceTypeId));
        }

        #endregion

        #region OnDeviceSelected

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);

            var device = GetDevice(deviceGraph);

            if (device == null)
            {
                return;
            }

            // The racks are materialised once, so the emptiness check and the loop use the same
            // set. A device without racks ends here, and no passed fact is inserted for it.
            var racks = deviceGraph.GetRacks(device).ToList();
            if (!racks.Any())
            {
                return;
            }

            // The global solution graph is needed for the subgraph replacement below, so it is
            // resolved before the loop. A missing graph throws even when no rack would change.
            var isConstraintObject = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (isConstraintObject == null)
            {
                throw new System.NullReferenceException("solutionGraph");
            }

            var deviceSubGraphChanged = false;

            foreach (var rack in racks)
            {
                // Racks whose RackLength is missing, not a string or empty are skipped. Example:
                // racks with ("Auto", quantity 0), (set length, quantity 0) and (set length,
                // quantity 2) end with quantities 0, 1 and 2.
                if (rack.GetProperty("RackLength") is string rackLength && !string.IsNullOrEmpty(rackLength))
                {
                    // Wenn für den Rack eine Länge ausgewählt wurde und er nicht Automatisch generiert wird, wird die Bestellmenge auf 1 gelegt
                    if (SetProposedOrderQuantityForRack(rackLength, rack))
                    {
                        if (!deviceSubGraphChanged)
                        {
                            deviceSubGraphChanged = true;
                        }
                    }
                }
            }

            // The subgraph is replaced at most once per device, however many racks changed.
            if (deviceSubGraphChanged)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, isConstraintObject, FactLocator);
            }

            // This fact is inserted whenever the device has racks and the graph was found, whether
            // or not a quantity changed.
            FactLocator.Insert(new RulePassedFact<OrderQuantityRackAutoRule>(), this);
        }

        #endregion

        #region SetProposedOrderQuantityForRack

        /// <summary>
        /// Returns true only when it changed the quantity. An "Auto" length or any quantity other
        /// than 0 leaves the rack as it is, so a quantity that is already set is never overwritten.
        /// </summary>
        private static bool SetProposedOrderQuantityForRack(string rackLength, IArticle rack)
        {
            if (rackLength == "Auto")
            {
                return false;
            }

            if (rack.ProposedOrderQuantity != 0)
            {
                return false;
            }

            rack.ProposedOrderQuantity = 1;

            return true;
        }

        #endregion
    }
}
