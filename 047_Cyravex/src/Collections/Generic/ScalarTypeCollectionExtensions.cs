namespace Cyravex.Collections.Generic
{
    /// <summary>
    /// Copies of scalar key-value collections (e.g. graph path values handed on to another element).
    /// </summary>
    public static class ScalarTypeCollectionExtensions
    {
        public static ScalarTypeDictionary<string, object> ToScalarTypeDictionary(this IScalarTypeCollection<KeyValuePair<string, object>> collection)
        {
            var result = new ScalarTypeDictionary<string, object>();
            foreach (var pair in collection)
            {
                result[pair.Key] = pair.Value;
            }

            return result;
        }

        public static ScalarTypeList<KeyValuePair<string, object>> ToScalarTypeList(this IScalarTypeCollection<KeyValuePair<string, object>> collection)
        {
            return new ScalarTypeList<KeyValuePair<string, object>>(collection);
        }

        /// <summary>
        /// A new scalar list holding the items (a new instance, so that storing it as a property records a change).
        /// </summary>
        public static ScalarTypeList<T> ToScalarTypeList<T>(this IEnumerable<T> items)
        {
            return new ScalarTypeList<T>(items);
        }
    }
}
