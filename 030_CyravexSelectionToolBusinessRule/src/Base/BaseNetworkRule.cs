/*
 * Declares an empty abstract base for network rules that adds nothing to BaseRule.
 */
namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public abstract class BaseNetworkRule : BaseRule
    {
    }
}
