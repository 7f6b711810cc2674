using Shared.Motor.DomainServices.ThermalModel;
using Shared.Motor.DomainServices.ThermalModel.GearboxDataStructures;
using Shared.Motor.DomainServices.ThermalModel.MotorDataStructures;
using Xunit;

namespace Shared.Tests;

public class ThermalCalculatorTests
{
    // A servo motor of about 3 Nm at 3000 1/min on a one-stage gearbox (figures as ThermalModelHelper passes them).
    private static MotorGearboxThermalCalculator Calculator()
    {
        var product = new ThermalCalculationMotorProductData(3, 3000, 6000,
            new List<CurvePoint> { new(0, 130), new(6000, 110) }, false, 12, 1.5, 0.004, 0.003, 0.004, 20, 2.5,
            1.2, 1.1, 70, false);
        var thermic = new MotorThermicData(new PowerLossCoefficientData(5, 10, 4, 0.5, 0.05),
            new HeatCapacityData(500, 3000, 800), new Shared.Motor.DomainServices.ThermalModel.MotorDataStructures.ThermalConductanceData(4, 2, 3), 0.12, 0.9, 1.0);
        var gearbox = new GearboxData(6000, 6000, 90, 5, 60, 40, 1, new LossCoefficientData(0.05, 0.00005, 0.001, 0.001, 0, 0),
            new Shared.Motor.DomainServices.ThermalModel.GearboxDataStructures.ThermalConductanceData(2, 3, 4), 2000, 0.1, 0.9);
        return new MotorGearboxThermalCalculator(new ThermalMotorData(product, thermic), gearbox, 40, 400);
    }

    [Fact]
    public void MaxCurve_StartsAtPeakTorque_AndS1CurveStaysBelowIt()
    {
        var (speeds, maxTorques) = Calculator().CalculateMaxCurve();
        var (s1Speeds, s1Torques) = Calculator().CalculateS1Curve();

        Assert.Equal(speeds.Count, maxTorques.Count);
        Assert.Equal(6000, speeds[^1], 6);
        // kT at Imax times Imax (13.2 Nm) less the motor and gearbox losses at standstill.
        Assert.InRange(maxTorques[0], 12.5, 13.2);
        Assert.True(maxTorques.Zip(maxTorques.Skip(1), (a, b) => b <= a).All(x => x));

        // Continuous duty: at most kT0 times the stall current (3 Nm), and under the peak curve.
        Assert.Equal(s1Speeds.Count, s1Torques.Count);
        Assert.InRange(s1Torques[0], 2.0, 3.0);
        Assert.True(s1Torques.Zip(s1Speeds, (t, n) => t < maxTorques[speeds.FindIndex(x => x >= n - 1e-6)]).All(x => x));
    }
}
