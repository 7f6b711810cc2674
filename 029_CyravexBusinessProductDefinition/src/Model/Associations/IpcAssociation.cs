/*
 * Association with no data of its own; all three constructors forward to the base, and it adds no
 * serialized fields.
 */
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Associations;

public class IpcAssociation : IdentifiableAssociation
{
    public IpcAssociation()
    {
    }

    public IpcAssociation(IDeserializationContext context) : base(context)
    {
    }

    public IpcAssociation(string typeName, bool initializeId) : base(typeName, initializeId)
    {
    }
}
