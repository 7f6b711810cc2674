/*
 * Association that persists one MappingAssociationModes value, read as an enum after the base data
 * and written after it by Serialize.
 */
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Associations;

public class MappingAssociation : IdentifiableAssociation
{
    private MappingAssociationModes _mappingAssociationMode;

    public MappingAssociation()
    {
    }

    public MappingAssociation(IDeserializationContext context)
        : base(context)
    {
        _mappingAssociationMode = context.ReadEnum<MappingAssociationModes>();
    }

    /// <summary>
    /// Assigns through the property, so the value goes through SetPropertyValue, unlike the
    /// deserializing constructor, which sets the field directly.
    /// </summary>
    public MappingAssociation(MappingAssociationModes mode)
    {
        MappingAssociationMode = mode;
    }

    public MappingAssociation(string typeName, bool initializeId)
        : base(typeName, initializeId)
    {
    }

    [PersistentAttribute]
    public MappingAssociationModes MappingAssociationMode
    {
        get
        {
            return _mappingAssociationMode;
        }

        set
        {
            this.SetPropertyValue("MappingAssociationMode", value, ref _mappingAssociationMode);
        }
    }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);

        // Must match the ReadEnum in the deserializing constructor.
        context.Write(_mappingAssociationMode);
    }
}
