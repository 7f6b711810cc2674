namespace Cyravex.Business.SelectionTool.Model;

/// <summary>
/// The explicit numbers pin each member's integer value, which is what an integer serialization of
/// the enum writes.
/// </summary>
public enum PriceMode
{
    ListPrice = 0,
    CustomerPrice = 1
}
