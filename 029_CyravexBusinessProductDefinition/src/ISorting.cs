/*
 * Requires implementers to expose a readable and writable integer Sorting property.
 */
namespace Cyravex.Business.ProductDefinition
{
    public interface ISorting
    {
        int Sorting { get; set; }
    }
}
