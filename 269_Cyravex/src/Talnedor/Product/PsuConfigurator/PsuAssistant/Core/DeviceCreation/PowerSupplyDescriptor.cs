/*
 * Carries the parsed user selection that PowerSupplyBuilder needs: the device name, the chosen
 * module and product line, optional module lists, and settings written onto the device. Only
 * PowerFailureBridgingProperties has a default, an empty dictionary. The three sequences start
 * null and must be set before the builder enumerates them.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation
{
    internal class PowerSupplyDescriptor
    {
        public int ConcurrencyFactorInPercent { get; set; }

        public string Name { get; set; }

        public IEnumerable<IUpsArticle> PowerFailureBridgingArticles { get; set; }

        public IDictionary<string, string> PowerFailureBridgingProperties { get; set; } = new Dictionary<string, string>();

        public double Reserve { get; set; }

        public IEnumerable<string> RedundancyModuleMlfbs { get; set; }

        public string SelectedPowerSupplyMlfb { get; set; }

        public string SelectedProductLineDeviceTypeId { get; set; }

        public IEnumerable<string> SelectivityModuleMlfbs { get; set; }
        
        public bool ShouldCreateRedundant { get; set; }
    }
}
