/*
 * Input element for a slot type, with a persisted sort position and an editor-visibility flag.
 * VisibleInEditor starts false because neither constructor sets it.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using System.Diagnostics;

namespace Cyravex.Business.ProductDefinition.Model.AccessoryMatrix;

[DebuggerDisplay("Name: {Name}, Sorting: {Sorting}")]
public class SlotType : InputElement, ISorting
{
    public SlotType(string name, int sorting)
        : base(name)
    {
        Sorting = sorting;
    }

    public SlotType(string name, string typeName, bool initializeId)
        : base(name, typeName, initializeId)
    {
    }

    [PersistentAttribute]
    public int Sorting { get; set; }

    [PersistentAttribute]
    public bool VisibleInEditor { get; set; }
}
