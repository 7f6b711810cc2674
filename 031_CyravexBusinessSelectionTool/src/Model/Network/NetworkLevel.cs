/*
 * Persistent network level with a name, index and position, built either from a deserialization
 * context or from JSON. The position is read after the base fields in the context constructor and
 * written after them in Serialize. Both must keep this order for stored data to round-trip.
 */
namespace Cyravex.Business.SelectionTool.Model.Network;

using Cyravex.Graph;
using Cyravex.Runtime.Serialization;
using Newtonsoft.Json;

[System.Diagnostics.DebuggerDisplay("Id={Id}, Name={Name}, Index={Index}, Position={Position}, Type={Type}")]
public sealed class NetworkLevel : Identifiable
{
    private int _position;

    public NetworkLevel(IDeserializationContext context) : base(context)
    {
        _position = context.ReadInt();
    }

    [JsonConstructor]
    public NetworkLevel(string name, int index, int position)
    {
        Name = name;
        Index = index;
        _position = position;
        Type = "NetworkLevel";
    }

    [PersistentAttribute]
    public int Index
    {
        get; set;
    }

    [PersistentAttribute]
    public int Position
    {
        get => _position;
        set
        {
            int oldPosition = _position;
            _position = value;
            NotifyPropertyChanged(oldPosition);
        }
    }


    public override object Clone()
    {
        // The copy is created through the factory from the backing field, and the remaining
        // properties are then copied from the base.
        NetworkLevel cloned = SolutionFactory.CreateNetworkLevel(Name, Index, _position);
        CopyPropertiesTo(cloned);
        return cloned;
    }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        context.Write(_position);
    }
}
