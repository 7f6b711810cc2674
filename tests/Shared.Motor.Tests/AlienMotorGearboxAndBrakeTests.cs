/*
 * Tests third-party motor input checks, helical worm gearbox efficiency, the mechanical brake
 * emergency evaluation and rotary motor connection lookup when data is missing. Each test builds
 * catalog or load data directly and calls one checker or static calculation. The comments in the
 * tests give the numbers that the expected values come from.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.Motor.Tests;

public class AlienMotorGearboxAndBrakeTests
{
    /// <summary>
    /// Builds a checker for a rotary synchronous motor that has only order data plus rated and max
    /// torque; the other three data parts are left null.
    /// </summary>
    private static AlienMotorInputDataChecker AlienMotor(string orderNumber, double ratedTorque, double maxTorque) =>
        new(Technology.RotarySynchronous, new AlienMotorProductData(
            new AlienMotorOrderData { OrderNumber = orderNumber, IsSiemens = true },
            new AlienMotorGeneralData { RatedTorque = new SZDouble(ratedTorque), MaxTorque = new SZDouble(maxTorque) },
            null, null, null));

    [Fact]
    public void Third_party_motor_accepts_rated_equal_to_max_and_rejects_an_unclosed_e_line()
    {
        // Rated torque equal to max torque is accepted, so the check allows equality.
        Assert.True(AlienMotor("1AB2345-6CD78-9EF0", 5.0, 5.0).IsMaxTorqueValid());

        // The order number ends with a brace group that is never closed; the fourth tuple element
        // reports exactly that fragment as an invalid E-line.
        var (isOk, _, _, invalidELines) = AlienMotor("1AB2345-6CD78-9EF0 {X1", 4.0, 5.0).IsValidOrderNumber();
        Assert.False(isOk);
        Assert.Equal(new[] { "{X1" }, invalidELines);
    }

    [Fact]
    public void Helical_worm_efficiency_limits_the_third_coefficient_set_with_the_power_form()
    {
        // Set 3 (a 1, b 0, c 50) gives 1 * 1000^0 + 50 = 51 Nm in the power form; every other limit
        // is higher. Worm speed 100 * 10 = 1000, input speed 100 * 20 = 2000.
        var s = (double v) => (SZDouble?)new SZDouble(v);
        var worm = new GearBoxWormEtaData(s(0), s(0), s(0.8), s(0), s(0), s(1000), s(1), s(0), s(50), s(0), s(1000), s(0),
            s(10), s(100), s(1000), s(1000), s(1000), s(0.1), s(10));

        // The expected value puts the 51 Nm limit, turned into a power with speed 100, into the
        // denominator beside the 2000 input speed, and scales 0.8 by the result.
        double eta = GearBoxEtaCalculation.CalculateEta(GearboxType.HelicalWorm, 20, new SZDouble(0.9), worm, 100);

        Assert.Equal(0.8 / (1 + 0.1 * 2000 / 1450 / (51 * 100 / 9549.29658551372)), eta, 9);
        // Clone is only checked for returning a non-null copy for a helical gearbox that has no
        // worm data.
        Assert.NotNull(new GearBoxEtaCalculation(GearboxType.Helical, 20, new SZDouble(0.9), null, false).Clone());
    }

    [Fact]
    public void Brake_point_that_passes_the_speed_limit_during_the_brake_delay_is_critical()
    {
        // 0.1 s delay, 10 Nm, limit 3000 rpm. Point 1 starts at 2950 rpm and a 1 Nm load on 0.01 kg m²
        // speeds it up by 100 rad/s² to about 3045 rpm; point 2 stays at 2990 rpm with more energy.
        var brake = new MechanicalBrakeCatalogData("B", "A", "", false, "Brake", false, "24V", new SZDouble(10), new SZDouble(10), null,
            new SZDouble(0.001), new SZDouble(0.1), new SZDouble(0), new SZDouble(0.1), new SZDouble(3000), null, new SZDouble(1e9), new SZDouble(1e9), null);
        var points = new[]
        {
            new LoadPoint4MaxValues(-1, 2950, 0, -1, 0, 0, 0, 1, 0.01, false, 1, OperationMode.Regenerative),
            new LoadPoint4MaxValues(0, 2990, 0, 0, 0, 0, 0, 1, 0.1, false, 2, OperationMode.Regenerative),
        };

        var result = MechanicalBrakeCalculations.CalculateMechanicalBraking(new MechanicalModelData(ModelType.RotaryModel), brake, points,
            10, null, 1, 0, 0.001, 1, true, true);

        // Index 1 picks the first point even though the second carries more energy, because only
        // the first passes 3000 rpm during the delay: 2950 rpm plus 100 rad/s² for 0.1 s is about
        // 3045 rpm.
        Assert.Equal(1, result.MovementIndex);
        Assert.True(result.EmergencyCheckResults.RpmWhenBrakingStarts > 3000);
    }

    [Fact]
    public void Rotary_motor_connection_without_a_motor_or_product_data_id_does_not_throw()
    {
        // Neither info has a product data id, and the first has no motor order number either.
        // GetMotorConnection is expected to return the default, and NeedsDqConnection false,
        // rather than throw.
        var noMotor = new SelectedRotaryMotorInfo(null, null, null, null, null, null, default, default, false);
        var noDataId = new SelectedRotaryMotorInfo(null, null, "1FK7022-5AK71-1AG0", null, null, null, default, default, false);

        Assert.Equal(default, noMotor.GetMotorConnection());
        Assert.Equal(default, noDataId.GetMotorConnection());
        Assert.False(noDataId.NeedsDqConnection());
    }
}
