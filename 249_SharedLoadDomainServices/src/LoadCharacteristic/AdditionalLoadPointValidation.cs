using System;
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainServices.MotionProfile;
using MotionProfileValidation = Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;

namespace Shared.Load.DomainServices.LoadCharacteristic;

// Special validator, that doesn't use the standard interface type used by the info function
// Relative calculations between the values force a special validation
// The validator is not stateless, _isOverLoadPower and _inputType are fields. The caller has to set their values first, then validate
// In this case the encapsulation task is implemented to be also a little bit validator, which is not very good but acceptable in this case
internal static class AdditionalLoadPointValidation
{
    private static InputType _inputType;

    private static bool _isOverLoadPower;

    internal static void Validate(this AdditionalLoadPointList loadPoints, InputType inputType, bool isOverloadPower, bool isOnlyLoadPoints)
    {
        if (loadPoints is null || !loadPoints.Any())
        {
            return;
        }

        // These static fields are read by CalculateMissingTorqueOrPowerValues, so they must be set
        // before the loop runs. Every call overwrites them for all later callers.
        _inputType = inputType;
        _isOverLoadPower = isOverloadPower;

        // Empty points are skipped here, so nothing is derived for them and their limits are not
        // narrowed.
        foreach (AdditionalLoadPoint loadPoint in loadPoints.Where(x => !x.IsEmpty))
        {
            CalculateMissingTorqueOrPowerValues(loadPoint);
            Validate(loadPoint, isOverloadPower);
        }

        // reset Is.. properties for load point without any input
        foreach (AdditionalLoadPoint loadPoint in loadPoints.Where(x => x.IsEmpty))
        {
            loadPoint.BaseLoadTorque.IsValid = true;
            loadPoint.OverloadTorque.IsValid = true;
            loadPoint.BaseLoadPower.IsValid = true;
            loadPoint.OverloadPower.IsValid = true;

            //base  load point have MaxValue that is more whahut then base platform max speed
            //so we need exclude speed from validation (for empty enpoints)
            loadPoint.LoadSpeed.IsValid = true;
            loadPoint.IsValid = true;
        }

        // only information for 1st empty load point, otherwise the base load will shown too
        AdditionalLoadPoint firstLp = loadPoints.First();
        // Only the first point is flagged, and only when it is empty, so just one message appears
        // instead of also showing the base load.
        if (isOnlyLoadPoints && firstLp.IsEmpty)
        {
            firstLp.IsValid = false;
        }
    }

    // baseLoadTorque | baseLoadPower
    private static void CalculateMissingTorqueOrPowerValues(AdditionalLoadPoint toValidate)
    {
        //////////////Copy
        NullablePinnableDouble speed = toValidate.LoadSpeed;
        NullablePinnableDouble torque = toValidate.BaseLoadTorque;
        NullablePinnableDouble power = toValidate.BaseLoadPower;
        /////////////

        if (_inputType == InputType.Torque)
        {
            // Base load follows the input type: the value that was entered stays, and the other
            // one is recomputed from speed.
            power.Value = LoadCharacteristicDataValidation.ConvertTorqueToPower(torque.Value, speed.Value);
        }
        else if (_inputType == InputType.Power)
        {
            torque.Value = LoadCharacteristicDataValidation.ConvertPowerToTorque(power.Value, speed.Value);
        }

        //////////////Copy
        torque = toValidate.OverloadTorque;
        power = toValidate.OverloadPower;
        //////////////////////

        if (_isOverLoadPower && power.Value is null)
        {
            torque.Value = null;
            return;
        }

        if (!_isOverLoadPower && torque.Value is null)
        {
            power.Value = null;
            return;
        }

        //////////////Copy
        if (torque.Value is not null && speed.Value is not null && !_isOverLoadPower)
        {
            power.Value = LoadCharacteristicDataValidation.ConvertTorqueToPower(torque.Value, speed.Value);
        }

        //////////////Copy
        if (power.Value is not null && speed.Value is not null && _isOverLoadPower)
        {
            torque.Value = LoadCharacteristicDataValidation.ConvertPowerToTorque(power.Value, speed.Value);
        }
    }

    private static void Validate(AdditionalLoadPoint loadPoint, bool isOverLoadPower)
    {
        if (_inputType == InputType.Power)
        {
            // Only the entered quantity is range-checked, and the derived one is marked valid so
            // it raises no separate message.
            ValidateBaseLoad(loadPoint.BaseLoadPower, loadPoint.OverloadPower, loadPoint.LoadSpeed);
            loadPoint.BaseLoadTorque.IsValid = true;
        }
        else
        {
            ValidateBaseLoad(loadPoint.BaseLoadTorque, loadPoint.OverloadTorque, loadPoint.LoadSpeed);
            loadPoint.BaseLoadPower.IsValid = true;
        }

        if (isOverLoadPower)
        {
            ValidateOverLoad(loadPoint.BaseLoadPower, loadPoint.OverloadPower);
            loadPoint.OverloadTorque.IsValid = true;
        }
        else
        {
            ValidateOverLoad(loadPoint.BaseLoadTorque, loadPoint.OverloadTorque);
            loadPoint.OverloadPower.IsValid = true;
        }

        // The allowed speed range is the overlap of the point's own limits and the validation
        // property limits. A missing speed is always invalid.
        loadPoint.LoadSpeed.IsValid = !loadPoint.IsEmpty && (loadPoint.LoadSpeed.Value.HasValue
                                                             && Compare.Double.IsGreaterOrEqual(loadPoint.LoadSpeed.Value.Value, Math.Max(loadPoint.LoadSpeed.MinValue ?? loadPoint.LoadSpeed.ValidationProperty.MinValue, loadPoint.LoadSpeed.ValidationProperty.MinValue))
                                                             && Compare.Double.IsLowerOrEqual(loadPoint.LoadSpeed.Value.Value, Math.Min(loadPoint.LoadSpeed.MaxValue ?? loadPoint.LoadSpeed.ValidationProperty.MaxValue, loadPoint.LoadSpeed.ValidationProperty.MaxValue)));

        //reset is valid on all empty lp, speed can be set without have second value
        //and we show message by speed, and not from load points
        loadPoint.IsValid = loadPoint.IsEmpty
                            || (loadPoint.BaseLoadTorque.IsValid && loadPoint.OverloadTorque.IsValid && loadPoint.BaseLoadPower.IsValid && loadPoint.OverloadPower.IsValid && loadPoint.LoadSpeed.IsValid);
    }

    // depending on actual value, min and max speed, and current overload torque
    // have influency to baseLoad/power and maybe others like baseLoad/Power min/max etc.
    private static void ValidateBaseLoad(NullablePinnableDouble baseLoad, NullablePinnableDouble overload, NullablePinnableDouble speed)
    {
        // A base load counts as valid if it is null, within its own limits (falling back to the
        // property limits), or if speed is missing.
        baseLoad.IsValid = baseLoad.Value is null || (Compare.Double.IsGreaterOrEqual(baseLoad.Value.Value, baseLoad.MinValue ?? baseLoad.ValidationProperty.MinValue)
                                                      && Compare.Double.IsLowerOrEqual(baseLoad.Value.Value, baseLoad.MaxValue ?? baseLoad.ValidationProperty.MaxValue))
                                                     || speed.Value is null;
        // At least one of base load or overload must be present for the base load to stay valid.
        baseLoad.IsValid = baseLoad.IsValid && (baseLoad.Value is not null || overload.Value is not null);

        if (overload.Value is not null)
        {
            // The upper limit is pulled down to the overload minus a delta, so the base load stays
            // below the overload. For example, with an overload of 100 and a delta of 1, the
            // maximum becomes 99.
            baseLoad.ValidationProperty.MaxValue = overload.Value.Value - MotionProfileValidation.FreeValidations.GetDelta(overload.Value.Value);
            baseLoad.IsValid = baseLoad.IsValid && Compare.Double.IsLowerOrEqual(baseLoad.Value.GetValueOrDefault(), baseLoad.ValidationProperty.MaxValue);
        }
        else
        {
            // With no overload, the point's own maximum is restored. MaxValue must be set here, or
            // .Value throws InvalidOperationException.
            baseLoad.ValidationProperty.MaxValue = baseLoad.MaxValue.Value;
        }
    }

    // depending on actual value, min and max speed, and current baseload torque
    // have influency to overload and maybe others like overload Min/Max etc.
    private static void ValidateOverLoad(NullablePinnableDouble baseLoad, NullablePinnableDouble overload)
    {
        if (overload.Value is not null)
        {
            if (baseLoad.Value is null)
            {
                // With no base load, the lower limit falls back to the overload's own minimum.
                overload.ValidationProperty.MinValue = overload.MinValue.Value;
            }

            overload.IsValid = Compare.Double.IsGreaterOrEqual(overload.Value.Value, Math.Max(overload.MinValue ?? overload.ValidationProperty.MinValue, baseLoad.ValidationProperty.MinValue))
                               && Compare.Double.IsLowerOrEqual(overload.Value.Value, overload.MaxValue ?? overload.ValidationProperty.MaxValue);
        }

        overload.IsValid = (overload.Value is null || overload.IsValid) && baseLoad.IsValid && (baseLoad.Value is not null || overload.Value is not null);

        if (baseLoad.Value is not null)
        {
            // The lower limit is raised to the base load plus a delta, so the overload stays above
            // the base load. This mirrors ValidateBaseLoad, which must run first.
            overload.ValidationProperty.MinValue = baseLoad.Value.Value + MotionProfileValidation.FreeValidations.GetDelta(baseLoad.Value.Value);
            // A missing overload is accepted once a base load exists.
            overload.IsValid = overload.Value is null || (overload.IsValid && Compare.Double.IsGreaterOrEqual(overload.Value.Value, overload.ValidationProperty.MinValue));
        }
        else
        {
            overload.ValidationProperty.MinValue = overload.MinValue.Value;
        }
    }
}
