namespace Cyravex.Product.Dalrilin.Configurator.Data
{
    using System.Globalization;
    using Cyravex.Shared.Units;

    /// <summary>
    /// Translator for technical values
    /// </summary>
    internal class TechnicalValueTranslator : ITranslator
    {
        /// <summary>
        /// Set once in the constructor; every translation goes through this product data.
        /// </summary>
        private readonly IProductData _data;

        /// <summary>
        /// Initializes a new instance of the <see cref="TechnicalValueTranslator"/> class.
        /// </summary>
        /// <param name="data">Product data instance</param>
        public TechnicalValueTranslator(IProductData data)
        {
            _data = data;
        }

        /// <summary>
        /// Translate a value
        /// </summary>
        /// <param name="value">Value to translate</param>
        /// <param name="culture">Culture</param>
        /// <returns>String of given value for wanted culture</returns>
        public string Translate(ValueWithUnit value, CultureInfo culture)
        {
            // The value is formatted with the invariant culture so the lookup key is the same
            // whatever the current culture; only the returned text depends on the requested
            // culture.
            return _data.GetPropertyText(value.ToString(CultureInfo.InvariantCulture), culture);
        }
    }
}
