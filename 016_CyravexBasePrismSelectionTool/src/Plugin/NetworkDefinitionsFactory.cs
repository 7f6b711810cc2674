/*
 * Creates a solution port on a network interface from a port definition. It first checks that the
 * definition has a non-empty name and a port type, and either failure throws ArgumentException.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal static class NetworkDefinitionsFactory
{
    public static Port CreatePort(NetworkInterface networkInterface, NetworkPortDefinition definition)
    {
        string name = definition.Name;
        if (String.IsNullOrEmpty(name))
        {
            throw new ArgumentException("portName");
        }

        var networkPortType = definition.NetworkPortType;

        if (networkPortType == null)
        {
            throw new ArgumentException("portType");
        }

        int position = definition.Position;

        // The port type is passed by its Id, together with the definition's position.
        var port = SolutionFactory.CreatePort(name, networkInterface, networkPortType.Id,
            position, null);

        return port;
    }
}
