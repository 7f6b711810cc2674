using Shared.Motor.DomainServices.ThermalModel.ThermalConductanceCalculation;
using Xunit;

namespace Shared.Tests;

public class ThermalConductanceCalculatorTests
{
    [Fact]
    public void Housing_at_ambient_temperature_transfers_heat_by_radiation()
    {
        // At equal temperatures the radiation term tends to 4 ε σ T³, as it is just above ambient.
        double atAmbient = ThermalConductanceCalculator.CalculateTransitionCoefficient(0.9, 40, 40, 1.0);

        Assert.Equal(ThermalConductanceCalculator.CalculateAlphaS(0.9, 40.01, 40), atAmbient, 2);
    }
}
