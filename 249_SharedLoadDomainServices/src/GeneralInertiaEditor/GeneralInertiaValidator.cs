/*
 * Checks the inputs of inertia objects by setting the IsValid flag of each NullablePinnableDouble
 * instead of throwing. ValidateObjects runs the geometry-specific checks and then replaces the
 * properties that geometry doesn't use with empty ones. ValidateNesceccaryInputs checks Mass on
 * its own, and AllValid reads the six flags back. For hollow shapes the inner quantity gets a
 * ValidationProperty range derived from the outer one and must stay below it. A later check on the
 * same property overwrites an earlier one, so the order of calls inside each case decides the
 * final flag.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Siemens.Sizer.Significance;
using System.Collections.Generic;

namespace Shared.Load.DomainServices.GeneralInertiaEditor;

public static class GeneralInertiaValidator
{
    public static void ValidateObjects(List<GeneralInertiaData> objects)
    {
        foreach (var obj in objects)
        {
            ValidateGeometry(obj);
            // Clearing runs after validation, so a property replaced here no longer holds the flag
            // this pass set on it.
            ClearNotRelevantGeometryProperties(obj);
        }
    }

    private static void ValidateGeometry(GeneralInertiaData obj)
    {
        // Mass is only checked here for HollowCuboid; a geometry outside these cases leaves every
        // flag untouched.
        switch (obj.Geometry)
        {
            case InertiaObjectType.SolidCylinder:
                HasValueValidation(obj.OuterRadius);
                ValidateRange(obj.OuterRadius);
                break;
            case InertiaObjectType.TransversalSolidCylinder:
                HasValueValidation(obj.OuterRadius);
                ValidateRange(obj.OuterRadius);
                HasValueValidation(obj.Length);
                break;
            case InertiaObjectType.Cuboid:
                HasValueValidation(obj.Width);
                HasValueValidation(obj.Length);
                ValidateRange(obj.Width);
                ValidateRange(obj.Length);
                break;
            case InertiaObjectType.HollowCuboid:
                // MassOfMissing's range depends on Mass: with Mass 10 it becomes [0.001, 9.999],
                // and MassOfMissing must also be below 10. Without Mass, MassOfMissing is marked
                // invalid whatever its value.
                if (HasValueValidation(obj.Mass))
                {
                    SetValidationRange(obj.MassOfMissing.ValidationProperty, obj.Mass.Value!.Value);
                    if (HasValueValidation(obj.MassOfMissing))
                    {
                        ValidateDependencyProperty(obj.MassOfMissing, obj.Mass);
                    }
                }
                else
                {
                    obj.MassOfMissing.IsValid = false;
                }

                HasValueValidation(obj.Width);
                HasValueValidation(obj.Length);
                // Both flags were just set by HasValueValidation, so this guard makes the Value!
                // reads below hold; if either value is missing, OuterRadius is marked invalid
                // without checking it.
                if (obj.Width.IsValid && obj.Length.IsValid)
                {
                    var longerSide = Compare.Double.IsGreaterOrEqual(obj.Width.Value!.Value, obj.Length.Value!.Value)
                        ? obj.Length
                        : obj.Width;
                    // The chosen side bounds OuterRadius the way Mass bounds MassOfMissing, and
                    // ValidateDependencyProperty requires that side to exceed OuterRadius.
                    SetValidationRange(obj.OuterRadius.ValidationProperty, longerSide.Value!.Value);
                    if (HasValueValidation(obj.OuterRadius))
                    {

                        ValidateDependencyProperty(obj.OuterRadius, longerSide);
                    }
                }
                else
                {
                    obj.OuterRadius.IsValid = false;
                }

                // The range checks run last, so a Width or Length outside its Min/Max ends invalid
                // even after it served as a bound above.
                ValidateRange(obj.Width);
                ValidateRange(obj.Length);
                break;
            case InertiaObjectType.HollowCylinder:
                // Same pattern as Mass and MassOfMissing: OuterRadius 2 gives InnerRadius the
                // range [0.001, 1.999], and a missing OuterRadius marks InnerRadius invalid.
                if (HasValueValidation(obj.OuterRadius))
                {
                    SetValidationRange(obj.InnerRadius.ValidationProperty, obj.OuterRadius.Value!.Value);
                    if (HasValueValidation(obj.InnerRadius))
                    {
                        ValidateDependencyProperty(obj.InnerRadius, obj.OuterRadius);
                    }
                }
                else
                {
                    obj.InnerRadius.IsValid = false;
                }

                ValidateRange(obj.OuterRadius);
                break;
            case InertiaObjectType.ThinBar:
                HasValueValidation(obj.Length);
                ValidateRange(obj.Length);
                break;
        }
    }

    /// <summary>
    /// Mass is checked apart from geometry: first for a value, then against its Min/Max when those
    /// are set.
    /// </summary>
    public static void ValidateNesceccaryInputs(IList<GeneralInertiaData> objects)
    {
        foreach (var obj in objects)
        {
            HasValueValidation(obj.Mass);
            ValidateRange(obj.Mass);
        }
    }

    private static void ValidateRange(NullablePinnableDouble item)
    {
        // Missing bounds or a missing value leave IsValid as it was, so a null value keeps the
        // false set by HasValueValidation.
        if (item.MinValue is not { } min || item.MaxValue is not { } max || item.Value is not { } val)
        {
            return;
        }

        // Both ends are inclusive: with Min 0.001 and Max 10, a value of 10 is valid.
        item.IsValid = (val >= min) && (val <= max);
    }

    private static void ValidateDependencyProperty(NullablePinnableDouble item, NullablePinnableDouble dependency)
    {
        // Callers only get here after HasValueValidation succeeded on both the item and the
        // dependency, so the Value! reads hold. The dependency must be strictly greater, and the
        // ValidationProperty bounds are compared through Compare.Double.
        item.IsValid = (dependency.Value!.Value > item.Value!.Value) &&
                       Compare.Double.IsGreaterOrEqual(item.ValidationProperty.MaxValue, item.Value!.Value) &&
                       Compare.Double.IsLowerOrEqual(item.ValidationProperty.MinValue, item.Value!.Value);
    }

    private static bool HasValueValidation(NullablePinnableDouble item)
    {
        item.IsValid = item.Value.HasValue;
        return item.IsValid;
    }

    private static void SetValidationRange(CalculationValidationProperty validationProperty, double maxValue)
    {
        // The bound is excluded by 0.001 at the top, so bound 5 gives [0.001, 4.999]. A bound
        // below 0.002, such as 0.0015, would give Max 0.0005, so Max is raised to 0.001.
        validationProperty.MinValue = 0.001;
        validationProperty.MaxValue = maxValue - 0.001;
        // this will lead to a negative number in MaxValue, which is not a valid value for the NUD
        if (validationProperty.MinValue > validationProperty.MaxValue)
        {
            validationProperty.MaxValue = validationProperty.MinValue;
        }
    }

    public static bool AllValid(GeneralInertiaData obj)
    {
        // All six flags count whatever the geometry, including those of properties that
        // ClearNotRelevantGeometryProperties replaced.
        return obj.InnerRadius.IsValid && obj.Length.IsValid && obj.Mass.IsValid &&
               obj.MassOfMissing.IsValid && obj.OuterRadius.IsValid && obj.Width.IsValid;
    }

    /// <summary>
    /// Currently for GUI, when change geometry of General object for Length option like 
    /// Siemens.Sizer.Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor.InertiaObjectType.Cuboid
    /// then it does not delete length of Siemens.Sizer.Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor.GeneralInertiaData Instance.
    /// So for Gui updation this function is used.
    /// Even, there are cases where User is setting length of Cuboid geometry and then change it to ThinBar having Length field as mandatory 
    /// and after calculation user is getting error of Mandatory or range length.
    ///</summary>
    private static void ClearNotRelevantGeometryProperties(GeneralInertiaData obj)
    {
        // Mass is never replaced, and HollowCuboid drops only InnerRadius; a geometry outside
        // these cases keeps every property.
        switch (obj.Geometry)
        {
            case InertiaObjectType.SolidCylinder:
                obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                obj.Length = RewriteNullablePinnableDouble(obj.Length);
                obj.Width = RewriteNullablePinnableDouble(obj.Width);
                obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                break;
            case InertiaObjectType.TransversalSolidCylinder:
                obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                obj.Width = RewriteNullablePinnableDouble(obj.Width);
                obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                break;
            case InertiaObjectType.Cuboid:
                obj.OuterRadius = RewriteNullablePinnableDouble(obj.OuterRadius);
                obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                break;
            case InertiaObjectType.HollowCuboid:
                obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                break;
            case InertiaObjectType.HollowCylinder:
                obj.Length = RewriteNullablePinnableDouble(obj.Length);
                obj.Width = RewriteNullablePinnableDouble(obj.Width);
                obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                break;
            case InertiaObjectType.ThinBar:
                obj.OuterRadius = RewriteNullablePinnableDouble(obj.OuterRadius);
                obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                obj.Width = RewriteNullablePinnableDouble(obj.Width);
                obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                break;
        }
    }

    private static NullablePinnableDouble RewriteNullablePinnableDouble(NullablePinnableDouble @double)
    {
        // Only MaxValue and MinValue are copied into the new instance, whose value is null;
        // everything else comes from the constructor, and code still holding the old instance
        // keeps seeing its value.
        return new NullablePinnableDouble(null)
        {
            MaxValue = @double.MaxValue,
            MinValue = @double.MinValue
        };
    }
}
