namespace Cyravex.Collections.Generic
{
    /// <summary>
    /// Equality comparer given by a comparison delegate; all items share one hash code, so every
    /// comparison goes through the delegate.
    /// </summary>
    public class LambdaComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> _equals;

        public LambdaComparer(Func<T, T, bool> equals)
        {
            _equals = equals ?? throw new ArgumentNullException(nameof(equals));
        }

        public bool Equals(T x, T y) => _equals(x, y);

        public int GetHashCode(T obj) => 0;
    }

    /// <summary>
    /// Key/value pair helpers.
    /// </summary>
    public static class KeyValuePairHelper
    {
        /// <summary>
        /// Reads Key and Value of any KeyValuePair&lt;,&gt; instance.
        /// </summary>
        public static KeyValuePair<object, object> Normalize(object keyValuePair)
        {
            if (keyValuePair == null)
            {
                throw new ArgumentNullException(nameof(keyValuePair));
            }

            var type = keyValuePair.GetType();
            return new KeyValuePair<object, object>(type.GetProperty("Key")?.GetValue(keyValuePair), type.GetProperty("Value")?.GetValue(keyValuePair));
        }
    }
}
