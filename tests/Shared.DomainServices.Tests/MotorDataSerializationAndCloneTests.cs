/*
 * Tests that motor-side records keep their values through ISerializable and through Clone. A
 * helper fills a SerializationInfo from GetObjectData, and the deserializing constructor then
 * builds the copy from it. For loads at a stage, the tests also require the clone to keep the same
 * transmission chain instance and Equals to take both the chain and the load cycles into account.
 */
using System.Runtime.Serialization;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.DomainServices.Tests;

public class MotorDataSerializationAndCloneTests
{
    /// <summary>
    /// Fills a SerializationInfo with the value's own GetObjectData and a default StreamingContext.
    /// The result is passed straight to the type's deserializing constructor.
    /// </summary>
    private static SerializationInfo Written(ISerializable value)
    {
        var info = new SerializationInfo(value.GetType(), new FormatterConverter());
        value.GetObjectData(info, default);
        return info;
    }

    [Fact]
    public void A_gearbox_record_reads_back_what_it_wrote()
    {
        var gearbox = new GearBoxData("GB1", "2KJ1501", GearboxType.Helical, "E39", "E39", 12.5, 300, null, 120, 3000,
            new SZDouble(400), new SZDouble(800), 600, null, 700, null, new SZDouble(3000), 2, 60, 25, GearboxOutputType.Flange,
            new SZDouble(0.5), 280, 118, 1.2, null, new SZDouble(40));

        var copy = new GearBoxData(Written(gearbox), default);

        // The copy must equal the original as a whole, and the enum and a null field are also
        // checked on their own, so neither turns into a default value.
        Assert.Equal(gearbox, copy);
        Assert.Equal(GearboxType.Helical, copy.TypeId);
        Assert.Null(copy.ServiceFactor);
    }

    [Fact]
    public void Motor_results_keep_thermal_torque_and_external_inertia_through_serialization()
    {
        var results = new RotaryMotorDimensioningResults { AvailableThermalTorque = 5.5, SumOfExternalInertia = 0.02 };

        var copy = new RotaryMotorDimensioningResults(Written(results), default);

        Assert.Equal(5.5, copy.AvailableThermalTorque);
        Assert.Equal(0.02, copy.SumOfExternalInertia);
    }

    [Fact]
    public void Clones_keep_braking_energy_and_transmission_chain_and_loads_compare_both_load_cycles_and_chain()
    {
        // Clone is expected to keep BrakingEnergy (42).
        Assert.Equal(42, new MechanicalBrakeEmergencyCalculationResult { BrakingEnergy = 42 }.Clone().BrakingEnergy);

        var chain = GraphPersistenceAndNavigationTests.Node<ITransmissionChain>.Of((_, _) => null);
        var loads = new AllLoadsAtStage(null, null, null, null, 1, 2, 3, 4, null) { TransmissionChain = chain };
        // Assert.Same requires the clone to point to the same chain instance, not a copy of it.
        Assert.Same(chain, loads.Clone().TransmissionChain);

        var thermalCycle = GraphPersistenceAndNavigationTests.Node<ILoadCycleAtStage>.Of((_, _) => null);
        // The only difference here is the TransmissionChain, set on one side and null on the
        // other, and that alone must make the two unequal.
        Assert.False(loads.Equals(new AllLoadsAtStage(null, null, null, null, 1, 2, 3, 4, null)));
        // The only difference here is the fourth constructor argument, a load cycle, and that
        // alone must make the two unequal.
        Assert.False(new AllLoadsAtStage(null, null, null, thermalCycle, 1, 2, 3, 4, null)
            .Equals(new AllLoadsAtStage(null, null, null, null, 1, 2, 3, 4, null)));
    }
}
