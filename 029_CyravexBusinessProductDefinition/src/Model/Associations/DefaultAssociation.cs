/*
 * Association carrying one persisted flag, IsDefault, which is read after the base data when
 * deserializing and written after it by Serialize.
 */
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Associations;

public class DefaultAssociation : IdentifiableAssociation
{
    private bool _isDefault;

    public DefaultAssociation()
    {
    }

    public DefaultAssociation(IDeserializationContext context)
        : base(context)
    {
        // Must stay in step with the single write in Serialize.
        _isDefault = context.ReadBool();
    }

    public DefaultAssociation(string typeName, bool initializeId)
        : base(typeName, initializeId)
    {
    }

    [PersistentAttribute]
    public bool IsDefault
    {
        get
        {
            return _isDefault;
        }

        set
        {
            // When notification is disabled the setter writes the field directly instead of
            // calling SetPropertyValue.
            if (NotificationEnabled)
                this.SetPropertyValue("IsDefault", value, ref _isDefault);
            else
                _isDefault = value;
        }
    }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);

        context.Write(_isDefault);
    }
}
