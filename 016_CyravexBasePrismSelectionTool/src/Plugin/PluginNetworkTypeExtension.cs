/*
 * Maps a plugin network type to its internal id by casting it to NetworkType.
 */
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public static class PluginNetworkTypeExtension
{
    public static string GetId(this Cyravex.Plugin.PluginNetworkType type)
        => ((NetworkType)type).InternalId;
}
