/*
 * Three endpoint relations: grouped together, adjacent and not adjacent.
 */
namespace Desktop.DQ.UI.WiringEditor.Enums
{
    public enum UIEndpointRelation
    {
        GroupedTogether,
        Adjacent,
        NotAdjacent,
    }
}
