/*
 * Computes a moment of inertia for each object in a list from its geometry and sums the results.
 * CalculateGeneralInertia clones every object and lets CalculateInertia pick a formula helper by
 * Geometry. It writes each result onto the clone's OwnInertia and returns the clones together with
 * the total. Each helper returns null when any input it needs has no value, so such an object gets
 * a null inertia.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using System;
using System.Collections.Generic;

namespace Shared.Load.DomainServices.GeneralInertiaEditor;

public static class GeneralInertiaCalculator
{
    public static (List<GeneralInertiaData> Nulls, double Inertia) CalculateGeneralInertia(IList<GeneralInertiaData> objects)
    {
        double totalInertia = 0;
        var updatedObjects = new List<GeneralInertiaData>(objects.Count);
        foreach (var originalObject in objects)
        {
            var obj = originalObject.Clone();
            // The inertia comes from the original's inputs; only the clone's OwnInertia is written
            // in this loop.
            var calculatedInertia = CalculateInertia(originalObject);
            obj.OwnInertia.Value = calculatedInertia;
            // A null inertia adds nothing: objects with 0.25 and null sum to 0.25.
            totalInertia += calculatedInertia ?? 0;
            updatedObjects.Add(obj);
        }

        return (updatedObjects, totalInertia);
    }

    private static double? CalculateInertia(GeneralInertiaData obj)
    {
        // An unknown Geometry throws and stops the whole list. HollowCuboid subtracts a solid
        // cylinder of MassOfMissing and OuterRadius from the full cuboid; nullable subtraction
        // gives null when either part is null.
        return obj.Geometry switch
        {
            InertiaObjectType.SolidCylinder => CalculateInertiaOfSolidCylinder(obj.Mass, obj.OuterRadius),
            InertiaObjectType.TransversalSolidCylinder => CalculateInertiaOfTransversalSolidCylinder(obj.Mass, obj.OuterRadius, obj.Length),
            InertiaObjectType.Cuboid => CalculateInertiaOfCuboid(obj.Mass, obj.Width, obj.Length),
            InertiaObjectType.HollowCuboid => CalculateInertiaOfCuboid(obj.Mass, obj.Width, obj.Length) -
                                                           CalculateInertiaOfSolidCylinder(obj.MassOfMissing, obj.OuterRadius),
            InertiaObjectType.HollowCylinder => CalculateInertiaOfHollowCylinder(obj.Mass, obj.OuterRadius, obj.InnerRadius),
            InertiaObjectType.ThinBar => CalculateInertiaOfThinBar(obj.Mass, obj.Length),
            _ => throw new InvalidOperationException($"I don't know how to calculate the inertia of: {obj.Geometry}")
        };
    }

    private static double? CalculateInertiaOfTransversalSolidCylinder(NullablePinnableDouble mass, NullablePinnableDouble outerRadius, NullablePinnableDouble length)
    {
        // Example: mass 3, radius 1 and length 3 give 0.25 * 3 * (1 + 9 / 3) = 3.
        return mass.Value.HasValue &&
               outerRadius.Value.HasValue &&
               length.Value.HasValue
            ? 0.25 * mass.Value.Value * (Math.Pow(outerRadius.Value.Value, 2) + (Math.Pow(length.Value.Value, 2) / 3))
            : null;
    }

    private static double? CalculateInertiaOfHollowCylinder(NullablePinnableDouble mass, NullablePinnableDouble outerRadius, NullablePinnableDouble innerRadius)
    {
        // The squares of both radii are added: mass 2 with radii 2 and 1 gives 0.5 * 2 * (4 + 1) =
        // 5.
        return mass.Value.HasValue &&
               outerRadius.Value.HasValue &&
               innerRadius.Value.HasValue
            ? 0.5 * mass.Value.Value * (Math.Pow(outerRadius.Value.Value, 2) + Math.Pow(innerRadius.Value.Value, 2))
            : null;
    }

    private static double? CalculateInertiaOfThinBar(NullablePinnableDouble mass, NullablePinnableDouble length)
    {
        // Mass 6 and length 2 give 6 * 4 / 12 = 2.
        return mass.Value.HasValue &&
               length.Value.HasValue
            ? mass.Value.Value * Math.Pow(length.Value.Value, 2) / 12
            : null;
    }

    private static double? CalculateInertiaOfCuboid(NullablePinnableDouble mass, NullablePinnableDouble width, NullablePinnableDouble length)
    {
        // Mass 12, width 1 and length 2 give 0.08333 * 12 * (1 + 4), about 5.
        return mass.Value.HasValue &&
               width.Value.HasValue &&
               length.Value.HasValue
            ? 0.08333333333333333 * mass.Value.Value * (Math.Pow(width.Value.Value, 2) + Math.Pow(length.Value.Value, 2))
            : null;
    }

    private static double? CalculateInertiaOfSolidCylinder(NullablePinnableDouble mass, NullablePinnableDouble outerRadius)
    {
        // Mass 2 and radius 0.5 give 0.5 * 2 * 0.25 = 0.25.
        return outerRadius.Value.HasValue &&
               mass.Value.HasValue
            ? 0.5 * mass.Value.Value * Math.Pow(outerRadius.Value.Value, 2)
            : null;
    }
}
