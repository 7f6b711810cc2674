/*
 * Association that records a price operation, a price type and a sort position, all as persisted
 * auto-properties. Serialize writes them after the base data in the order operation, type,
 * sorting.
 */
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Associations;

public class PriceOperationAssociation : IdentifiableAssociation, ISorting
{
    public PriceOperationAssociation()
    {
    }

    /// <summary>
    /// Sorting defaults to 1 when not given, so new PriceOperationAssociation(op, type) yields
    /// Sorting 1.
    /// </summary>
    public PriceOperationAssociation(PriceOperation operation, PriceType priceType, int sorting = 1)
    {
        Operation = operation;
        Sorting = sorting;
        PriceType = priceType;
    }

    public PriceOperationAssociation(string typeName, bool initializeId)
        : base(typeName, initializeId)
    {
    }

    public PriceOperationAssociation(IDeserializationContext context)
        : base(context)
    {
        Operation = context.ReadEnum<PriceOperation>();
        PriceType = context.ReadEnum<PriceType>();
        Sorting = context.ReadInt();
    }

    /// <summary>
    /// Plain auto-properties, so unlike the field-backed associations no SetPropertyValue call
    /// occurs on assignment.
    /// </summary>
    [PersistentAttribute]
    public PriceOperation Operation { get; set; }

    [PersistentAttribute]
    public PriceType PriceType { get; set; }

    [PersistentAttribute]
    public int Sorting { get; set; }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);

        context.Write(Operation);
        context.Write(PriceType);
        context.Write(Sorting);
    }
}
