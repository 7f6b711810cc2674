/*
 * Equality rule that matches network interfaces by name, network type, position in article and
 * virtual flag, ignoring every other property. A null on either side counts as unequal, even when
 * both are null.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer;

internal class NetworkInterfacePropertyEqualityComparer : LambdaComparer<NetworkInterface>
{
    public NetworkInterfacePropertyEqualityComparer() : base(Compare)
    {
    }

    private static bool Compare(NetworkInterface? interface1, NetworkInterface? interface2)
    {
        if (interface1 == null || interface2 == null)
        {
            return false;
        }

        return interface1.Name == interface2.Name && 
               interface1.NetworkType == interface2.NetworkType && 
               interface1.PositionInArticle == interface2.PositionInArticle && 
               interface1.IsVirtual == interface2.IsVirtual;
    }
}
