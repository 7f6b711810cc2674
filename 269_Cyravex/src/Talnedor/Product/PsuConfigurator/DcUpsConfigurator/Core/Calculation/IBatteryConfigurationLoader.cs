/*
 * Supplies the IBatteryConfiguration instances as one enumerable sequence.
 */
using System.Collections.Generic;
namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation
{
    internal interface IBatteryConfigurationLoader
    {
        IEnumerable<IBatteryConfiguration> GetConfigurations();
    }
}
