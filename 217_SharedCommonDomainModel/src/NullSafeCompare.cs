// Null-safe value comparison that the drive overview's device models (163) use; missing from the first commit.
namespace Shared.Common.DomainModel.CommonDomainModel;

/// <summary>
/// Compares two values by Equals; two nulls are equal, one null is not.
/// </summary>
public static class NullSafeCompare
{
    public static bool AreEqual<T>(T x, T y) where T : class
    {
        if (x is null)
        {
            return y is null;
        }

        return y is not null && x.Equals(y);
    }
}
