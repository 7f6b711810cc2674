namespace Cyravex.Business.SelectionTool.Model;

/// <summary>
/// The explicit numbers pin each member's integer value, which is what an integer serialization of
/// the enum writes.
/// </summary>
public enum PriceMode
{
    ListPrice = 0,
    CustomerPrice = 1,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Default,
    List
}
