/*
 * Association describing a slot with a name, sort position, line geometry, and an integer position
 * and size, persisted as auto-properties after the base data.
 */
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Associations;

public class SlotTypesAssociation : IdentifiableAssociation, ISorting
{
    /// <summary>
    /// Sets only name, sorting and geometry, so Height, Width, X and Y stay 0 until assigned. Name
    /// is not among the values this class's Serialize writes.
    /// </summary>
    public SlotTypesAssociation(string name, int sorting, string lineGeometry)
    {
        Name = name;

        Sorting = sorting;

        LineGeometry = lineGeometry;
    }

    public SlotTypesAssociation(string typeName, bool initializeId)
        : base(typeName, initializeId)
    {
    }

    public SlotTypesAssociation(IDeserializationContext context)
        : base(context)
    {
        // Values are read in alphabetical order: Height, LineGeometry, Sorting, Width, X, Y.
        // Serialize must mirror this order exactly.
        Height = context.ReadInt();

        LineGeometry = context.ReadString();

        Sorting = context.ReadInt();

        Width = context.ReadInt();

        X = context.ReadInt();

        Y = context.ReadInt();
    }

    [PersistentAttribute]
    public int Height { get; set; }

    [PersistentAttribute]
    public string LineGeometry { get; set; }

    [PersistentAttribute]
    public int Sorting { get; set; }

    [PersistentAttribute]
    public int Width { get; set; }

    [PersistentAttribute]
    public int X { get; set; }

    [PersistentAttribute]
    public int Y { get; set; }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);

        context.Write(Height);
        context.Write(LineGeometry);
        context.Write(Sorting);
        context.Write(Width);
        context.Write(X);
        context.Write(Y);
    }
}
