/*
 * Message that pairs a ManipulationModes value, Default unless given, with property keys. Called
 * with no keys, the params array is empty rather than null. Both members are read-only outside the
 * class.
 */
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model.Article;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class ManipulationPropertyKeyMessage
    {
        public ManipulationPropertyKeyMessage(ManipulationModes manipulationModes = ManipulationModes.Default, params PropertyKey[] propertyKey)
        {
            PropertyKeys = propertyKey;
            ManipulationModesAction = manipulationModes;
        }

        public ManipulationModes ManipulationModesAction { get; private set; }
        public IEnumerable<PropertyKey> PropertyKeys { get; private set; }
    }
}
