/*
 * Holds a group of module columns that share one power supply, with the supply itself, whether it
 * is internal, and its status text and text id, for the details view.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails;

/// <summary>
/// This class represents a network of modules with the same power supply or own power supply.
/// </summary>
internal class DetailsNetwork : IDetailsNetwork
{
    public DetailsNetwork(IEnumerable<IModuleColumn> modules, Identifiable powerSupply, bool usesInternalPowerSupply,
        string status, string statusTextId)
    {
        // The sequence is copied into a list here, so it is enumerated once and later changes to
        // the caller's sequence do not show.
        Modules = modules.ToList();
        PowerSupply = powerSupply;
        UsesInternalPowerSupply = usesInternalPowerSupply;
        Status = status;
        StatusTextId = statusTextId;
    }

    public IEnumerable<IModuleColumn> Modules { get; }
    public Identifiable PowerSupply { get; }
    public bool UsesInternalPowerSupply { get; set; }
    public string Status { get; }
    public string StatusTextId { get; }
}
