using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Shared.DomainModel.Tests;

public class LoadDomainModelTests
{
    /// <summary>Writes the value and reads it back through its serialization constructor.</summary>
    private static T ReadBack<T>(T value) where T : ISerializable
    {
        var info = new SerializationInfo(typeof(T), new FormatterConverter());
        value.GetObjectData(info, default);
        return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
            new object[] { info, default(StreamingContext) }, null);
    }

    /// <summary>
    /// A copy keeps the loads at payload, mechanics input and transmission input, and changing
    /// the selection ids or an additional load of a copy leaves the original as it was.
    /// </summary>
    [Fact]
    public void Clones_KeepAllLoads_AndAreIndependent()
    {
        var cycle = new LoadCycleData();
        cycle.LoadAtPayload.LoadSegments.Add(new LoadSegment { Duration = 1 });
        cycle.LoadAtMechInput.LoadSegments.Add(new LoadSegment { Duration = 2 });
        cycle.LoadAtTransmissionInput.LoadSegments.Add(new LoadSegment { Duration = 3 });
        var dependency = new DependencyValue("Selector", ["A"]);
        var ramp = new ElectricalBrakingRampData();

        var cycleCopy = cycle.Clone();
        dependency.Clone().SelectionIds.Add("B");
        ramp.Clone().AdditionalMass.Value = 5;

        Assert.Equal(1, Assert.Single(cycleCopy.LoadAtPayload.LoadSegments).Duration);
        Assert.Equal(2, Assert.Single(cycleCopy.LoadAtMechInput.LoadSegments).Duration);
        Assert.Equal(3, Assert.Single(cycleCopy.LoadAtTransmissionInput.LoadSegments).Duration);
        Assert.Equal(["A"], dependency.SelectionIds);
        Assert.True(double.IsNaN(ramp.AdditionalMass.Value));
    }

    /// <summary>
    /// A stored own inertia and the deceleration unit groups come back when read.
    /// </summary>
    [Fact]
    public void StoredInertiaAndUnitGroups_AreReadBack()
    {
        var inertia = new GeneralInertiaData { OwnInertia = new NullablePinnableDouble(0.25, true, false) };

        var units = ReadBack(new MotionProfileBrakingRequirementsUnits());

        Assert.Equal(0.25, ReadBack(inertia).OwnInertia.Value);
        Assert.Equal(UnitGroupId.Acceleration, units.MaximumDecelerationUnitGroup);
        Assert.Equal(UnitGroupId.AngularAcceleration, units.MaximumAngularDecelerationUnitGroup);
    }

    /// <summary>
    /// Load distribution settings that are equal up to rounding hash alike.
    /// </summary>
    [Fact]
    public void EqualLoadDistributionSettings_HashAlike()
    {
        var gantry = new GantrySettings { LoadDistributionOfDrivetrainSpecificValues = 1, LoadDistributionOfSymmetricLoad = 0.1 + 0.2, LoadDistributionOfAsymmetricPayload = 0.5 };
        var sameGantry = new GantrySettings { LoadDistributionOfDrivetrainSpecificValues = 1, LoadDistributionOfSymmetricLoad = 0.3, LoadDistributionOfAsymmetricPayload = 0.5 };
        var mainSub = new MainSubSettings { NumberOfSubDriveSystems = 1, LoadDistributionOfDrivetrainSpecificValues = 1, LoadDistributionOfMovingLoad = 0.1 + 0.2, TensionTorque = 0 };
        var sameMainSub = new MainSubSettings { NumberOfSubDriveSystems = 1, LoadDistributionOfDrivetrainSpecificValues = 1, LoadDistributionOfMovingLoad = 0.3, TensionTorque = 0 };

        Assert.Single(new HashSet<GantrySettings> { gantry, sameGantry });
        Assert.Single(new HashSet<MainSubSettings> { mainSub, sameMainSub });
    }

    /// <summary>
    /// Asking only to delete existing devices asks for no mechanics or traversing device.
    /// </summary>
    [Fact]
    public void DeleteExisting_SetsNoOtherOption()
    {
        Assert.False(CreateDeviceOptions.DeleteExisting.HasFlag(CreateDeviceOptions.TraversingOnly));
        Assert.False(CreateDeviceOptions.DeleteExisting.HasFlag(CreateDeviceOptions.MechanicsAndTraversing));
    }
}
