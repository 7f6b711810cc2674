/*
 * Holds one delivery element together with string properties gathered for it, and logs the
 * element's name, its type and each property on Dump.
 */
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Logging;

namespace Cyravex.Business.ProductDefinition.Debugging
{
    public class DeliveryElementDebugInfo
    {
        public DeliveryElementDebugInfo(DeliveryElement deliveryElement)
        {
            DeliveryElement = deliveryElement;
            Properties = new Dictionary<string, string>();
        }


        public DeliveryElement DeliveryElement { get; private set; }
        public Dictionary<string, string> Properties { get; private set; }

        public void AddPropertyWithValue(string propertyKey, string value)
        {
            // Uses indexer assignment, so adding a key that is already present overwrites its
            // earlier value instead of throwing.
            Properties[propertyKey] = value;
        }

        public void Dump()
        {
            // The constructor does not check DeliveryElement for null, so Dump needs a non-null
            // element.
            GLog.Info(this, " + DeliveryElementDebugInfo <" + DeliveryElement.Name + ">");
            GLog.Info(this, "\t - Type: " + DeliveryElement.Type);
            GLog.Info(this, "\t + Properties:");

            foreach (var pair in Properties)
            {
                GLog.Info(this, "\t\t " + pair.Key + ": " + pair.Value);
            }
        }
    }
}
