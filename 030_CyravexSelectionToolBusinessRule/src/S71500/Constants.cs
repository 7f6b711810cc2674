/*
 * Holds shared string constants for these rules, here the text for slot zero.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500;

public struct Constants
{
    public const string Slot0 = "0";
}
