/*
 * Enumerates three kinds of change, add, remove and modify, with Add having underlying value 0.
 */
namespace Cyravex.Talnedor.Product.Sidoor.Core
{
    public enum ChangedActions
    {
        Add,
        Remove,
        Modify
    }
}
