/*
 * Settings section with no properties of its own. Its Keys struct holds the key strings for
 * currency, the responsible assembly center and that center's note.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}")]

internal class GlobaleSettings : ChangeSetRoot
{
    public GlobaleSettings()
    {
    }

    public struct Keys
    {
        public const string Currency = "Currency";
        public const string ResponsibleAssemblyCenter = "Center";
        public const string AssemblyCenterNote = "AssemblyCenterNote"; 
    }
}
