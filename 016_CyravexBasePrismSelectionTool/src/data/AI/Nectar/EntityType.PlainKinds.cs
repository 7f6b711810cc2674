/*
 * Internal entity kinds, implicitly numbered 0, 1 and 2.
 */
namespace Cyravex.Base.Prism.SelectionTool.data.AI.Nectar
{
    internal enum EntityType
    {
        Item,
        Solution,
        Feature_value,
    }
}
