/*
 * Has the same fields as LineModule24VAimForDcLink, but instances of the two types never compare
 * equal.
 */
namespace Shared.DCLink.Infrastructure.Factories.Interfaces
{
    public sealed record LineModule24VVsmForDcLink(string Id, string OrderNumber);
}
