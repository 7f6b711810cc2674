/*
 * Immutable record pairing an Id with an OrderNumber, compared by value.
 */
namespace Shared.DCLink.Infrastructure.Factories.Interfaces
{
    public sealed record LineModule24VAimForDcLink(string Id, string OrderNumber);
}
