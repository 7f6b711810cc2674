/*
 * Extension that throws ArgumentNullException, carrying the given parameter name, when the value
 * it is called on is null.
 */
namespace Cyravex.Validation
{
    /// <summary>
    /// Argument checks.
    /// </summary>
    public static class ValidationExtensions
    {
        public static void NotNull(this object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
