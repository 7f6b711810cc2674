using Cyravex.Shared.Units;
using Cyravex.Product.Dalrilin.Configurator.Data;

namespace Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific
{
    /// <summary>
    /// A FilterFactory that fulfills specific requirements of devices
    /// </summary>
    internal interface ISpecificFilterFactory
    {
        /// <summary>
        /// Builds the filter implementation from the definition alone.
        /// </summary>
        FilterImplementation GetImplementation(FilterDefinition definition);
        /// <summary>
        /// This overload also takes a value, so the implementation can depend on it.
        /// </summary>
        FilterImplementation GetImplementation(FilterDefinition definition, ValueWithUnit value);
    }
}
