/*
 * Input element that refers to a business object by name, stored in the persistent
 * TargetBusinessObjectName. The internal constructor assigns the name through the property, so it
 * passes through SetPropertyValue like any later change. The public constructor leaves the name
 * null.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}, TargetBusinessObjectId={TargetBusinessObjectId}")]
internal class InputElementProperties : InputElement
{
    private string _targetBusinessObjectName;

    public InputElementProperties()
    {
    }

    internal InputElementProperties(string businessObjectName)
    {
        TargetBusinessObjectName = businessObjectName;
    }

    [Persistent]
    public string TargetBusinessObjectName
    {
        get { return _targetBusinessObjectName; }
        set { SetPropertyValue(nameof(TargetBusinessObjectName), value, ref _targetBusinessObjectName); }
    }
}
