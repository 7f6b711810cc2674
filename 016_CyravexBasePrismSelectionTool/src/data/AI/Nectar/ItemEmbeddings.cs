/*
 * Named list-of-rows type so the item embeddings JSON deserializes as a matrix.
 */
namespace Cyravex.Base.Prism.SelectionTool.data.AI.Nectar;

internal class ItemEmbeddings : List<List<double>>
{
}
