/*
 * Checks the inputs of an object editor entry whose mass is given directly, writing each outcome
 * into the IsValid flag of a NullablePinnableDouble. ValidateNecessaryInputs requires angle, mass
 * and radius. ValidateGeometry checks the dimensions the selected geometry needs, then replaces
 * every unused dimension, Density and Height included, with an empty instance. Presence checks
 * come before range checks because ValidateRange does nothing when the value or a bound is null.
 * Hollow shapes take the allowed range of their inner quantity from an enclosing value, which is
 * therefore checked first, and Height takes part in no geometry here.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Load.DomainServices.ObjectsEditor.ValidationStrategies
{
    public sealed class ObjectsValidatorMass : IObjectsEditorValidationStrategy
    {
        /// <summary>
        /// Validation runs before clearing, so flags set on fields that the clearing step replaces
        /// are dropped together with the old instances.
        /// </summary>
        public void ValidateGeometry(ObjectData objectData)
        {
            ValidateGeometryProperties(objectData);
            ClearNotRelevantGeometryProperties(objectData);
        }

        private void ValidateGeometryProperties(ObjectData obj)
        {
            // MassPoint gets no checks here, only clearing, and geometries that fall to the
            // default branch are left unchanged.
            switch (obj.Geometry)
            {
                // OwnInertia is the only value checked for this geometry; clearing later empties
                // every dimension.
                case ObjectType.SpecificMomentOfInertia:
                    HasValueValidation(obj.OwnInertia);
                    ValidateRange(obj.OwnInertia);
                    break;
                case ObjectType.SolidCylinder:
                    HasValueValidation(obj.OuterRadius);
                    ValidateRange(obj.OuterRadius);
                    break;
                case ObjectType.TransversalSolidCylinder:
                    HasValueValidation(obj.OuterRadius);
                    ValidateRange(obj.OuterRadius);
                    // Length is checked for presence and range.
                    HasValueValidation(obj.Length);
                    ValidateRange(obj.Length);
                    break;
                // Cuboid checks only width and length here, because Height is emptied during
                // clearing.
                case ObjectType.Cuboid:
                    HasValueValidation(obj.Width);
                    HasValueValidation(obj.Length);
                    ValidateRange(obj.Width);
                    ValidateRange(obj.Length);
                    break;
                case ObjectType.HollowCuboid:
                    // Mass caps MassOfMissing: a Mass of 10 gives a range of 0.001 to 9.999, and a
                    // MassOfMissing of 10 fails because it must be strictly below Mass. This sets
                    // Mass.IsValid from presence alone, replacing any earlier range result on
                    // Mass.
                    if (HasValueValidation(obj.Mass))
                    {
                        SetValidationRange(obj.MassOfMissing.ValidationProperty, (double)obj.Mass.Value);
                        if (HasValueValidation(obj.MassOfMissing))
                        {
                            ValidateDependencyProperty(obj.MassOfMissing, obj.Mass);
                        }
                    }
                    else
                    {
                        obj.MassOfMissing.IsValid = false;
                    }
                    // The & runs both presence checks so width and length each get a flag. The
                    // smaller side bounds OuterRadius, so width 1.2 and length 0.8 give a range of
                    // 0.001 to 0.799.
                    if (HasValueValidation(obj.Width) & HasValueValidation(obj.Length))
                    {
                        // On a tie Length is taken, which gives the same bound either way.
                        var item = Double.IsGreaterOrEqual((double)obj.Width.Value, (double)obj.Length.Value) ? obj.Length : obj.Width;
                        SetValidationRange(obj.OuterRadius.ValidationProperty, (double)item.Value);
                        if (HasValueValidation(obj.OuterRadius))
                        {
                            ValidateDependencyProperty(obj.OuterRadius, item);
                        }
                    }
                    else
                    {
                        obj.OuterRadius.IsValid = false;
                    }
                    ValidateRange(obj.Width);
                    ValidateRange(obj.Length);
                    // OwnInertia is emptied whenever OuterRadius or MassOfMissing is invalid,
                    // including when either is missing.
                    if (!(obj.OuterRadius.IsValid && obj.MassOfMissing.IsValid))
                    {
                        obj.OwnInertia.Value = null;
                    }
                    break;
                case ObjectType.HollowCylinder:
                    // If OuterRadius is missing, InnerRadius cannot be bounded and is marked
                    // invalid. OwnInertia is cleared only in the branch where the outer radius
                    // exists but the inner radius fails.
                    if (HasValueValidation(obj.OuterRadius))
                    {
                        // An outer radius of 0.2 gives InnerRadius a range of 0.001 to 0.199.
                        SetValidationRange(obj.InnerRadius.ValidationProperty, (double)obj.OuterRadius.Value);
                        if (HasValueValidation(obj.InnerRadius))
                        {
                            ValidateDependencyProperty(obj.InnerRadius, obj.OuterRadius);
                        }
                        if (!obj.InnerRadius.IsValid)
                        {
                            obj.OwnInertia.Value = null;
                        }
                    }
                    else
                    {
                        obj.InnerRadius.IsValid = false;
                    }
                    ValidateRange(obj.OuterRadius);
                    break;
                // A thin bar needs only a length.
                case ObjectType.ThinBar:
                    HasValueValidation(obj.Length);
                    ValidateRange(obj.Length);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mass is required here, where the density-based strategy requires Density instead.
        /// </summary>
        public void ValidateNecessaryInputs(ObjectData objectData)
        {
            HasValueValidation(objectData.Angle);
            ValidateRange(objectData.Angle);
            HasValueValidation(objectData.Mass);
            ValidateRange(objectData.Mass);
            HasValueValidation(objectData.Radius);
            ValidateRange(objectData.Radius);
        }

        /// <summary>
        /// When the value or either bound is null, IsValid keeps its earlier setting. An empty
        /// value therefore stays invalid from the presence check, and an unbounded value stays
        /// valid.
        /// </summary>
        private void ValidateRange(NullablePinnableDouble item)
        {
            if (item.MinValue != null && item.MaxValue != null && item.Value != null)
            {
                item.IsValid = (double)item.Value >= (double)item.MinValue &&
                               (double)item.Value <= (double)item.MaxValue;
            }
        }

        /// <summary>
        /// The item must be strictly below its dependency and within the bounds from
        /// SetValidationRange. Casting a null Value throws, so this is called only after the
        /// presence checks succeed.
        /// </summary>
        private void ValidateDependencyProperty(NullablePinnableDouble item, NullablePinnableDouble dependency)
        {
            item.IsValid = (double)dependency.Value > (double)item.Value &&
                           Double.IsGreaterOrEqual(item.ValidationProperty.MaxValue, (double)item.Value) &&
                           Double.IsLowerOrEqual(item.ValidationProperty.MinValue, (double)item.Value);
        }

        /// <summary>
        /// Sets IsValid to false for an empty value and to true otherwise, discarding any earlier
        /// flag. The return value lets callers gate the dependent checks.
        /// </summary>
        private bool HasValueValidation(NullablePinnableDouble item)
        {
            item.IsValid = item.Value.HasValue;
            return item.IsValid;
        }

        /// <summary>
        /// The lower bound is 0.001 and the upper bound is the enclosing value minus 0.001, raised
        /// to 0.001 if it would fall below. An enclosing value of 0.0015 therefore yields 0.001 to
        /// 0.001.
        /// </summary>
        private void SetValidationRange(CalculationValidationProperty validationProperty, double maxValue)
        {
            validationProperty.MinValue = 0.001;
            validationProperty.MaxValue = maxValue - 0.001;
            if (validationProperty.MinValue > validationProperty.MaxValue)
            {
                validationProperty.MaxValue = validationProperty.MinValue;
            }
        }

        /// <summary>
        /// Mass flags are not adjusted here because Mass is a necessary input. Density and Height
        /// are emptied for every listed geometry, and MassPoint shares the SpecificMomentOfInertia
        /// branch, so it loses all dimensions.
        /// </summary>
        private void ClearNotRelevantGeometryProperties(ObjectData obj)
        {
            switch (obj.Geometry)
            {
                case ObjectType.MassPoint:
                case ObjectType.SpecificMomentOfInertia:
                    obj.OuterRadius = RewriteNullablePinnableDouble(obj.OuterRadius);
                    obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                    obj.Length = RewriteNullablePinnableDouble(obj.Length);
                    obj.Width = RewriteNullablePinnableDouble(obj.Width);
                    obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                    obj.Density = RewriteNullablePinnableDouble(obj.Density);
                    obj.Height = RewriteNullablePinnableDouble(obj.Height);
                    break;
                case ObjectType.SolidCylinder:
                    obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                    obj.Length = RewriteNullablePinnableDouble(obj.Length);
                    obj.Width = RewriteNullablePinnableDouble(obj.Width);
                    obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                    obj.Density = RewriteNullablePinnableDouble(obj.Density);
                    obj.Height = RewriteNullablePinnableDouble(obj.Height);
                    break;
                case ObjectType.TransversalSolidCylinder:
                    obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                    obj.Width = RewriteNullablePinnableDouble(obj.Width);
                    obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                    obj.Density = RewriteNullablePinnableDouble(obj.Density);
                    obj.Height = RewriteNullablePinnableDouble(obj.Height);
                    break;
                case ObjectType.Cuboid:
                    obj.OuterRadius = RewriteNullablePinnableDouble(obj.OuterRadius);
                    obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                    obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                    obj.Density = RewriteNullablePinnableDouble(obj.Density);
                    obj.Height = RewriteNullablePinnableDouble(obj.Height);
                    break;
                case ObjectType.HollowCuboid:
                    obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                    obj.Density = RewriteNullablePinnableDouble(obj.Density);
                    obj.Height = RewriteNullablePinnableDouble(obj.Height);
                    break;
                case ObjectType.HollowCylinder:
                    obj.Length = RewriteNullablePinnableDouble(obj.Length);
                    obj.Width = RewriteNullablePinnableDouble(obj.Width);
                    obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                    obj.Density = RewriteNullablePinnableDouble(obj.Density);
                    obj.Height = RewriteNullablePinnableDouble(obj.Height);
                    break;
                case ObjectType.ThinBar:
                    obj.OuterRadius = RewriteNullablePinnableDouble(obj.OuterRadius);
                    obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                    obj.Width = RewriteNullablePinnableDouble(obj.Width);
                    obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                    obj.Density = RewriteNullablePinnableDouble(obj.Density);
                    obj.Height = RewriteNullablePinnableDouble(obj.Height);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Builds an empty replacement that keeps only the MinValue and MaxValue bounds. The
        /// assignment in the caller makes the field refer to this new instance.
        /// </summary>
        private NullablePinnableDouble RewriteNullablePinnableDouble(NullablePinnableDouble @double)
        {
            return new NullablePinnableDouble(null, false, false)
            {
                MaxValue = @double.MaxValue,
                MinValue = @double.MinValue
            };
        }
    }
}
