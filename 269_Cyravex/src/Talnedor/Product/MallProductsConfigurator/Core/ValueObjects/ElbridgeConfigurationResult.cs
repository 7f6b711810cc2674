// ElbridgeConfigurationResult: the JSON result ("ITEM" list) that the Elbridge-style configurators return.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects
{
    /// <summary>
    /// One configuration: its order lines and the address under which the configurator can reopen it.
    /// Member names other than "ITEM" are matched case-insensitively by the JSON reader.
    /// </summary>
    internal class ElbridgeConfigurationResult
    {
        [JsonProperty("ITEM")]
        public IEnumerable<ElbridgeConfigurationItem> Items { get; set; } = Enumerable.Empty<ElbridgeConfigurationItem>();

        public string ConfigurationUrl { get; set; }
    }

    /// <summary>
    /// One order line of an Elbridge result.
    /// </summary>
    internal class ElbridgeConfigurationItem
    {
        public string Mlfb { get; set; }

        public int Quantity { get; set; }

        public string ConfigId { get; set; }
    }
}
