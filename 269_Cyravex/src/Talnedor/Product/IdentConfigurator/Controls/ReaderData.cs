using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Controls
{
    /// <summary>
    ///     Data of a reader
    /// </summary>
    public class ReaderData
    {
        /// <summary>
        ///     Initializes data of reader by mlfb
        /// </summary>
        public ReaderData(IProductService productService, string mlfb)
        {
            // Each property is read from the product data of the given mlfb, so the key strings
            // here must match the article property names exactly.
            SensorSize = GetDoublePropertyValue(productService, mlfb, "SensorSize");
            PixelSize = GetDoublePropertyValue(productService, mlfb, "PixelSize");
            Correction = GetDoublePropertyValue(productService, mlfb, "Correction");
            // Read as a bool flag, unlike the three sizes above, which are read as doubles.
            UseIntermediateRings = GetBoolPropertyValue(productService, mlfb, "UseIntermediateRings");
        }

        /// <summary>
        ///     Correction factor for length defaults
        /// </summary>
        public double Correction { get; }

        /// <summary>
        ///     Pixel size of the sensor
        /// </summary>
        public double PixelSize { get; }

        /// <summary>
        ///     Size of the sensor
        /// </summary>
        public double SensorSize { get; }

        /// <summary>
        ///     Flag, if intermediate rings should be used for length calculation
        /// </summary>
        public bool UseIntermediateRings { get; }

        /// <summary>
        ///     Gets a bool value by the given key
        /// </summary>
        private static bool GetBoolPropertyValue(IProductService productService, string mlfb,
            string key)
        {
            // The raw property value is converted with AsBool, so the stored value must be in a
            // form AsBool accepts.
            return productService.GetArticlePropertyValue(mlfb, key)
                .AsBool();
        }

        /// <summary>
        ///     Gets a double value by the given key
        /// </summary>
        private static double GetDoublePropertyValue(IProductService productService, string mlfb,
            string key)
        {
            // The raw property value is converted with AsDouble, so the stored value must be in a
            // form AsDouble accepts.
            return productService.GetArticlePropertyValue(mlfb, key)
                .AsDouble();
        }
    }
}
