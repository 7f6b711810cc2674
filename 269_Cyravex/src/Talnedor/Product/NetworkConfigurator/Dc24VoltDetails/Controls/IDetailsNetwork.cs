/*
 * One network in the details view: its module columns, its PowerSupply, a status with its text id,
 * and whether the supply is internal.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls
{
    internal interface IDetailsNetwork
    {
        IEnumerable<IModuleColumn> Modules { get; }

        Identifiable PowerSupply { get; }
        string Status { get; }
        string StatusTextId { get; }

        bool UsesInternalPowerSupply { get; }
    }
}
