/*
 * Builds dotted configuration keys rooted at the module name and lists the two connection-type
 * keys in a fixed order, WithDevice before Individually.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ViewModels;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core
{
    /// <summary>
    /// Use this to add constants that should be used throughout the configurator.
    /// </summary>
    internal struct SimaticNetConstants
    {
        private const string SimaticNetPrefix = $"{SimaticNetSoftwareConfiguratorViewModel.ApplicationModuleName}";

        public struct ConnectionTypes
        {
            public const string Connection = $"{SimaticNetPrefix}.Connection";

            /// <summary>
            /// The trailing dot makes each child key read as, for example,
            /// "SimaticNetSoftwareConfigurator.Connection.WithDevice".
            /// </summary>
            private const string ConnectionTypesPrefix = $"{Connection}.";

            public const string WithDevice = $"{ConnectionTypesPrefix}WithDevice";

            public const string Individually = $"{ConnectionTypesPrefix}Individually";
        }

        /// <summary>
        /// The order here is the order in which callers enumerating Connections receive the two
        /// keys.
        /// </summary>
        public static readonly IEnumerable<string> Connections = new[]
        {
            ConnectionTypes.WithDevice,
            ConnectionTypes.Individually
        };
    }
}
