/*
 * Exposes a network type's Id as an extension method call.
 */
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public static class NetworkTypeExtensions
{
    public static string GetId(this NetworkType networkType)
    {
        return networkType.Id;
    }
}
