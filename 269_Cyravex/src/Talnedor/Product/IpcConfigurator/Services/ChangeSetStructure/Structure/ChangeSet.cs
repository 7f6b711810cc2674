/*
 * Named input element that the change-set graph adds as a root node; the factory builds it with an
 * empty name.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}, Name={Name}")]
internal class ChangeSet : InputElement
{
    public ChangeSet(string name) : base(name)
    {
    }
}
