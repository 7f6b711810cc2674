/*
 * Graph edge base that gives associations a type name and a persisted product level of definition.
 * Its change notification skips unchanged values. Constructors set Type with notifications turned
 * off. Persistence writes DefinedIn after the base edge data, in the same order the deserializing
 * constructor reads it.
 */
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Runtime.Serialization;
using Cyravex.XGraph;
using System.Diagnostics;

namespace Cyravex.Business.ProductDefinition.Model.Associations;

[DebuggerDisplay("Type={Type}, Source(Id={Source.Id}, Name={Source.Name}, Type={Source.Type}), Target(Id={Target.Id}, Name={Target.Name}, Type={Target.Type})")]
public class IdentifiableAssociation : XEdge
{
    private ProductLevels _definedIn;

    /// <summary>
    /// Uses the runtime class name, so a subclass such as ArticleMappingConnection gets its own
    /// class name as Type.
    /// </summary>
    public IdentifiableAssociation()
    {
        InitializeType(GetType().Name);
    }

    public IdentifiableAssociation(IDeserializationContext context)
        : base(context)
    {
        _definedIn = context.ReadEnum<ProductLevels>();
    }

    public IdentifiableAssociation(string typeName, bool initializeId)
        : base(initializeId)
    {
        InitializeType(typeName);
    }

    [PersistentAttribute]
    public ProductLevels DefinedIn
    {
        get
        {
            return _definedIn;
        }

        set
        {
            if (NotificationEnabled)
            {
                SetPropertyValue(nameof(DefinedIn), value, ref _definedIn);
            }
            else
            {
                _definedIn = value;
            }
        }
    }

    public override object Clone()
    {
        return BoCreationHelper.TryDeserializeWithReflection(this);
    }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        context.Write(_definedIn);
    }

    protected void SetPropertyValue<T>(string propertyName, T newValue, ref T propertyReference)
    {
        // An equal non-null value returns early without notifying; a null new value always
        // notifies, even when the field is already null.
        if (newValue != null && newValue.Equals(propertyReference))
        {
            return;
        }

        var oldValue = propertyReference;
        propertyReference = newValue;
        NotifyPropertyChanged(oldValue, propertyName);
    }

    private void InitializeType(string typeName)
    {
        // Notifications are off while Type is set, so construction raises no change event; they
        // are turned back on afterwards.
        NotificationEnabled = false;
        Type = typeName.InternOrNull();
        NotificationEnabled = true;
    }
}
