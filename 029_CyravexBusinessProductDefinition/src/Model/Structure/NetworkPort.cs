/*
 * Defines a network port element in the product definition, carrying only a persisted plug type
 * group. The name constructor turns on default activity, visibility and delivery. The typeName
 * constructor leaves those flags as the base sets them.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Business.ProductDefinition.Model.Structure
{
    public class NetworkPort : ProductDefinitionElement
    {
        public NetworkPort(string name) : base(name)
        {
            DefaultActive = true;
            DefaultVisible = true;
            Delivery = true;
        }

        public NetworkPort(string typeName, bool initializeId)
            : base(string.Empty, typeName, initializeId)
        {}

#region Properties

        [PersistentAttribute]
        public string PlugTypeGroup { get; set; }

#endregion Properties
    }
}
