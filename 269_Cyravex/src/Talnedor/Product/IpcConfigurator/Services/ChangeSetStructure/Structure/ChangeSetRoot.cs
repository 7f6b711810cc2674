/*
 * Abstract base for the change set's top-level sections, such as settings, prices and texts.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}")]

internal abstract class ChangeSetRoot : InputElement
{
    protected ChangeSetRoot()
    {
    }
}
