/*
 * Completion states; lowercase undefined is zero, so unassigned fields read undefined.
 */
namespace Cyravex.Business.ProductDefinition.Model
{
    public enum CompletionState
    {
        undefined,
        complete,
        incomplete
    }
}
