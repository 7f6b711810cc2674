/*
 * Terminal connection types of a fuse holder, translated through their Description texts, where
 * None appears as Unknown.
 */
namespace Siemens.Dalrilin.CPD.Common;

using System.ComponentModel;

[TranslatedEnum(UseDescription = true)]
public enum FuseHolderConnectionType
{
    /// <inheritdoc cref="NotSpecifiedTranslationAttribute"/>
    [Description("Unknown")]
    None,

    [Description("FuseHolderConnectionType_FlatTerminal")]
    FlatTerminal,

    [Description("FuseHolderConnectionType_FlatTerminalWithNut")]
    FlatTerminalWithNut,

    [Description("FuseHolderConnectionType_BoxTerminal")]
    BoxTerminal,

    [Description("FuseHolderConnectionType_SaddleTypeTerminal")]
    SaddleTypeTerminal,

    [Description("FuseHolderConnectionType_PlugInTerminal")]
    PlugInTerminal,

    /// <summary>
    /// BoltTerminal is the only member whose Description carries the Cpd_ prefix.
    /// </summary>
    [Description("Cpd_FuseHolderConnectionType_BoltTerminal")]
    BoltTerminal,
}
