/*
 * Change-set root section for price groups, with no members of its own.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}")]

internal class PriceGroups : ChangeSetRoot
{
    public PriceGroups()
    {
    }
}
