/*
 * Treats two ports as equal when Name, Sort and PlugTypeGroup all match, ignoring other values
 * such as Connector.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer
{
    internal class PortPropertyEqualityComparer : LambdaComparer<Port>
    {
        public PortPropertyEqualityComparer() : base(Compare) { }

        private static bool Compare(Port port1, Port port2)
        {
            // Null on either side counts as unequal, even when both are null.
            if (port1 == null || port2 == null)
            {
                return false;
            }

            return port1.Name == port2.Name &&
                   port1.Sort == port2.Sort &&
                   port1.PlugTypeGroup == port2.PlugTypeGroup;
        }
    }
}
