// Written from its caller (WebPluginModuleIcon.IconType): how the web front end reads a module icon's source.
namespace Cyravex.Plugin;

[PublicAPI]
public enum WebPluginModuleIconType
{
    /// <summary>IconSource is the address of an image.</summary>
    Image,

    /// <summary>IconSource is the name of an icon of the front end's icon set.</summary>
    Icon
}
