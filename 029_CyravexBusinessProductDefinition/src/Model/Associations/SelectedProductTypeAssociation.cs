/*
 * Association carrying one persisted IsSelected flag, read after the base data when deserializing
 * and written after it by Serialize.
 */
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Associations;

public class SelectedProductTypeAssociation : IdentifiableAssociation
{
    private bool _isSelected;

    public SelectedProductTypeAssociation(IDeserializationContext context)
        : base(context)
    {
        _isSelected = context.ReadBool();
    }

    public SelectedProductTypeAssociation()
    {
    }

    public SelectedProductTypeAssociation(string typeName, bool initializeId)
        : base(typeName, initializeId)
    {
    }

    [PersistentAttribute]
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }

        set
        {
            // Unlike CountAssociation and DefaultAssociation, there is no NotificationEnabled
            // check, so every assignment goes through SetPropertyValue.
            this.SetPropertyValue("IsSelected", value, ref _isSelected);
        }
    }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);

        context.Write(_isSelected);
    }
}
