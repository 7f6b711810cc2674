using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.DomainServices.Helpers;
using Shared.Load.DomainServices.LoadCharacteristic;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.Load.DomainServices.MechanicalSystems.Calculators;
using Shared.Load.DomainServices.MechanicalSystems.Calculators.Transmissions;
using Shared.Load.DomainServices.MechanicalSystems.PageCalculators;
using Shared.Load.DomainServices.MechanicalSystems.Validators;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;
using Xunit;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;

namespace Shared.DomainServices.Tests;

public class LoadDomainServicesTests
{
    private sealed class FixedValidator(ValidationResults results) : Shared.Load.DomainServices.Interfaces.IMechanicalSystemValidator
    {
        public ValidationResults Validate() => results;
        public Shared.Load.DomainServices.Interfaces.IMechanicalSystemValidator Clone() => this;
    }

    private static ParameterValue Value(string name, double? value) => new() { Name = name, Value = value, IsValid = true };

    private static ParameterDefinition Definition(string name, double? min = 0, double? max = 1000, bool optional = false) =>
        new ParameterDefinitionBuilder().WithName(name).WithMinValue(min).WithMaxValue(max).WithDefaultValue(1).WithIsOptional(optional).Build();

    /// <summary>A one-segment cycle: 1 s at 10 rev/s with a constant acceleration of 5.</summary>
    private static LoadCycleData OneSegmentCycle()
    {
        var cycle = new LoadCycleData();
        cycle.Load.LoadSegments.Add(new LoadSegment
        {
            Duration = 1, StartSpeed = 10, EndSpeed = 15, StartAcceleration = 5, EndAcceleration = 5, EndLocation = 12.5,
            TypeOfMovement = MovementType.RampUp, IsStartOfSection = true, IsLast = true, IsValid = true, AccelRun = 2
        });
        return cycle;
    }

    /// <summary>
    /// A hoist built without parameters and a roller conveyor given chain loops but no per-loop
    /// efficiency and no drive diameter still give finite, nonzero torques and travel per turn.
    /// </summary>
    [Fact]
    public void ConveyorCalculators_WithMissingParameters_GiveFiniteLoads()
    {
        var hoist = new HoistDriveCalculator(null, null).CreateInputLoad(OneSegmentCycle(), null, null, null);
        var roller = new RollerConveyorCalculator([Value("Mass", 100), Value("NumberOfChainLoops", 2)], null)
            .CreateInputLoad(OneSegmentCycle(), null, null, null);
        var rollerWithoutParameters = new RollerConveyorCalculator(null, null).CreateInputLoad(OneSegmentCycle(), null, null, null);

        Assert.True(double.IsFinite(hoist.Load.LoadSegments[0].StartEffect));
        Assert.NotEqual(0, hoist.Load.DistancePerRotation);
        Assert.True(double.IsFinite(roller.Load.LoadSegments[0].StartEffect));
        Assert.NotEqual(0, roller.Load.LoadSegments[0].StartEffect);
        Assert.NotEqual(0, roller.Load.DistancePerRotation);
        Assert.True(double.IsFinite(rollerWithoutParameters.Load.LoadSegments[0].StartEffect));
    }

    /// <summary>
    /// A transmission element without a gear definition ahead of a real gear leaves that gear at
    /// the first position, and a gear ratio above the minimum of a definition without a maximum
    /// is kept.
    /// </summary>
    [Fact]
    public void GearList_CountsOnlyGears_AndKeepsAValueWithoutAMaximum()
    {
        var ratio = Definition("GearRatio", min: 1, max: null);
        var definition = new MechanicalSystemDefinitionBuilder().WithName("Belt")
            .WithParameters(new List<ParameterDefinition>())
            .WithGears([new GearDefinitionBuilder().WithIndex(1).WithName("Gear").WithParameters([ratio]).Build()]).Build();
        var transmission = new Transmission();
        transmission.Elements.Add(new TransmissionElement { Index = 0, GearType = TransmissionTypes.SimpleGear });
        transmission.Elements.Add(new TransmissionElement
        {
            Index = 1, GearType = TransmissionTypes.SimpleGear,
            ParameterEntries = [new TransmissionElementParameterValue { Name = "GearRatio", Value = 5, IsValid = true }]
        });

        var gear = Assert.Single(TransmissionCalculator.CreateGearList(transmission, definition));

        Assert.Equal(0, gear.Index);
        Assert.Equal(5, gear.GearRatio);
    }

    /// <summary>
    /// An optional parameter left empty is valid, a required one left empty is not.
    /// </summary>
    [Fact]
    public void EmptyParameters_AreValidOnlyWhenOptional()
    {
        var fields = DefaultValidator.ValidateFields(
            [Definition("Mass", optional: true), Definition("DiameterDrive")],
            [Value("Mass", null), Value("DiameterDrive", null)]);

        Assert.True(fields.Single(x => x.Name == "Mass").IsValid);
        Assert.False(fields.Single(x => x.Name == "DiameterDrive").IsValid);
    }

    /// <summary>
    /// Under the density selector the inertia takes the pinion mass just computed from density,
    /// not the mass still held in the inputs.
    /// </summary>
    [Fact]
    public void RackAndPinion_ByDensity_UsesTheComputedMassForTheInertia()
    {
        var definition = new MechanicalSystemDefinitionBuilder().WithName("RackAndPinion")
            .WithParameters([Definition("MassOfOnePinion"), Definition("InertiaWheel"), Definition("DiameterDrive")]).Build();
        var inputs = new List<ParameterValue>
        {
            Value("PinionDensity", 7.85), Value("HeightOfThePinionCylinder", 0.05), Value("DiameterDrive", 0.1),
            Value("NumberOfPinions", 1), Value("MassOfOnePinion", 100)
        };

        var result = new RackAndPinionPageCalculator(definition, inputs, new Dictionary<string, string> { ["InertiaWheel"] = "ByDensity" })
            .CalculateParameters();

        var mass = result.Single(x => x.Name == "MassOfOnePinion").Value!.Value;
        Assert.Equal(0.5 * mass * Math.Pow(0.05, 2), result.Single(x => x.Name == "InertiaWheel").Value!.Value, 12);
    }

    /// <summary>
    /// An overload out of its own range is reported invalid even while the base load is valid.
    /// </summary>
    [Fact]
    public void LoadPoint_WithAnOverloadAboveItsMaximum_IsInvalid()
    {
        var point = new AdditionalLoadPoint();
        point.LoadSpeed.Value = 100;
        point.BaseLoadTorque.Value = 10;
        point.OverloadPower.Value = 20000;
        var data = new LoadCharacteristicData { CharacteristicType = CharacteristicType.OnlyLoadPoints, AdditionalLoadPoints = [point] };

        LoadCharacteristicValidator.ValidateLoadCharacteristicData(data);

        Assert.False(point.OverloadPower.IsValid);
        Assert.False(data.IsValid);
    }

    /// <summary>
    /// A first selection of a movement counts as a change, and information whose valid profile
    /// result carries no load cycle is invalid rather than failing.
    /// </summary>
    [Fact]
    public void MissingSelectionsAndLoadCycles_AreHandled()
    {
        var oldData = new ElectricalBrakingRampData { SelectedMovement = null };
        var newData = new ElectricalBrakingRampData();
        var results = new ValidationResults
        {
            MechanicalSystemValidationResult = new MechanicalSystemValidationResult([], [], ValidationResult.Ok, ValidationResult.Ok),
            MotionProfileValidationResult = new MotionProfileValidationResult(new Shared.Load.DomainModel.MotionProfile.MotionProfile(), null, false, true)
        };

        Assert.True(MotionProfileBrakingRequirementsHelpers.IsElectricalBrakingRampDataChanged(newData, oldData));
        Assert.False(new MechanicalSystemInformationFactory("Axis", null, null, new FixedValidator(results)).Create().IsValid);
    }

    /// <summary>
    /// A cycle of a single segment still gets its speed curve.
    /// </summary>
    [Fact]
    public void Curves_OfASingleSegmentCycle_AreDefined()
    {
        var curves = CurveCalculator.CreateCurvesWithSegmentMerge(OneSegmentCycle(), OneSegmentCycle(), 0.01, false);

        Assert.NotEmpty(curves["SpeedCurve"]);
        Assert.NotEmpty(curves["MotorShaftSpeedCurve"]);
    }

    private static MotionProfileMovement Movement(int index, double velocity, bool backward, double angle) => new()
    {
        Key = Guid.NewGuid(), Index = index, IsValid = true, ResultingAngle = angle,
        MaxVelocity = new PinableDouble(velocity, true, false), IsBackWard = new PinableBool(backward, true),
        AdditionalAngle = new PinableDouble(double.NaN, true, false), AdditionalMass = new PinableDouble(double.NaN, true, false),
        AdditionalInertia = new PinableDouble(double.NaN, true, false)
    };

    /// <summary>
    /// Without mechanical parameters the critical movement is the fastest one in either
    /// direction, reported with its own index and direction, and an entered rotary distance is
    /// given back in degrees.
    /// </summary>
    [Fact]
    public void KinematicBrakingRamp_ReportsTheFastestMovement_InTheEnteredUnits()
    {
        var ramp = new ElectricalBrakingRampData
        {
            MaximumDeceleration = new PinableDouble(double.NaN, false, true),
            DistanceOfDeceleration = new PinableDouble(90, true, true)
        };
        var profile = new Shared.Load.DomainModel.MotionProfile.MotionProfile
        {
            Movements = [Movement(0, 5, false, 10), Movement(1, 8, true, 20)]
        };
        var rotary = new MechanicalSystemDefinitionBuilder().WithName("RotaryTable").WithModelType(ModelType.RotaryModel)
            .WithParameters(new List<ParameterDefinition>()).Build();

        var result = ElectricalBrakeCalculator.CalculateBrakingRamp(new ElectricalBrakeCalculationInput(ramp, null, null, rotary, profile, null, null));

        Assert.Equal(1, result.MovementIndex);
        Assert.True(result.IsBackward);
        Assert.Equal(8, result.MaxVelocity);
        Assert.Equal(20, result.ResultingAngle);
        Assert.Equal(90, result.DistanceOfDeceleration, 9);
    }

    /// <summary>
    /// A dwell whose pause follows a stepwise movement still turning the motor is not valid.
    /// </summary>
    [Fact]
    public void Dwell_AfterAStepwiseMovementAtSpeed_IsInvalid()
    {
        MotionProfileMovement Column(double velocity, bool stepwise) => new()
        {
            IsValid = false, Stepwise = new PinableBool(stepwise, true), MaxVelocity = new PinableDouble(velocity, true, false),
            PauseTime = new PinableDouble(1, true, false), Distance = new PinableDouble(double.NaN, true, false),
            Duration = new PinableDouble(double.NaN, true, false), Acceleration = new PinableDouble(double.NaN, true, false),
            Deceleration = new PinableDouble(double.NaN, true, false)
        };

        Assert.False(new MotionProfileValidator().IsValidPauseTimeCombination(Column(double.NaN, false), Column(100, true)));
    }
}
