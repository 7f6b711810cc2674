/*
 * Three kinds of patch operation: Add 0, Remove 1, Replace 2.
 */
namespace Cyravex.Undo
{
    public enum PatchFactoryAction
    {
        Add,
        Remove,
        Replace
    }
}
