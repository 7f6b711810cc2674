/*
 * An empty sealed fact; only its presence and its type carry information.
 */
using Cyravex.Rule.Fact;

namespace Cyravex.Business.SelectionTool.Facts
{
    public sealed class NotInheritEquipmentIdentifierFact : IFact
    {
    }
}
