/*
 * Upper limit of 99 for the number of current distributions.
 */
namespace Cyravex.Business.SelectionTool.Specific.PowerSupplies;

public struct Constants
{
    public const int MaxCurrentDistributionCount = 99;
}
