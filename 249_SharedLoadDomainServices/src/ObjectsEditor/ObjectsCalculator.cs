/*
 * Computes, for a list of objects placed around an axis by a radius and an angle in degrees, each
 * object's mass (when it is given by density), its own and parallel-axis inertia, and the totals
 * and mass-weighted centre of mass of the whole set. TryCalculateObjectsData walks the list once
 * and accumulates sums as it goes. CalculateMass and CalculateInertia dispatch on geometry to
 * per-shape formulas. Each result entry is a clone with its inertia fields rebuilt, while the
 * input object receives the computed mass. The totals, and the centre of mass converted back to
 * polar form, go into the optional CenterOfMassAndInertia.
 */
using System;
using System.Collections.Generic;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;

namespace Shared.Load.DomainServices.ObjectsEditor
{
    public static class ObjectsCalculator
    {
        /// <summary>
        /// Returns one clone per input, in input order. A geometry with no case in the switch it
        /// reaches throws InvalidOperationException, for example a mass point whose mass is
        /// calculated by density.
        /// </summary>
        public static List<ObjectData> TryCalculateObjectsData(IList<ObjectData> objects, CenterOfMassAndInertia calculatedCenterOfMassAndInertia = null)
        {
            // The sums start at 0 and only known values are added to them. The centre-of-mass
            // numerators hold Σ m·x and Σ m·y until they are divided by the total mass.
            double? totalInertia = 0.0;
            double? enumeratorOfComX = 0.0;
            double? enumeratorOfComY = 0.0;
            double? totalMass = 0.0;
            double obj1InertiaSum = 0.0;
            List<ObjectData> result = new List<ObjectData>(objects.Count);
            (double, double) cartesianComOfObjects = (0, 0);

            foreach (ObjectData obj in objects)
            {
                if (obj.CalculationMethod == InertiaCalculationMethod.ByDensity)
                {
                    // to kg/m3
                    obj.Density.Value = obj.Density.Value * 1000;
                    // Mass is computed from the scaled density and stored on the input object
                    // before it is cloned. The density is then divided back, so the input keeps
                    // the value it came with. Example: density 7.85 for a cylinder of radius 0.1
                    // and height 0.2 gives 7850 × π·0.01·0.2 ≈ 49.3.
                    CalculateMass(obj, out double? mass);
                    obj.Mass.Value = mass;
                    obj.Density.Value = obj.Density.Value / 1000;
                }

                CalculateInertia(obj, out double? ownInertia, out double? paralell);

                // A missing own or parallel inertia counts as zero here, so an object with no
                // radius still adds its own inertia to the total.
                obj1InertiaSum = ownInertia.GetValueOrDefault() + paralell.GetValueOrDefault();

                totalInertia = totalInertia + obj1InertiaSum;
                // An object without a mass adds nothing to the total mass or to the centre-of-mass
                // numerators.
                totalMass = totalMass + obj.Mass.Value.GetValueOrDefault();

                // Without both a radius and an angle the object is placed at the origin, so it
                // adds mass but does not pull the centre of mass.
                if (obj.Radius.Value.HasValue && obj.Angle.Value.HasValue)
                {
                    cartesianComOfObjects = ConvertPolarToDescartes((double)obj.Radius.Value, (double)obj.Angle.Value);
                }
                else
                {
                    cartesianComOfObjects = ConvertPolarToDescartes(0, 0);
                }

                if (obj.Mass.Value.HasValue)
                {
                    // Example: mass 2 at radius 1, angle 0, and mass 2 at radius 1, angle 90, give
                    // numerators (2, 2). Divided by the total of 4 these become (0.5, 0.5), which
                    // is radius ≈ 0.707 at 45 degrees.
                    enumeratorOfComX = enumeratorOfComX + cartesianComOfObjects.Item1 * obj.Mass.Value;
                    enumeratorOfComY = enumeratorOfComY + cartesianComOfObjects.Item2 * obj.Mass.Value;
                }

                ObjectData objData = obj.Clone();

                // In the result, parallel inertia is always recomputed and is not editable.
                objData.ParalellInertia = new NullablePinnableDouble(paralell, false);

                // For an entered total inertia, the own inertia is derived as total minus
                // parallel. Example: total 10 with mass 2 at radius 2 (parallel 8) gives own 2.
                // The total is valid only when both values are known and the total is at least the
                // parallel part.
                if (objData.Geometry == ObjectType.SpecificMomentOfInertia && objData.SumInertia.IsEditable)
                {
                    double ownInertiaUpdated = objData.SumInertia.Value.GetValueOrDefault() - paralell.GetValueOrDefault();
                    objData.OwnInertia = new NullablePinnableDouble(ownInertiaUpdated, false)
                    {
                        MaxValue = objData.OwnInertia.MaxValue,
                        MinValue = 0
                    };

                    objData.SumInertia.MinValue = paralell;
                    objData.SumInertia.IsValid = objData.SumInertia.Value >= objData.ParalellInertia.Value && objData.SumInertia.Value.HasValue && objData.ParalellInertia.Value.HasValue;
                }
                else
                {
                    // Otherwise the total is overwritten with the computed own-plus-parallel sum.
                    // The own inertia keeps the editability of the input's OwnInertia and the
                    // bounds the clone carried.
                    objData.SumInertia.Value = obj1InertiaSum;
                    objData.SumInertia.IsValid = true;

                    objData.OwnInertia = new NullablePinnableDouble(ownInertia, obj.OwnInertia.IsEditable)
                    {
                        MaxValue = objData.OwnInertia.MaxValue,
                        MinValue = objData.OwnInertia.MinValue
                    };
                }

                result.Add(objData);
            }

            // A zero total mass, as with an empty list, leaves the numerators undivided; for an
            // empty list they stay 0, giving radius 0 and angle 0.
            if (totalMass > 0)
            {
                enumeratorOfComX = enumeratorOfComX / totalMass;
                enumeratorOfComY = enumeratorOfComY / totalMass;
            }

            // Totals are written only when a target object was passed; the result list is returned
            // either way.
            if (calculatedCenterOfMassAndInertia != null)
            {
                calculatedCenterOfMassAndInertia.TotalInertia = totalInertia;
                calculatedCenterOfMassAndInertia.TotalMass = totalMass;
            }

            if (enumeratorOfComX.HasValue && enumeratorOfComY.HasValue)
            {
                (double comRadius, double comAngle) = ConvertDescartesToPolar((double)enumeratorOfComX, (double)enumeratorOfComY);

                // Near the origin the angle carries no meaning, so it is forced to 0 for any
                // radius under 0.0001.
                if (Math.Abs(comRadius - 0) < 0.0001)
                {
                    comAngle = 0;
                }

                if (calculatedCenterOfMassAndInertia != null)
                {
                    calculatedCenterOfMassAndInertia.ComRadius = comRadius;
                    calculatedCenterOfMassAndInertia.ComAngle = comAngle;
                }
            }
            else
            {
                if (calculatedCenterOfMassAndInertia != null)
                {
                    calculatedCenterOfMassAndInertia.ComRadius = null;
                    calculatedCenterOfMassAndInertia.ComAngle = null;
                }
            }

            return result;
        }

        #region Calculate CoM/Inertia functions
        /// <summary>
        /// Converts degrees to radians first. Example: radius 2 at 90 degrees gives about (0, 2).
        /// </summary>
        private static (double, double) ConvertPolarToDescartes(double radius, double angle)
        {
            double angleInRad = angle / 180.0 * Math.PI;

            double comAngleIn_x = radius * Math.Cos(angleInRad);
            double comAngleIn_y = radius * Math.Sin(angleInRad);

            return (comAngleIn_x, comAngleIn_y);
        }
        /// <summary>
        /// Inverse of ConvertPolarToDescartes, returning the angle in degrees within [0, 360]. For
        /// x &lt; 0 the atan result is shifted by π to reach the left half-plane.
        /// </summary>
        private static (double, double) ConvertDescartesToPolar(double x, double y)
        {
            double thetha = 0.0;
            
            if (x > 0)
            {
                thetha = Math.Atan(y / x);
            }
            else if (x < 0)
            {
                thetha = Math.Atan(y / x) + Math.PI;
            }
            else
            {
                thetha = 0;
            }

            double r = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
            double alfa = thetha / Math.PI * 180.0;

            // Only a point with x > 0 and y < 0 gives a negative angle here. Example: (1, -1)
            // gives atan -45; Floor(-45/360) is -1, so the angle becomes 315.
            if (alfa < 0 || alfa > 360)
            {
                alfa = alfa - 360 * Math.Floor(alfa / 360);
            }

            return (r, alfa);
        }

        /// <summary>
        /// Only five geometries have a volume formula; any other geometry throws when its mass is
        /// requested by density. Each helper returns null if any dimension it needs is missing.
        /// </summary>
        private static void CalculateMass(ObjectData obj, out double? mass)
        {
            switch (obj.Geometry)
            {
                case ObjectType.SolidCylinder:
                {
                    mass = CalculateMassOfSolidCylinder(obj.Density, obj.OuterRadius, obj.Height);
                    break;
                }
                case ObjectType.TransversalSolidCylinder:
                {
                    mass = CalculateMassOfTransversalCylinder(obj.Density, obj.OuterRadius, obj.Length);
                    break;
                }
                case ObjectType.Cuboid:
                {
                    mass = CalculateMassOfCuboid(obj.Density, obj.Length, obj.Width, obj.Height);
                    break;
                }
                case ObjectType.HollowCylinder:
                {
                    mass = CalculateMassOfHollowCylinder(obj.Density, obj.OuterRadius, obj.InnerRadius, obj.Height);
                    break;
                }
                case ObjectType.HollowCuboid:
                {
                    // The hole is a cylinder of OuterRadius running the full height, subtracted
                    // from the box volume. Example: a 1×1×1 box with radius 0.1 has volume 1 −
                    // 0.0314 = 0.9686.
                    mass = CalculateMassOfHollowCuboid(obj.Density, obj.Length, obj.Width, obj.Height, obj.OuterRadius);
                    break;
                }
                default:
                {
                    throw new InvalidOperationException($"I don't know how to calculate the mass of: {obj.Geometry}");
                }
            }
        }

        private static double? CalculateMassOfSolidCylinder(NullablePinnableDouble density, NullablePinnableDouble outerRadius, NullablePinnableDouble height)
        {
            if (density.Value.HasValue && outerRadius.Value.HasValue && height.Value.HasValue)
            {
                return (double)density.Value * ((Math.Pow((double)outerRadius.Value, 2) * Math.PI) * (double)height.Value);
            }

            return null;
        }
        private static double? CalculateMassOfTransversalCylinder(NullablePinnableDouble density, NullablePinnableDouble outerRadius, NullablePinnableDouble length)
        {
            if (density.Value.HasValue && outerRadius.Value.HasValue && length.Value.HasValue)
            {
                return (double)density.Value * ((Math.Pow((double)outerRadius.Value, 2) * Math.PI) * (double)length.Value);
            }

            return null;
        }
        private static double? CalculateMassOfCuboid(NullablePinnableDouble density, NullablePinnableDouble length, NullablePinnableDouble width, NullablePinnableDouble height)
        {
            if (density.Value.HasValue && length.Value.HasValue && width.Value.HasValue && height.Value.HasValue)
            {
                return (double)density.Value * ((double)length.Value * (double)width.Value * (double)height.Value);
            }

            return null;
        }
        private static double? CalculateMassOfHollowCylinder(NullablePinnableDouble density, NullablePinnableDouble outerRadius, NullablePinnableDouble innerRadius, NullablePinnableDouble height)
        {
            if (density.Value.HasValue && outerRadius.Value.HasValue && innerRadius.Value.HasValue && height.Value.HasValue)
            {
                return (double)density.Value * (Math.PI * (Math.Pow((double)outerRadius.Value, 2) - Math.Pow((double)innerRadius.Value, 2)) * (double)height.Value);
            }

            return null;
        }
        private static double? CalculateMassOfHollowCuboid(NullablePinnableDouble density, NullablePinnableDouble length, NullablePinnableDouble width, NullablePinnableDouble height, NullablePinnableDouble outerRadius)
        {
            if (density.Value.HasValue && length.Value.HasValue && width.Value.HasValue && height.Value.HasValue && outerRadius.Value.HasValue)
            {
                return (double)density.Value * ((double)length.Value * (double)width.Value * (double)height.Value - (Math.Pow((double)outerRadius.Value, 2) * Math.PI) * (double)height.Value);
            }

            return null;
        }
        /// <summary>
        /// The parallel term is m·r², with r the object's radius from the axis; it is null when the
        /// mass or radius is unknown. The own inertia is the object's inertia about its own centre,
        /// chosen by geometry, and is null whenever an input it needs is null.
        /// </summary>
        private static void CalculateInertia(ObjectData obj, out double? ownInertia, out double? paralell)
        {
            if (obj.Mass.Value.HasValue && obj.Radius.Value.HasValue)
            {
                paralell = (double)obj.Mass.Value * Math.Pow((double)obj.Radius.Value, 2);
            }
            else
            {
                paralell = null;
            }

            switch (obj.Geometry)
            {
                case ObjectType.SpecificMomentOfInertia:
                {
                    ownInertia = obj.OwnInertia.Value;
                    break;
                }
                case ObjectType.MassPoint:
                {
                    ownInertia = 0.0;
                    break;
                }
                case ObjectType.SolidCylinder:
                {
                    ownInertia = CalculateInertiaOfSolidCylinder(obj.Mass, obj.OuterRadius);
                    break;
                }
                case ObjectType.TransversalSolidCylinder:
                {
                    ownInertia = CalculateInertiaOfTransversalSolidCylinder(obj.Mass, obj.OuterRadius, obj.Length);
                    break;
                }
                case ObjectType.Cuboid:
                {
                    ownInertia = CalculateInertiaOfCuboid(obj.Mass, obj.Width, obj.Length);
                    break;
                }
                case ObjectType.HollowCuboid:
                {
                    // The own inertia is the full cuboid's minus that of a solid cylinder with
                    // mass MassOfMissing and radius OuterRadius. With the density method, Mass
                    // already excludes the hole, so the hole's mass is added back to get the full
                    // cuboid mass. Any null operand makes the result null.
                    double? massOfSolidCyl = CalculateInertiaOfSolidCylinder(obj.MassOfMissing, obj.OuterRadius);
                    bool isNetMass = obj.CalculationMethod == InertiaCalculationMethod.ByDensity;
                    NullablePinnableDouble fullCuboidMass = isNetMass
                        ? new NullablePinnableDouble(obj.Mass.Value + obj.MassOfMissing.Value, false)
                        : obj.Mass;
                    double? massOfCuboid = CalculateInertiaOfCuboid(fullCuboidMass, obj.Width, obj.Length);
                    ownInertia = massOfCuboid - massOfSolidCyl;
                    // Unless the mass is already net of the hole (density method), replaces the
                    // generic m*r^2 with (Mass - MassOfMissing)*r^2.
                    if (!isNetMass)
                    {
                        paralell = CalculateParalelInertiaOfHollowCuboid(obj.Mass, obj.MassOfMissing, obj.Radius);
                    }
                    break;
                }
                case ObjectType.HollowCylinder:
                {
                    ownInertia = CalculateInertiaOfHollowCylinder(obj.Mass, obj.OuterRadius, obj.InnerRadius);
                    break;
                }
                case ObjectType.ThinBar:
                {
                    ownInertia = CalculateInertiaOfThinBar(obj.Mass, obj.Length);
                    break;
                }
                default:
                    {
                        throw new InvalidOperationException($"I don't know how to calculate the inertia of: {obj.Geometry}");
                    }
            }
        }
        /// <summary>
        /// Example: mass 10, missing mass 2 and radius 3 give (10 − 2) · 9 = 72.
        /// </summary>
        private static double? CalculateParalelInertiaOfHollowCuboid(NullablePinnableDouble mass, NullablePinnableDouble massOfMissing, NullablePinnableDouble radius)
        {
            if (mass.Value.HasValue && massOfMissing.Value.HasValue && radius.Value.HasValue)
            {
                return ((double)mass.Value - (double)massOfMissing.Value) * (Math.Pow((double)radius.Value, 2));
            }

            return null;
        }
        /// <summary>
        /// Hollow cylinder about its own axis: ½m(ro² + ri²).
        /// </summary>
        private static double? CalculateInertiaOfHollowCylinder(NullablePinnableDouble mass, NullablePinnableDouble outerRadius, NullablePinnableDouble innerRadius)
        {
            if (mass.Value.HasValue && outerRadius.Value.HasValue && innerRadius.Value.HasValue)
            {
                return 0.5 * (double)mass.Value * (Math.Pow((double)outerRadius.Value, 2) + Math.Pow((double)innerRadius.Value, 2));
            }

            return null;
        }
        /// <summary>
        /// Thin bar about its centre, perpendicular to its length: m·L²/12. Example: m 3 and L 2
        /// give 1.
        /// </summary>
        private static double? CalculateInertiaOfThinBar(NullablePinnableDouble mass, NullablePinnableDouble length)
        {
            if (mass.Value.HasValue && length.Value.HasValue)
            {
                return (double)mass.Value * (Math.Pow((double)length.Value, 2)) / 12;
            }

            return null;
        }
        /// <summary>
        /// Box about the axis along its height: m(w² + l²)/12; the height plays no part.
        /// </summary>
        private static double? CalculateInertiaOfCuboid(NullablePinnableDouble mass, NullablePinnableDouble width, NullablePinnableDouble length)
        {
            if (mass.Value.HasValue && width.Value.HasValue && length.Value.HasValue)
            {
                return (1.0 / 12.0) * (double)mass.Value * (Math.Pow((double)width.Value, 2) + Math.Pow((double)length.Value, 2));
            }

            return null;
        }
        /// <summary>
        /// ½m·r² about the cylinder's own axis. Example: m 4 and r 0.5 give 0.5.
        /// </summary>
        private static double? CalculateInertiaOfSolidCylinder(NullablePinnableDouble mass, NullablePinnableDouble outerRadius)
        {
            if (outerRadius.Value.HasValue && mass.Value.HasValue)
            {
                return 0.5 * (double)mass.Value * (Math.Pow((double)outerRadius.Value, 2));
            }

            return null;
        }
        /// <summary>
        /// Cylinder lying across the axis: ¼m(r² + L²/3), which is the solid-cylinder inertia about
        /// a diameter through its centre.
        /// </summary>
        private static double? CalculateInertiaOfTransversalSolidCylinder(NullablePinnableDouble mass, NullablePinnableDouble outerRadius, NullablePinnableDouble length)
        {
            if (mass.Value.HasValue && outerRadius.Value.HasValue && length.Value.HasValue)
            {
                return 0.25 * (double)mass.Value * (Math.Pow((double)outerRadius.Value, 2) + (Math.Pow((double)length.Value, 2) / 3));
            }

            return null;
        }
        #endregion //Calculate CoM/Inertia functions
    }
}
