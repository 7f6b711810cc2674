/*
 * Prepares a load characteristic in place before use. It fills in torque or power values that can
 * be derived from the other at a given speed, runs LoadCharacteristicDataValidation.Validate, then
 * assigns a significance to each torque and power property that holds a value. Empty data passes
 * through untouched. The three steps run in that order, so validation and significance setting
 * both see the derived values rather than the raw input.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.LoadCharacteristic
{
    public static class LoadCharacteristicValidator
    {
        /// <summary>
        /// Mutates and returns the same instance it receives; nothing is copied.
        /// </summary>
        public static LoadCharacteristicData ValidateLoadCharacteristicData(LoadCharacteristicData toValidate)
        {
            if (!toValidate.IsEmpty)
            {
                CalculateMissingTorqueOrPowerValues(toValidate);

                LoadCharacteristicDataValidation.Validate(toValidate);

                SetSignificances(toValidate);
            }

            return toValidate;
        }

        /// <summary>
        /// Speed values are not touched here. The curve's torque and power properties are skipped
        /// for OnlyLoadPoints, while additional load points are handled for every type. Properties
        /// without a value keep their current significance.
        /// </summary>
        private static void SetSignificances(LoadCharacteristicData toValidate)
        {
            SZDouble szDouble = default(SZDouble);

            if (toValidate.CharacteristicType != CharacteristicType.OnlyLoadPoints)
            {
                if (toValidate.BaseLoadTorque.Value is { } value)
                {
                    // The SZDouble conversion supplies the SigDigits count used to decide the
                    // significance.
                    szDouble = (SZDouble)value;
                    SetNecessarySignificanceToProperty(toValidate.BaseLoadTorque, szDouble);
                }
                if (toValidate.BaseLoadPower.Value is { } value2)
                {
                    szDouble = (SZDouble)value2;
                    SetNecessarySignificanceToProperty(toValidate.BaseLoadPower, szDouble);
                }
                if (toValidate.OverloadTorqueAtCornerLoadSpeed.Value is { } value3)
                {
                    szDouble = (SZDouble)value3;
                    SetNecessarySignificanceToProperty(toValidate.OverloadTorqueAtCornerLoadSpeed, szDouble);
                }
                if (toValidate.OverloadPowerAtCornerLoadSpeed.Value is { } value4)
                {
                    szDouble = (SZDouble)value4;
                    SetNecessarySignificanceToProperty(toValidate.OverloadPowerAtCornerLoadSpeed, szDouble);
                }
                if (toValidate.OverloadTorqueAtMaxLoadSpeed.Value is { } value5)
                {
                    szDouble = (SZDouble)value5;
                    SetNecessarySignificanceToProperty(toValidate.OverloadTorqueAtMaxLoadSpeed, szDouble);
                }
                if (toValidate.OverloadPowerAtMaxLoadSpeed.Value is { } value6)
                {
                    szDouble = (SZDouble)value6;
                    SetNecessarySignificanceToProperty(toValidate.OverloadPowerAtMaxLoadSpeed, szDouble);
                }
            }

            foreach (AdditionalLoadPoint additionalLoadPoint in toValidate.AdditionalLoadPoints)
            {
                if (additionalLoadPoint.BaseLoadTorque.Value is { } value7)
                {
                    szDouble = (SZDouble)value7;
                    SetNecessarySignificanceToProperty(additionalLoadPoint.BaseLoadTorque, szDouble);
                }
                if (additionalLoadPoint.OverloadTorque.Value is { } value8)
                {
                    szDouble = (SZDouble)value8;
                    SetNecessarySignificanceToProperty(additionalLoadPoint.OverloadTorque, szDouble);
                }
                if (additionalLoadPoint.BaseLoadPower.Value is { } value9)
                {
                    szDouble = (SZDouble)value9;
                    SetNecessarySignificanceToProperty(additionalLoadPoint.BaseLoadPower, szDouble);
                }
                if (additionalLoadPoint.OverloadPower.Value is { } value10)
                {
                    szDouble = (SZDouble)value10;
                    SetNecessarySignificanceToProperty(additionalLoadPoint.OverloadPower, szDouble);
                }
            }
        }

        /// <summary>
        /// Exactly one of the two calls acts, since one requires IsEditable and the other its
        /// negation.
        /// </summary>
        private static void SetNecessarySignificanceToProperty(NullablePinnableDouble property, SZDouble szDoubleProperty)
        {
            SetMinSignificanceIfNecessary(property, szDoubleProperty);
            SetMaxSignificanceToUneditedProperty(property);
        }

        private static void SetMinSignificanceIfNecessary(NullablePinnableDouble property, SZDouble szDoubleProperty)
        {
            if (property.IsEditable)
            {
                // Editable values keep their own digit count but never fewer than 3: SigDigits 5
                // gives 5, SigDigits 2 gives 3.
                property.Significance = (szDoubleProperty.SigDigits > 3) ? szDoubleProperty.SigDigits : (byte)3;
            }
        }

        private static void SetMaxSignificanceToUneditedProperty(NullablePinnableDouble property)
        {
            if (!property.IsEditable)
            {
                // Non-editable values are fixed at 3 regardless of their digit count.
                property.Significance = 3;
            }
        }

        private static void CalculateMissingTorqueOrPowerValues(LoadCharacteristicData toValidate)
        {
            // OnlyLoadPoints has no curve, so there is nothing to derive.
            if (toValidate.CharacteristicType == CharacteristicType.OnlyLoadPoints)
            {
                return;
            }

            // The base pair is converted at CornerLoadSpeed for ConstantPower and at MaxLoadSpeed
            // for every other type.
            var speed = toValidate.CharacteristicType == CharacteristicType.ConstantPower ? toValidate.CornerLoadSpeed.Value : toValidate.MaxLoadSpeed.Value;
            var torque = toValidate.BaseLoadTorque;
            var power = toValidate.BaseLoadPower;

            // The input type decides the direction: Power input recomputes torque, Torque input
            // recomputes power, and any other input type leaves both base values as they are.
            if (toValidate.LoadCharacteristicInputType == InputType.Power)
            {
                torque.Value = LoadCharacteristicDataValidation.ConvertPowerToTorque(power.Value, speed);
            }
            else if (toValidate.LoadCharacteristicInputType == InputType.Torque)
            {
                power.Value = LoadCharacteristicDataValidation.ConvertTorqueToPower(torque.Value, speed);
            }

            // The corner-speed overload pair is recomputed for every curve type, not only
            // ConstantPower.
            torque = toValidate.OverloadTorqueAtCornerLoadSpeed;
            power = toValidate.OverloadPowerAtCornerLoadSpeed;
            speed = toValidate.CornerLoadSpeed.Value;
            if (torque.IsEditable)
            {
                power.Value = LoadCharacteristicDataValidation.ConvertTorqueToPower(torque.Value, speed);
            }
            // If both torque and power are editable, power was just derived from torque, so this
            // converts that result back to torque; the editable flags select the direction for
            // each pair.
            if (power.IsEditable)
            {
                torque.Value = LoadCharacteristicDataValidation.ConvertPowerToTorque(power.Value, speed);
            }

            torque = toValidate.OverloadTorqueAtMaxLoadSpeed;
            power = toValidate.OverloadPowerAtMaxLoadSpeed;
            // Same pattern at MaxLoadSpeed for the overload pair at the end of the curve.
            speed = toValidate.MaxLoadSpeed.Value;
            if (torque.IsEditable)
            {
                power.Value = LoadCharacteristicDataValidation.ConvertTorqueToPower(torque.Value, speed);
            }
            if (power.IsEditable)
            {
                torque.Value = LoadCharacteristicDataValidation.ConvertPowerToTorque(power.Value, speed);
            }
        }
    }
}
