/*
 * Tests the objects editor: how the calculator sums the inertia of a hollow cuboid given by
 * density, and how the density and mass validators mark a missing or out-of-range geometry value
 * as invalid. Every value is built with the same limits, 0.001 to 99.99, so the range check
 * depends only on the value passed in.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Load.DomainServices.ObjectsEditor;
using Shared.Load.DomainServices.ObjectsEditor.ValidationStrategies;
using Xunit;

namespace Shared.DomainServices.Tests;

public class ObjectsEditorTests
{
    /// <summary>
    /// Every input shares the range 0.001 to 99.99, so 150 is out of range and null is missing.
    /// </summary>
    private static NullablePinnableDouble Value(double? value) => new(value, true, false) { MinValue = 0.001, MaxValue = 99.99 };

    [Fact]
    public void A_hollow_cuboid_by_density_takes_the_hole_off_its_inertia_once()
    {
        // A 1 m cube of density 1 (1000 kg/m3) with a 0.1 m hole, placed 1 m from the axis.
        double hole = 10 * Math.PI;
        var cuboid = new ObjectData
        {
            Geometry = ObjectType.HollowCuboid, CalculationMethod = InertiaCalculationMethod.ByDensity,
            Density = Value(1), Length = Value(1), Width = Value(1), Height = Value(1), OuterRadius = Value(0.1),
            MassOfMissing = Value(hole), Radius = Value(1), Angle = Value(0),
        };
        var totals = new CenterOfMassAndInertia();

        ObjectsCalculator.TryCalculateObjectsData(new List<ObjectData> { cuboid }, totals);

        // The cube's own term is m(a²+b²)/12 = 1000×2/12 = 1000/6, minus the hole's ½ m r² = ½ ×
        // 10π × 0.01. The offset term is the remaining mass times 1² (1000 − 10π), so the hole is
        // subtracted just once from each term. The comparison uses 6 decimal places.
        Assert.Equal(1000.0 / 6 - 0.5 * hole * 0.01 + (1000 - hole), totals.TotalInertia!.Value, 6);
    }

    [Fact]
    public void Validation_flags_a_missing_height_and_a_length_out_of_range()
    {
        var hollowCylinder = new ObjectData { Geometry = ObjectType.HollowCylinder, OuterRadius = Value(0.2), InnerRadius = Value(0.1), Height = Value(null) };
        var cylinderByMass = new ObjectData { Geometry = ObjectType.TransversalSolidCylinder, OuterRadius = Value(0.2), Length = Value(150) };

        // Each validator marks the faulty value through its IsValid flag instead of returning a
        // result.
        new ObjectsValidatorDensity().ValidateGeometry(hollowCylinder);
        new ObjectsValidatorMass().ValidateGeometry(cylinderByMass);

        Assert.False(hollowCylinder.Height.IsValid);
        Assert.False(cylinderByMass.Length.IsValid);
    }
}
