/*
 * Checks the inputs of an object editor entry whose mass follows from density, writing each result
 * into the IsValid flag of a NullablePinnableDouble instead of returning it.
 * ValidateNecessaryInputs covers angle, density and radius. ValidateGeometry first checks the
 * dimensions the chosen geometry needs, then replaces the dimensions it does not use with empty
 * instances. Presence is checked before range because ValidateRange leaves IsValid untouched when
 * the value or a bound is missing. For hollow shapes the inner quantity's range is computed from
 * an enclosing value just before it is checked, so that enclosing value is validated first.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Load.DomainServices.ObjectsEditor.ValidationStrategies
{
    public class ObjectsValidatorDensity : IObjectsEditorValidationStrategy
    {
        /// <summary>
        /// Order matters: the HollowCuboid branch sets Mass.IsValid to false when Mass is empty,
        /// and SetMassValidation in the clearing step then turns that flag back to true.
        /// </summary>
        public void ValidateGeometry(ObjectData objectData)
        {
            ValidateGeometryProperties(objectData);
            ClearNotRelevantGeometryProperties(objectData);
        }

        private void ValidateGeometryProperties(ObjectData obj)
        {
            // There is no default branch, so any geometry not listed here gets no geometry checks.
            switch (obj.Geometry)
            {
                case ObjectType.SolidCylinder:
                    HasValueValidation(obj.OuterRadius);
                    HasValueValidation(obj.Height);
                    ValidateRange(obj.OuterRadius);
                    ValidateRange(obj.Height);
                    break;
                case ObjectType.TransversalSolidCylinder:
                    HasValueValidation(obj.OuterRadius);
                    ValidateRange(obj.OuterRadius);
                    // Length is checked for presence and range.
                    HasValueValidation(obj.Length);
                    ValidateRange(obj.Length);
                    break;
                case ObjectType.Cuboid:
                    HasValueValidation(obj.Width);
                    HasValueValidation(obj.Length);
                    HasValueValidation(obj.Height);
                    ValidateRange(obj.Width);
                    ValidateRange(obj.Length);
                    ValidateRange(obj.Height);
                    break;
                case ObjectType.HollowCuboid:
                    // Mass is the ceiling for the missing mass: a Mass of 5 gives MassOfMissing a
                    // range of 0.001 to 4.999. Without a Mass value the missing mass cannot be
                    // judged, so it is marked invalid.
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
                    // The non-short-circuit & runs all three presence checks, so each empty side
                    // gets its own false flag even when an earlier side is already missing.
                    if (HasValueValidation(obj.Width) & HasValueValidation(obj.Length) & HasValueValidation(obj.Height))
                    {
                        // These two lines pick the smallest side as the bound for OuterRadius.
                        // With width 3, length 2 and height 4, the first line selects length and
                        // the second keeps it, giving a range of 0.001 to 1.999.
                        var item = Double.IsGreaterOrEqual((double)obj.Width.Value, (double)obj.Length.Value) ? obj.Length : obj.Width;
                        item = Double.IsGreaterOrEqual((double)item.Value, (double)obj.Height.Value) ? obj.Height : item;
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
                    ValidateRange(obj.Height);
                    // Own inertia is emptied whenever either dependent value is invalid, including
                    // when that value was never entered.
                    if (!(obj.OuterRadius.IsValid && obj.MassOfMissing.IsValid))
                    {
                        obj.OwnInertia.Value = null;
                    }
                    break;
                case ObjectType.HollowCylinder:
                    if (HasValueValidation(obj.OuterRadius))
                    {
                        // Inner radius must stay below outer radius. An outer radius of 0.5 gives
                        // a range of 0.001 to 0.499, so an inner radius of 0.3 passes and 0.5
                        // fails.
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
                    HasValueValidation(obj.Height);
                    ValidateRange(obj.Height);
                    break;
            }
        }

        public void ValidateNecessaryInputs(ObjectData objectData)
        {
            HasValueValidation(objectData.Angle);
            ValidateRange(objectData.Angle);
            HasValueValidation(objectData.Density);
            ValidateRange(objectData.Density);
            HasValueValidation(objectData.Radius);
            ValidateRange(objectData.Radius);
        }

        /// <summary>
        /// IsValid is overwritten only when the value and both bounds exist. Otherwise the flag
        /// keeps what an earlier presence check set, for example false for an empty value.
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
        /// The item is valid only if it is strictly below its dependency and inside the range set
        /// by SetValidationRange. Casting a null Value throws, so callers run presence checks
        /// first.
        /// </summary>
        private void ValidateDependencyProperty(NullablePinnableDouble item, NullablePinnableDouble dependency)
        {
            item.IsValid = (double)dependency.Value > (double)item.Value &&
                           Double.IsGreaterOrEqual(item.ValidationProperty.MaxValue, (double)item.Value) &&
                           Double.IsLowerOrEqual(item.ValidationProperty.MinValue, (double)item.Value);
        }

        private bool HasValueValidation(NullablePinnableDouble item)
        {
            item.IsValid = item.Value.HasValue;
            return item.IsValid;
        }

        /// <summary>
        /// The lower bound is fixed at 0.001 and the upper bound sits 0.001 below the enclosing
        /// value. For an enclosing value of 0.0015, the upper bound of 0.0005 is raised to 0.001,
        /// which leaves a single allowed point.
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

        private void ClearNotRelevantGeometryProperties(ObjectData obj)
        {
            // This runs for every geometry, before the switch.
            SetMassValidation(obj);
            switch (obj.Geometry)
            {
                case ObjectType.SolidCylinder:
                    obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                    obj.Length = RewriteNullablePinnableDouble(obj.Length);
                    obj.Width = RewriteNullablePinnableDouble(obj.Width);
                    obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                    break;
                case ObjectType.TransversalSolidCylinder:
                    obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                    obj.Width = RewriteNullablePinnableDouble(obj.Width);
                    obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                    break;
                case ObjectType.Cuboid:
                    obj.OuterRadius = RewriteNullablePinnableDouble(obj.OuterRadius);
                    obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                    obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                    break;
                case ObjectType.HollowCuboid:
                    obj.InnerRadius = RewriteNullablePinnableDouble(obj.InnerRadius);
                    break;
                case ObjectType.HollowCylinder:
                    obj.Length = RewriteNullablePinnableDouble(obj.Length);
                    obj.Width = RewriteNullablePinnableDouble(obj.Width);
                    obj.MassOfMissing = RewriteNullablePinnableDouble(obj.MassOfMissing);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mass is optional here. An empty Mass is flagged valid, and a filled one stays valid from
        /// the presence check.
        /// </summary>
        private void SetMassValidation(ObjectData obj)
        {
            if (!HasValueValidation(obj.Mass))
            {
                obj.Mass.IsValid = true;
            }
        }
        
        /// <summary>
        /// Builds an empty replacement that keeps only the MinValue and MaxValue bounds. The caller
        /// assigns it back, so the ObjectData field then refers to a new instance.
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
