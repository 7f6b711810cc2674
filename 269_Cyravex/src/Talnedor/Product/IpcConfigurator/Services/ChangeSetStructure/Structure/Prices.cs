/*
 * Change-set root section for prices, adding nothing beyond ChangeSetRoot.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}")]

internal class Prices : ChangeSetRoot
{
    public Prices()
    {
    }
}
