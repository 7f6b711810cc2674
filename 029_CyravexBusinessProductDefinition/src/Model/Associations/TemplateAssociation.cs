/*
 * Association with no data of its own. Its constructors only forward to the base, and it does not
 * override Serialize.
 */
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Associations;

public class TemplateAssociation : IdentifiableAssociation
{
    public TemplateAssociation(IDeserializationContext context) : base(context)
    {
    }

    public TemplateAssociation()
    {
    }

    public TemplateAssociation(string typeName, bool initializeId) : base(typeName, initializeId)
    {
    }
}
