/*
 * Change-set root section that records a responsible assembly center and a free-text note, both
 * persistent and set through SetPropertyValue.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}")]
internal class AssemblyCenter : ChangeSetRoot
{
    private string _note;
    private string _center;
    /// <summary>
    /// Nothing in the Center setter limits its value to these three constants.
    /// </summary>
    public const string China = "AssemblyCenter.China";
    public const string Germany = "AssemblyCenter.Germany";
    public const string Usa = "AssemblyCenter.Usa";

    [Persistent]
    public string Center
    {
        get { return _center; }
        set { SetPropertyValue(nameof(Center), value, ref _center); }
    }
    
    [Persistent]
    public string Note
    {
        get { return _note; }
        set { SetPropertyValue(nameof(Note), value, ref _note); }
    }
}
