/*
 * Checks a load characteristic's entered values and sets each field's IsValid flag, plus an
 * overall flag on the whole object. Validate first clears the nine field flags. Unless only load
 * points are used, it then derives range bounds in a fixed order: overload minimums from the base
 * values, then base maximums from the overloads. It checks the overloads, the base value and the
 * three speeds against those ranges. Bounds are written into each field's ValidationProperty and
 * persist on the object between calls. The additional load points are checked in every case and
 * folded into the final result.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainServices.MotionProfile;
using MotionProfileValidation = Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Load.DomainServices.LoadCharacteristic
{
   /// <summary>
   /// Stateless, so every piece of state it reads or writes lives on the LoadCharacteristicData
   /// passed in.
   /// </summary>
   internal static class LoadCharacteristicDataValidation
    {
        /// <summary>
        /// Every branch below only sets flags and bounds on the argument and returns nothing, so
        /// callers read the outcome from toValidate.IsValid and the per-field flags.
        /// </summary>
        internal static void Validate(LoadCharacteristicData toValidate)
        {
            //Reset IsValid property
            toValidate.BaseLoadPower.IsValid = true;
            toValidate.BaseLoadTorque.IsValid = true;
            toValidate.MinLoadSpeed.IsValid = true;
            toValidate.MaxLoadSpeed.IsValid = true;
            toValidate.CornerLoadSpeed.IsValid = true;
            toValidate.OverloadTorqueAtCornerLoadSpeed.IsValid = true;
            toValidate.OverloadPowerAtCornerLoadSpeed.IsValid = true;
            toValidate.OverloadTorqueAtMaxLoadSpeed.IsValid = true;
            toValidate.OverloadPowerAtMaxLoadSpeed.IsValid = true;

            // With OnlyLoadPoints all nine field flags keep the true set above, so only the
            // additional load points can make the result false.
            if (toValidate.CharacteristicType == CharacteristicType.OnlyLoadPoints)
            {
                //Skip validation
            }
            else
            {
                // The order matters: overload minimums must be derived from the current base
                // values before ValidateOverloadValues uses them, and base maximums from the
                // overloads before the base value is range-checked below.
                UpdateOverloadValidationProperties(toValidate);
                UpdateBaseLoadValidationProperty(toValidate);
                ValidateOverloadValues(toValidate);

                // Base value validation depends on input type: Power or torque
                if (toValidate.LoadCharacteristicInputType == InputType.Power)
                {
                    // Only the field matching the input type is range-checked and the other is
                    // forced valid; if the input type is neither Power nor Torque, both keep the
                    // true set at the start.
                    toValidate.BaseLoadPower.IsValid = IsValid(toValidate.BaseLoadPower.Value,
                        toValidate.BaseLoadPower.ValidationProperty.MinValue, toValidate.BaseLoadPower.ValidationProperty.MaxValue);
                    toValidate.BaseLoadTorque.IsValid = true;
                }
                else if (toValidate.LoadCharacteristicInputType == InputType.Torque)
                {
                    toValidate.BaseLoadTorque.IsValid = IsValid(toValidate.BaseLoadTorque.Value,
                        toValidate.BaseLoadTorque.ValidationProperty.MinValue, toValidate.BaseLoadTorque.ValidationProperty.MaxValue);
                    toValidate.BaseLoadPower.IsValid = true;
                }

                //MinLoadSpeed validation
                if (toValidate.CharacteristicType == CharacteristicType.ConstantTorque || toValidate.CharacteristicType == CharacteristicType.ConstantPower)
                {
                    // ConstantTorque and ConstantPower skip the minimum speed check entirely.
                    toValidate.MinLoadSpeed.IsValid = true;
                }
                else
                {
                    // The last argument asks for the minimum to be checked against the corner
                    // speed as well as the maximum speed.
                    toValidate.MinLoadSpeed.IsValid = MinLoadSpeedIsValid(toValidate.MinLoadSpeed, toValidate.CornerLoadSpeed,
                    toValidate.MaxLoadSpeed, toValidate.CharacteristicType == CharacteristicType.ConstantTorque);
                }

                //CornerLoadSpeed validation
                if (toValidate.CharacteristicType != CharacteristicType.ConstantTorque)
                {
                    // These overrides also replace any false result ValidateOverloadValues
                    // produced for the two corner overloads.
                    toValidate.CornerLoadSpeed.IsValid = true; //set corner speed to valid since there is no corner speed
                    toValidate.OverloadTorqueAtCornerLoadSpeed.IsValid = true; //set overload torque corner speed to valid since there is no corner speed
                    toValidate.OverloadPowerAtCornerLoadSpeed.IsValid = true; //set overload power corner speed to valid since there is no corner speed
                }
                else
                {
                    // Only ConstantTorque has a corner speed, which must lie between the minimum
                    // and maximum speeds.
                    toValidate.CornerLoadSpeed.IsValid = CornerLoadSpeedIsValid(toValidate.MinLoadSpeed, toValidate.CornerLoadSpeed, toValidate.MaxLoadSpeed);
                }

                //MaxLoadSpeed validation
                toValidate.MaxLoadSpeed.IsValid = MaxLoadSpeedIsValid(toValidate.MinLoadSpeed, toValidate.CornerLoadSpeed, toValidate.MaxLoadSpeed,
                        toValidate.CharacteristicType == CharacteristicType.LinearTorque,
                        toValidate.CharacteristicType == CharacteristicType.ConstantTorque);
            }

            // This runs for every characteristic type; the last two flags tell it whether overload
            // power at max speed is editable and whether only load points are used.
            AdditionalLoadPointValidation.Validate(toValidate.AdditionalLoadPoints, toValidate.LoadCharacteristicInputType,
                toValidate.OverloadPowerAtMaxLoadSpeed.IsEditable, toValidate.CharacteristicType == CharacteristicType.OnlyLoadPoints);

            // All on an empty AdditionalLoadPoints collection returns true, so a characteristic
            // without extra points is judged on its own fields alone.
            toValidate.IsValid = toValidate.BaseLoadPower.IsValid
                      && toValidate.BaseLoadTorque.IsValid
                      && toValidate.MinLoadSpeed.IsValid
                      && toValidate.MaxLoadSpeed.IsValid
                      && toValidate.CornerLoadSpeed.IsValid
                      && toValidate.OverloadTorqueAtCornerLoadSpeed.IsValid
                      && toValidate.OverloadPowerAtCornerLoadSpeed.IsValid
                      && toValidate.OverloadTorqueAtMaxLoadSpeed.IsValid
                      && toValidate.OverloadPowerAtMaxLoadSpeed.IsValid
                      && toValidate.AdditionalLoadPoints.All(x => x.IsValid);
        }

        /// <summary>
        /// Writes the upper bound for the minimum speed into its ValidationProperty, then checks
        /// the value against its bounds and against the maximum speed and, when validateToCorner is
        /// set, the corner speed.
        /// </summary>
        private static bool MinLoadSpeedIsValid(NullablePinnableDouble minLoadSpeed, NullablePinnableDouble cornerLoadSpeed,
            NullablePinnableDouble maxLoadSpeed, bool validateToCorner)
        {
            bool result;

            //Setup min and max values
            if (validateToCorner)
            {
                // The bound falls back from corner speed to max speed to 60000; for example, with
                // no corner speed and a max of 1500 the bound becomes 1500.
                minLoadSpeed.ValidationProperty.MaxValue = cornerLoadSpeed.Value ?? maxLoadSpeed.Value ?? 60000;
            }
            else
            {
                minLoadSpeed.ValidationProperty.MaxValue = maxLoadSpeed.Value ?? 60000;
            }

            // A missing minimum speed is always invalid, so result is false whenever Value is
            // null.
            result = minLoadSpeed.Value.HasValue
                && IsValid(minLoadSpeed.Value, minLoadSpeed.ValidationProperty.MinValue, minLoadSpeed.ValidationProperty.MaxValue);

            //Validate against MaxLoadSpeed
            if (maxLoadSpeed.Value.HasValue)
            {
                // The && short-circuits when result is already false, so minLoadSpeed.Value.Value
                // is only read once the value is known to be present.
                result = result && Compare.Double.IsLowerOrEqual(minLoadSpeed.Value.Value, maxLoadSpeed.Value.Value);
            }
            //Validate against CornerLoadSpeed
            if (validateToCorner)
            {
                if (cornerLoadSpeed.Value.HasValue)
                {
                    // Same guard as above: the corner comparison only runs while result is still
                    // true, which requires a minimum speed.
                    result = result && Compare.Double.IsLowerOrEqual(minLoadSpeed.Value.Value, cornerLoadSpeed.Value.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Narrows the corner speed's allowed range to lie between the minimum and maximum speeds,
        /// then checks the value. It relies on CornerLoadSpeed.MinValue having a value.
        /// </summary>
        private static bool CornerLoadSpeedIsValid(NullablePinnableDouble minLoadSpeed, NullablePinnableDouble cornerLoadSpeed,
            NullablePinnableDouble maxLoadSpeed)
        {
            // The lower bound is the larger of the minimum speed (0 when missing) and the field's
            // own minimum; e.g. min speed 300 and own minimum 0 give 300.
            cornerLoadSpeed.ValidationProperty.MinValue = Math.Max(minLoadSpeed.Value ?? 0, cornerLoadSpeed.MinValue.Value);
            // With max speed 3000 the range in the example becomes [300, 3000], so a corner speed
            // of 1500 passes and 200 fails.
            cornerLoadSpeed.ValidationProperty.MaxValue = maxLoadSpeed.Value ?? 60000;

            bool result = cornerLoadSpeed.Value.HasValue && IsValid(cornerLoadSpeed.Value,
                            cornerLoadSpeed.ValidationProperty.MinValue, cornerLoadSpeed.ValidationProperty.MaxValue);

            // These explicit comparisons apply only when all three speeds are present.
            if (cornerLoadSpeed.Value.HasValue && minLoadSpeed.Value.HasValue && maxLoadSpeed.Value.HasValue)
            {
                result = result &&
                         Compare.Double.IsLowerOrEqual(cornerLoadSpeed.Value.Value, maxLoadSpeed.Value.Value) &&
                         Compare.Double.IsGreaterOrEqual(cornerLoadSpeed.Value.Value, minLoadSpeed.Value.Value);
            }

            return result;
        }

        /// <summary>
        /// Sets only the lower bound of the max speed's ValidationProperty; the upper bound keeps
        /// whatever value it already holds. validateToMin is used for LinearTorque and
        /// validateToCorner for ConstantTorque.
        /// </summary>
        private static bool MaxLoadSpeedIsValid(NullablePinnableDouble minLoadSpeed, NullablePinnableDouble cornerLoadSpeed,
             NullablePinnableDouble maxLoadSpeed, bool validateToMin, bool validateToCorner)
        {
            // Floor applied to the lower bound in every case, whatever the speeds are.
            const double Min = 0.012;

            //Setup min and max values
            maxLoadSpeed.ValidationProperty.MinValue = Min;
            if (validateToCorner)
            {
                // The chain prefers the corner speed, then the minimum speed, then the floor.
                maxLoadSpeed.ValidationProperty.MinValue = cornerLoadSpeed.Value ?? minLoadSpeed.Value ?? Min;
            }
            if (validateToMin)
            {
                // This runs after the corner step, so if both flags were set the minimum speed
                // would win.
                maxLoadSpeed.ValidationProperty.MinValue = minLoadSpeed.Value ?? Min;
            }

            // Clamping keeps the bound at the floor; e.g. a minimum speed of 0 under LinearTorque
            // gives a lower bound of 0.012, not 0.
            if (Compare.Double.IsLower(maxLoadSpeed.ValidationProperty.MinValue, Min))
            {
                maxLoadSpeed.ValidationProperty.MinValue = Min;
            }

            // A missing max speed makes result false here, which also stops the later comparisons
            // from reading maxLoadSpeed.Value.Value through the short-circuiting &&.
            bool result = maxLoadSpeed.Value.HasValue && IsValid(maxLoadSpeed.Value, maxLoadSpeed.ValidationProperty.MinValue, maxLoadSpeed.ValidationProperty.MaxValue);

            //Validate against MinLoadSpeed
            if (validateToMin)
            {
                if (minLoadSpeed.Value.HasValue)
                {
                    // For LinearTorque with a min of 100 and a max of 50, this comparison (and the
                    // bound above) makes the max speed invalid.
                    result = result && Compare.Double.IsLowerOrEqual(minLoadSpeed.Value.Value, maxLoadSpeed.Value.Value);
                }
            }

            //Validate against CornerLoadSpeed
            if (validateToCorner)
            {
                if (cornerLoadSpeed.Value.HasValue)
                {
                    // Under ConstantTorque the max speed may not be below the corner speed.
                    result = result && Compare.Double.IsLowerOrEqual(cornerLoadSpeed.Value.Value, maxLoadSpeed.Value.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Caps the base power and base torque bounds so each base value stays below its overload
        /// by the margin GetDelta returns for that overload.
        /// </summary>
        private static void UpdateBaseLoadValidationProperty(LoadCharacteristicData toValidate)
        {
            // With no overload entered at all, both caps fall back to the fields' own maximums and
            // the rest is skipped.
            if (toValidate.OverloadTorqueAtCornerLoadSpeed.Value == null && toValidate.OverloadTorqueAtMaxLoadSpeed.Value == null &&
                toValidate.OverloadPowerAtCornerLoadSpeed.Value == null && toValidate.OverloadPowerAtMaxLoadSpeed.Value == null)
            {
                // This also undoes any tighter cap an earlier call left in the ValidationProperty.
                toValidate.BaseLoadPower.ValidationProperty.MaxValue = toValidate.BaseLoadPower.MaxValue.Value;
                toValidate.BaseLoadTorque.ValidationProperty.MaxValue = toValidate.BaseLoadTorque.MaxValue.Value;
                return;
            }

            // The corner overload is preferred only for ConstantTorque; otherwise, or when it is
            // empty, the max-speed overload sets the cap.
            if (toValidate.OverloadPowerAtCornerLoadSpeed.Value != null &&
                toValidate.CharacteristicType == CharacteristicType.ConstantTorque)
            {
                var cornerLoadSpeedOverloadPowerDelta = MotionProfileValidation.FreeValidations.GetDelta(toValidate.OverloadPowerAtCornerLoadSpeed.Value.Value);
                // Math.Min keeps the field's own maximum as a hard limit; e.g. an own maximum of
                // 50 and an overload of 40 give a cap of 40 minus its delta.
                toValidate.BaseLoadPower.ValidationProperty.MaxValue = Math.Min(toValidate.BaseLoadPower.MaxValue.Value,
                    toValidate.OverloadPowerAtCornerLoadSpeed.Value.Value - cornerLoadSpeedOverloadPowerDelta);
            }
            else if (toValidate.OverloadPowerAtMaxLoadSpeed.Value != null)
            {
                var maxLoadSpeedOverloadPowerDelta = MotionProfileValidation.FreeValidations.GetDelta(toValidate.OverloadPowerAtMaxLoadSpeed.Value.Value);
                // If neither power overload is set but a torque overload is, neither branch runs
                // and the power cap keeps its previous value.
                toValidate.BaseLoadPower.ValidationProperty.MaxValue = Math.Min(toValidate.BaseLoadPower.MaxValue.Value,
                    toValidate.OverloadPowerAtMaxLoadSpeed.Value.Value - maxLoadSpeedOverloadPowerDelta);
            }

            // Torque follows the same rule as power: corner overload for ConstantTorque, otherwise
            // the max-speed overload.
            if (toValidate.OverloadTorqueAtCornerLoadSpeed.Value != null &&
                toValidate.CharacteristicType == CharacteristicType.ConstantTorque)
            {
                var cornerLoadSpeedOverloadTorqueDelta = MotionProfileValidation.FreeValidations.GetDelta(toValidate.OverloadTorqueAtCornerLoadSpeed.Value.Value);
                toValidate.BaseLoadTorque.ValidationProperty.MaxValue = Math.Min(toValidate.BaseLoadTorque.MaxValue.Value,
                    toValidate.OverloadTorqueAtCornerLoadSpeed.Value.Value - cornerLoadSpeedOverloadTorqueDelta);
            }
            else if (toValidate.OverloadTorqueAtMaxLoadSpeed.Value.HasValue)
            {
                var maxLoadSpeedOverloadTorqueDelta = MotionProfileValidation.FreeValidations.GetDelta(toValidate.OverloadTorqueAtMaxLoadSpeed.Value.Value);
                // As with power, the torque cap is left unchanged when no torque overload applies.
                toValidate.BaseLoadTorque.ValidationProperty.MaxValue = Math.Min(toValidate.BaseLoadTorque.MaxValue.Value,
                    toValidate.OverloadTorqueAtMaxLoadSpeed.Value.Value - maxLoadSpeedOverloadTorqueDelta);
            }


        }

        /// <summary>
        /// Sets the lower bound of each of the four overloads from the base values plus GetDelta's
        /// margin, so an overload has to exceed its base.
        /// </summary>
        private static void UpdateOverloadValidationProperties(LoadCharacteristicData toValidate)
        {
            // A null base torque yields null here, which lets the fallback below use the
            // overload's own minimum.
            var baseLoadTorqueMinValidationPropertyValue = toValidate.BaseLoadTorque.Value == null ? (double?)null : toValidate.BaseLoadTorque.Value.Value +
                MotionProfileValidation.FreeValidations.GetDelta(toValidate.BaseLoadTorque.Value.Value);
            var baseLoadPowerMinValidationPropertyValue = toValidate.BaseLoadPower.Value == null ? (double?)null : toValidate.BaseLoadPower.Value.Value +
                MotionProfileValidation.FreeValidations.GetDelta(toValidate.BaseLoadPower.Value.Value);

            // The corner overloads are bounded by the base values directly, because the base is
            // given at the corner speed.
            toValidate.OverloadTorqueAtCornerLoadSpeed.ValidationProperty.MinValue = baseLoadTorqueMinValidationPropertyValue ?? toValidate.OverloadTorqueAtCornerLoadSpeed.MinValue.Value;
            toValidate.OverloadPowerAtCornerLoadSpeed.ValidationProperty.MinValue = baseLoadPowerMinValidationPropertyValue ?? toValidate.OverloadPowerAtCornerLoadSpeed.MinValue.Value;

            // At max speed the base is recomputed: under ConstantTorque torque falls with speed,
            // and power is derived from that torque rather than taken from BaseLoadPower.
            var baseTorqueAtMaxLoadSpeed = GetBaseTorqueAtMaxLoadSpeed(toValidate);
            var basePowerAtMaxLoadSpeed = GetBasePowerAtMaxLoadSpeed(toValidate);
            var baseTorqueAtMaxLoadSpeedMinValidationPropertyValue = baseTorqueAtMaxLoadSpeed == null ? (double?)null : baseTorqueAtMaxLoadSpeed.Value +
                MotionProfileValidation.FreeValidations.GetDelta(baseTorqueAtMaxLoadSpeed.Value);
            var basePowerAtMaxLoadSpeedMinValidationPropertyValue = basePowerAtMaxLoadSpeed == null ? (double?)null : basePowerAtMaxLoadSpeed.Value +
                MotionProfileValidation.FreeValidations.GetDelta(basePowerAtMaxLoadSpeed.Value);

            // The fallback chain is the derived value plus delta, then the raw base value, then
            // the overload's own minimum.
            toValidate.OverloadTorqueAtMaxLoadSpeed.ValidationProperty.MinValue = baseTorqueAtMaxLoadSpeedMinValidationPropertyValue ??
                toValidate.BaseLoadTorque.Value ?? toValidate.OverloadTorqueAtMaxLoadSpeed.MinValue.Value;
            // The derived power is null only when the derived torque is null, so BaseLoadPower is
            // used only in that case.
            toValidate.OverloadPowerAtMaxLoadSpeed.ValidationProperty.MinValue = basePowerAtMaxLoadSpeedMinValidationPropertyValue ??
                toValidate.BaseLoadPower.Value ?? toValidate.OverloadPowerAtMaxLoadSpeed.MinValue.Value;
        }

        /// <summary>
        /// Range-checks each overload that is editable and filled; empty or read-only overloads
        /// count as valid.
        /// </summary>
        private static void ValidateOverloadValues(LoadCharacteristicData toValidate)
        {
            // && binds tighter than ?:, so the condition is (IsEditable && HasValue), and only
            // then is the range checked.
            toValidate.OverloadTorqueAtCornerLoadSpeed.IsValid = toValidate.OverloadTorqueAtCornerLoadSpeed.IsEditable &&
                toValidate.OverloadTorqueAtCornerLoadSpeed.Value.HasValue ? IsValid(toValidate.OverloadTorqueAtCornerLoadSpeed) : true;
            toValidate.OverloadPowerAtCornerLoadSpeed.IsValid = toValidate.OverloadPowerAtCornerLoadSpeed.IsEditable &&
                toValidate.OverloadPowerAtCornerLoadSpeed.Value.HasValue ? IsValid(toValidate.OverloadPowerAtCornerLoadSpeed) : true;
            toValidate.OverloadTorqueAtMaxLoadSpeed.IsValid = toValidate.OverloadTorqueAtMaxLoadSpeed.IsEditable &&
                toValidate.OverloadTorqueAtMaxLoadSpeed.Value.HasValue ? IsValid(toValidate.OverloadTorqueAtMaxLoadSpeed) : true;
            toValidate.OverloadPowerAtMaxLoadSpeed.IsValid = toValidate.OverloadPowerAtMaxLoadSpeed.IsEditable &&
                toValidate.OverloadPowerAtMaxLoadSpeed.Value.HasValue ? IsValid(toValidate.OverloadPowerAtMaxLoadSpeed) : true;

            // Under ConstantTorque the corner and max-speed overloads of the same quantity must be
            // filled together or both left empty.
            if (toValidate.CharacteristicType == CharacteristicType.ConstantTorque)
            {
                if (toValidate.OverloadTorqueAtCornerLoadSpeed.Value == null && toValidate.OverloadTorqueAtCornerLoadSpeed.IsEditable)
                {
                    if (toValidate.OverloadTorqueAtMaxLoadSpeed.Value != null) //both "at corner" and "at max" overloads are editable so "at corner" is not valid if "at max" is filled
                    {
                        toValidate.OverloadTorqueAtCornerLoadSpeed.IsValid = false;
                    }
                }
                if (toValidate.OverloadPowerAtCornerLoadSpeed.Value == null && toValidate.OverloadPowerAtCornerLoadSpeed.IsEditable)
                {
                    if (toValidate.OverloadPowerAtMaxLoadSpeed.Value != null) //both "at corner" and "at max" overloads are editable so "at corner" is not valid if "at max" is filled
                    {
                        toValidate.OverloadPowerAtCornerLoadSpeed.IsValid = false;
                    }
                }
                if (toValidate.OverloadTorqueAtMaxLoadSpeed.Value == null && toValidate.OverloadTorqueAtMaxLoadSpeed.IsEditable)
                {
                    if (toValidate.OverloadTorqueAtCornerLoadSpeed.Value != null) //both "at corner" and "at max" overloads are editable so "at max" is not valid if "at corner" is filled
                    {
                        toValidate.OverloadTorqueAtMaxLoadSpeed.IsValid = false;
                    }
                }
                if (toValidate.OverloadPowerAtMaxLoadSpeed.Value == null && toValidate.OverloadPowerAtMaxLoadSpeed.IsEditable)
                {
                    if (toValidate.OverloadPowerAtCornerLoadSpeed.Value != null) //both "at corner" and "at max" overloads are editable so "at max" is not valid if "at corner" is filled
                    {
                        toValidate.OverloadPowerAtMaxLoadSpeed.IsValid = false;
                    }
                }
            }
        }

        /// <summary>
        /// Checks a value against explicit bounds; any null argument makes it invalid. The default
        /// is a closed interval, so 5 passes [5, 10] but fails the open form.
        /// </summary>
        private static bool IsValid(double? baseValue, double? minValue, double? maxValue, bool isClosedInterval = true)
        {
            if (baseValue == null || minValue == null || maxValue == null)
            {
                return false;
            }

            if (!isClosedInterval)
            {
                return Compare.Double.IsGreater(baseValue.Value, minValue.Value) &&
                    Compare.Double.IsLower(baseValue.Value, maxValue.Value);
            }
            else
            {
                return Compare.Double.IsGreaterOrEqual(baseValue.Value, minValue.Value) &&
                    Compare.Double.IsLowerOrEqual(baseValue.Value, maxValue.Value);
            }
        }

        /// <summary>
        /// Checks a field against the intersection of its own limits and its ValidationProperty; a
        /// missing value, limit or an empty ValidationProperty makes it invalid.
        /// </summary>
        private static bool IsValid(NullablePinnableDouble prop, bool isClosedInterval = true)
        {
            if (prop.Value == null || prop.MinValue == null || prop.MaxValue == null || prop.ValidationProperty.IsEmpty)
            {
                return false;
            }

            // For example, own limits [0, 500] and validation bounds [120, 1000] give the range
            // [120, 500].
            double lower = Math.Max(prop.MinValue.Value, prop.ValidationProperty.MinValue);
            double upper = Math.Min(prop.MaxValue.Value, prop.ValidationProperty.MaxValue);

            if (!isClosedInterval)
            {
                return Compare.Double.IsGreater(prop.Value.Value, lower) &&
                    Compare.Double.IsLower(prop.Value.Value, upper);
            }
            else
            {
                return Compare.Double.IsGreaterOrEqual(prop.Value.Value, lower) &&
                    Compare.Double.IsLowerOrEqual(prop.Value.Value, upper);
            }
        }

        /// <summary>
        /// Base torque at the max speed; outside ConstantTorque it is simply the base torque.
        /// </summary>
        private static double? GetBaseTorqueAtMaxLoadSpeed(LoadCharacteristicData toValidate)
        {
            if (toValidate.CharacteristicType == CharacteristicType.ConstantTorque)
            {
                // The base torque is scaled by corner/max; e.g. 100 at corner 1000 and max 2000
                // gives 50, and any null operand makes the result null.
                var des = toValidate.BaseLoadTorque.Value * (toValidate.CornerLoadSpeed.Value / toValidate.MaxLoadSpeed.Value); //calculate base torque at max load speed from the base torque at corner load speed
                return des;
            }

            return toValidate.BaseLoadTorque.Value;
        }

        private static double? GetBasePowerAtMaxLoadSpeed(LoadCharacteristicData toValidate)
        {
            // A missing max speed is passed as 0, so a present torque then yields a power of 0
            // rather than null.
            return ConvertTorqueToPower(GetBaseTorqueAtMaxLoadSpeed(toValidate), toValidate.MaxLoadSpeed.Value ?? 0);
        }

        /// <summary>
        /// Returns null if either input is null; a speed of 0 gives 0.
        /// </summary>
        internal static double? ConvertTorqueToPower(double? torque, double? speed)
        {
            if (torque == null || speed == null)
            {
                return null;
            }

            // The same factor appears in ConvertPowerToTorque, so for a non-zero speed the two
            // conversions undo each other.
            return torque * (speed / 9549.29658551372);
        }

        internal static double? ConvertPowerToTorque(double? power, double? speed)
        {
            // A zero speed returns null instead of dividing by zero.
            if (power == null || speed == null || Compare.Double.IsEqual(speed.Value, 0))
            {
                return null;
            }

            // Multiplying by the factor over speed reverses ConvertTorqueToPower; converting a
            // torque to power and back at the same speed gives the original torque.
            return power * (9549.29658551372 / speed);
        }
    }
}
