/*
 * Keeps a redundant partner rack in step with a device's original rack when the device's
 * HighAvailabilityAndRedundancy property is truthy. CreateOrDeleteRedundantRack finds the original
 * rack and its partner through a RedundancyPartner connection, then removes, rebuilds or creates
 * the partner with empty slots at matching positions. SyncModulesOfRacks then mirrors modules slot
 * by slot and rebuilds their network interfaces and ports, and SyncAccessoriesOfModules mirrors
 * accessories. Everything generated carries the CreatedByAutoRule flag, which is how the original
 * rack is told apart from its copy. Each public sync method returns whether it changed the
 * solution graph.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Business.SelectionTool.Specific.Controller.S71500;

public class HighAvailabilityAndRedundancyCalculator
{
    /// <summary>
    /// Racks, modules and accessories cloned by this class get this flag set to true, so a rack
    /// lacking it counts as an original.
    /// </summary>
    private bool IsCreatedByAutoRule(Article rack)
    {
        return rack.GetProperty("CreatedByAutoRule").IsTruthy();
    }

    /// <summary>
    /// Takes the first unplugged rack of the device that lacks the CreatedByAutoRule flag, so a
    /// generated partner rack is never returned here.
    /// </summary>
    public Rack? OriginalRackOfDevice(Device device, ISolutionGraph solutionGraph)
    {
        return device.GetArticlesUnplugged<Rack>(solutionGraph)
                     .FirstOrDefault(rack => !IsCreatedByAutoRule(rack));
    }

    public bool IsHighlyAvailableAndRedundant(Device device)
    {
        return device.GetProperty("HighAvailabilityAndRedundancy").IsTruthy();
    }

    /// <summary>
    /// Follows the first outgoing RedundancyPartner connection from the original rack; a null rack,
    /// no such connection, or a target that is not a Rack all give null.
    /// </summary>
    public Rack? RedundantRackOfDevice(ISolutionGraph solutionGraph, Rack? originalRack)
    {
        if (originalRack == null)
        {
            return null;
        }

        Connection? redundantRackConnection = Model.Helper.ConnectionHelper.GetConnections(solutionGraph, originalRack, false, connection => connection.ConnectionType == "RedundancyPartner").FirstOrDefault();

        return redundantRackConnection?.Target as Rack;
    }

    /// <summary>
    /// Slots are paired by SlotPositionInRack, so both racks must have the same slot count, or an
    /// exception is thrown before anything is changed.
    /// </summary>
    public bool SyncModulesOfRacks(ISolutionGraph solutionGraph, Rack sourceRack, Rack targetRack)
    {
        if (sourceRack.GetSlots(solutionGraph).Count() != targetRack.GetSlots(solutionGraph).Count())
        {
            throw new Exception("The given racks have mismatching slots. This indicates a miss-use of this Calculator");
        }

        bool wasModify = false;

        foreach (Slot slot in sourceRack.GetSlots(solutionGraph))
        {
            Module? module = slot.PluggedModule(solutionGraph);
            Slot? redundantSlot = targetRack.GetSlot(slot.SlotPositionInRack, solutionGraph);
            Module? redundantModule = redundantSlot.PluggedModule(solutionGraph);

            bool moduleExists = module != null;

            // Sync modules
            if (redundantModule != null && module != null && redundantModule.Mlfb != module.Mlfb)
            {
                solutionGraph.Remove(redundantModule);
                redundantModule = null;
                wasModify = true;
            }

            // Case two: the source slot is empty, so the target slot is emptied to match.
            if (!moduleExists && redundantModule != null)
            {
                solutionGraph.Remove(redundantModule);
                redundantModule = null;
                wasModify = true;
            }

            // Case three: a source module exists but the target slot is now empty, either from the
            // start or after case one, so the module is cloned without its EquipmentLabel.
            if (moduleExists && redundantModule == null)
            {
                redundantModule = (Module)new SolutionGraphFactory().CreateNodeFromPrototype(module);
                redundantModule.SetProperty("CreatedByAutoRule", true);
                redundantModule.RemoveProperty("EquipmentLabel");

                // Anything still attached to the target slot is removed first, so the clone goes
                // into an empty slot.
                List<Article> articles = redundantSlot.GetArticlesAll(solutionGraph).ToList();

                if (articles.Any())
                {
                    solutionGraph.Remove(articles);
                }

                redundantSlot.Add(redundantModule, solutionGraph);
                wasModify = true;
            }

            // Interfaces are checked even when the module was left in place, so a matching module
            // whose interfaces differ still gets rebuilt.
            if (moduleExists && SyncNetworkInterfaces(module!, redundantModule, solutionGraph))
            {
                wasModify = true;
            }
        }

        return wasModify;
    }

    /// <summary>
    /// Returns false without changes when the created module's interfaces already match; otherwise
    /// the old ones are removed and each source interface is rebuilt with its name, type, position,
    /// virtual flag and ports.
    /// </summary>
    private bool SyncNetworkInterfaces(Article sourceModule, Article createdModule, ISolutionGraph solutionGraph)
    {
        // Get rid of the old network interfaces
        var originalNetworkInterfaces = sourceModule.GetNetworkInterfaces(solutionGraph).ToList();

        if (!RemoveExistingNetworkInterfaceIfNecessary(createdModule, solutionGraph, originalNetworkInterfaces))
        {
            return false;
        }

        foreach (NetworkInterface networkInterface in originalNetworkInterfaces)
        {
            // Add the new Network Interface
            NetworkInterface redundantNetworkInterface = new NetworkInterface(networkInterface.Name, networkInterface.NetworkType, networkInterface.PositionInArticle, networkInterface.IsVirtual);

            // Only Dc24Volt interfaces carry the Dc24VoltInterfaceType property, which is copied
            // onto the new interface.
            if (networkInterface.NetworkType == "Dc24Volt")
            {
                SyncDc24VoltInterfaceType(networkInterface, redundantNetworkInterface);
            }

            IEnumerable<Port> ports = Model.Network.NetworkHelper.GetPorts(solutionGraph, networkInterface);

            List<Port> newPorts = new List<Port>();
            foreach (Port port in ports)
            {
                // Each port is copied by name, plug type group and sort order and bound to the new
                // interface rather than the source one.
                newPorts.Add(new Port(port.Name, redundantNetworkInterface, port.PlugTypeGroup, port.Sort));
            }

            createdModule.Add(redundantNetworkInterface, solutionGraph);
            Model.Network.NetworkHelper.AddPorts(solutionGraph, redundantNetworkInterface, newPorts);
        }

        return true;
    }

    private static void SyncDc24VoltInterfaceType(NetworkInterface originalNetworkInterface, NetworkInterface createdNetworkInterface)
    {
        object? dc24VoltInterfaceType = originalNetworkInterface.GetProperty("Dc24VoltInterfaceType");
        createdNetworkInterface.SetProperty("Dc24VoltInterfaceType", dc24VoltInterfaceType);
    }

    /// <summary>
    /// All existing interfaces are removed when the counts differ, when an existing name is absent
    /// from the source, or when an existing interface's ports match no source interface. For
    /// example, source X1 and X2 against target X1 gives counts 2 and 1, so the target is cleared
    /// and the method returns true.
    /// </summary>
    private bool RemoveExistingNetworkInterfaceIfNecessary(Article createdModule, ISolutionGraph solutionGraph, IReadOnlyCollection<NetworkInterface> networkInterfaces)
    {
        var existingNetworkInterfaces = createdModule.GetNetworkInterfaces(solutionGraph).ToList();

        bool anyDifferenceInNotEqualName = existingNetworkInterfaces
                                          .Any(existingInterface => networkInterfaces
                                                .All(oldInterface => oldInterface.Name != existingInterface.Name));

        bool anyPortsDiffer = existingNetworkInterfaces
                             .Any(existingInterface => networkInterfaces
                                       .All(oldInterface => !ArePortsEqual(oldInterface, existingInterface, solutionGraph)));

        // If the created module has no interfaces but the source has some, the counts differ, so
        // nothing is removed yet true is returned and the caller adds them all.
        if (existingNetworkInterfaces.Count != networkInterfaces.Count || anyDifferenceInNotEqualName || anyPortsDiffer)
        {
            foreach (NetworkInterface networkInterface in existingNetworkInterfaces)
            {
                Model.Network.NetworkHelper.RemoveNetworkInterface(solutionGraph, networkInterface);
            }
        }
        else
        {
            // nothing to modify, already correct
            return false;
        }

        return true;
    }

    /// <summary>
    /// Ports are compared by count and by name only; plug type group and sort order are not
    /// checked.
    /// </summary>
    private bool ArePortsEqual(NetworkInterface interfaceA, NetworkInterface interfaceB, ISolutionGraph solutionGraph)
    {
        List<Port> portsA    = Model.Network.NetworkHelper.GetPorts(solutionGraph, interfaceA).ToList();
        List<Port> portsB    = Model.Network.NetworkHelper.GetPorts(solutionGraph, interfaceB).ToList();

        if (portsA.Count != portsB.Count)
        {
            return false;
        }

        return portsA.All(portA => portsB.Any(portB => portA.Name == portB.Name));
    }

    public bool CreateOrDeleteRedundantRack(ISolutionGraph solutionGraph, Device device)
    {
        Rack? originalRack = OriginalRackOfDevice(device, solutionGraph);

        Rack? redundantRack = RedundantRackOfDevice(solutionGraph, originalRack);

        bool isHighlyAvailableAndRedundant = IsHighlyAvailableAndRedundant(device);

        bool wasModify = false;

        // A partner whose Mlfb or order quantity differs from the original is dropped first, so
        // the creation step below rebuilds it.
        if (redundantRack != null && !ArticlesAreEquivalent(originalRack, redundantRack))
        {
            solutionGraph.Remove(redundantRack);
            wasModify = true;

            redundantRack = null;
        }

        // Turning the property off removes an existing partner rack.
        if (!isHighlyAvailableAndRedundant && redundantRack != null)
        {
            solutionGraph.Remove(redundantRack);
            wasModify = true;

            redundantRack = null;
        }

        // Creation needs the property on, no partner left after the steps above, and an original
        // rack to copy.
        if (isHighlyAvailableAndRedundant && redundantRack == null && originalRack != null)
        {
            redundantRack = (Rack)new SolutionGraphFactory().CreateNodeFromPrototype(originalRack);
            redundantRack.SetProperty("CreatedByAutoRule", true);

            // The partner goes one position after the original: RackPositionInDevice 3 gives 4,
            // and a missing property counts as 0, giving 1.
            int? offset = (int?)(originalRack.GetProperty("RackPositionInDevice") ?? 0);
            device.Add(redundantRack, solutionGraph, (offset ?? 0) + 1);

            foreach (Slot slot in originalRack.GetSlots(solutionGraph))
            {
                // Only empty, named slots are created at the original positions; the modules are
                // filled in later by SyncModulesOfRacks.
                redundantRack.Add(new Slot { Name = slot.Name }, slot.SlotPositionInRack, solutionGraph);
            }

            Connection redundantConnection = new Connection { ConnectionType = "RedundancyPartner" };

            Model.Helper.ConnectionHelper.Add(solutionGraph, redundantConnection, originalRack, redundantRack);
            wasModify = true;
        }

        return wasModify;
    }

    /// <summary>
    /// Two nulls are equivalent and one null is not; otherwise articles match when both Mlfb and
    /// ProposedOrderQuantity are equal.
    /// </summary>
    public bool ArticlesAreEquivalent(IArticle? articleA, IArticle? articleB)
    {
        if (articleA == null && articleB != null)
        {
            return false;
        }

        if (articleA != null && articleB == null)
        {
            return false;
        }

        if (articleA == null && articleB == null)
        {
            return true;
        }

        return articleA!.Mlfb == articleB!.Mlfb &&
               articleA.ProposedOrderQuantity == articleB.ProposedOrderQuantity;
    }

    private bool ArticlesNotPresentInList(IArticle articleToCheck, IEnumerable<IArticle> articleList)
    {
        return articleList.All(article => !ArticlesAreEquivalent(articleToCheck, article));
    }

    /// <summary>
    /// Does nothing unless the device is highly available and both modules are given. Accessories
    /// are read from the slot each module is plugged into and compared both ways: source {A, B}
    /// against target {B, C} removes C and copies A. Removals happen before copies.
    /// </summary>
    public bool SyncAccessoriesOfModules(ISolutionGraph solutionGraph, Device device, Module sourceModule, Module targetModule)
    {
        bool isHighlyAvailableAndRedundant = IsHighlyAvailableAndRedundant(device);

        bool wasModify = false;

        if (isHighlyAvailableAndRedundant && targetModule != null && sourceModule != null)
        {
            Slot? sourceAccessoryParent = sourceModule.GetSlotIncoming(solutionGraph);
            Slot? targetAccessoryParent = targetModule.GetSlotIncoming(solutionGraph);

            var sourceAccessories = sourceAccessoryParent.GetArticlesAll(solutionGraph).OfType<Accessory>().ToList();
            var targetAccessories = targetAccessoryParent.GetArticlesAll(solutionGraph).OfType<Accessory>().ToList();

            IEnumerable<Accessory> accessoriesToCopy = sourceAccessories.Where(originalAccessory => ArticlesNotPresentInList(originalAccessory, targetAccessories));

            IEnumerable<Accessory> accessoriesToRemove = targetAccessories.Where(createdAccessory => ArticlesNotPresentInList(createdAccessory, sourceAccessories));

            foreach (Accessory redundantModuleAccessory in accessoriesToRemove)
            {
                solutionGraph.Remove(redundantModuleAccessory);
                wasModify = true;
            }

            foreach (Accessory accessory in accessoriesToCopy)
            {
                Accessory newAccessory = (Accessory)new SolutionGraphFactory().CreateNodeFromPrototype(accessory);
                newAccessory.SetProperty("CreatedByAutoRule", true);
                targetModule.Add(newAccessory, solutionGraph);
                wasModify = true;
            }
        }

        return wasModify;
    }
}
