/*
 * Tests that the sensor module consumption query takes the provider's value for a module with an
 * order number and gives zero to a module without one. Results come back in input order.
 */
using System.Linq;
using System.Threading;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.DomainServices.ControlElectronics24V;
using Shared.CE.DomainServices.Interfaces;
using Xunit;

namespace Shared.Infrastructure.Tests;

public class QuerySensorModuleConsumptionTests
{
    private sealed class Consumptions : ICable24VConsumptionProviderForCe
    {
        /// <summary>
        /// Returns a fixed 0.25 for any order number, so a 0.0 in the results can only come from
        /// how a missing order number is handled.
        /// </summary>
        public double GetSensorModuleConsumptionCe(string orderNumber) => 0.25;
        public ICable24VConsumptionProviderForCe Clone() => this;
    }

    [Fact]
    public void Sensor_modules_without_an_order_number_consume_nothing_and_the_others_keep_their_value()
    {
        var query = new QuerySensorModuleConsumption(new Consumptions());
        var modules = new[] { new Smx24V { Id = "sm1", OrderNumber = "6SL30550AA005CA2" }, new Smx24V { Id = "sm2", OrderNumber = null } };

        var result = query.GetSmxConsumptions(modules, CancellationToken.None).ToArray();

        Assert.Equal(new[] { 0.25, 0.0 }, result.Select(x => x.OwnConsumption));
    }
}
