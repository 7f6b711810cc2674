/*
 * Association storing three persisted strings, a default value and a source minimum and maximum,
 * and serializing them after the base data. All three setters go through SetPropertyValue with no
 * NotificationEnabled check.
 */
using Cyravex.Graph;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Associations;

public class DynamicOptionListAssociation : IdentifiableAssociation
{
    private string _defaultValue;

    private string _optionValueSourceMax;

    private string _optionValueSourceMin;

    public DynamicOptionListAssociation(IDeserializationContext context)
        : base(context)
    {
        _defaultValue = context.ReadString();
        // The stream order is default, min, max, not the field declaration order. Serialize writes
        // in the same order, and swapping either side would load the min and max values into each
        // other.
        _optionValueSourceMin = context.ReadString();
        _optionValueSourceMax = context.ReadString();
    }

    public DynamicOptionListAssociation()
    {
        // Only this constructor sets shared aggregation; the deserializing and type-name
        // constructors do not touch Aggregation here.
        Aggregation = AggregationType.Shared;
    }

    public DynamicOptionListAssociation(string typeName, bool initializeId)
        : base(typeName, initializeId)
    {
    }

    [PersistentAttribute]
    public string DefaultValue
    {
        get
        {
            return _defaultValue;
        }

        set
        {
            this.SetPropertyValue("DefaultValue", value, ref _defaultValue);
        }
    }

    [PersistentAttribute]
    public string OptionValueSourceMax
    {
        get
        {
            return _optionValueSourceMax;
        }

        set
        {
            this.SetPropertyValue("OptionValueSourceMax", value, ref _optionValueSourceMax);
        }
    }

    [PersistentAttribute]
    public string OptionValueSourceMin
    {
        get
        {
            return _optionValueSourceMin;
        }

        set
        {
            this.SetPropertyValue("OptionValueSourceMin", value, ref _optionValueSourceMin);
        }
    }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);

        context.Write(_defaultValue);
        context.Write(_optionValueSourceMin);
        context.Write(_optionValueSourceMax);
    }
}
