/*
 * Works out the short-circuit current at which a feeder's protection device trips, as an ampere
 * value. Get picks one rule by the device's order number and the feeder's protection type, checked
 * in a fixed order, and otherwise falls back to the data provider's breaker lookup. A feeder with
 * no short-circuit device yields a null ampere value. The curve-based rules read the tripping
 * curve at time 0.4 through FusedCurveDataHelper.
 */
using System;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product
{
    public static class GetShortCircuitTripCurrent
    {
        public static ValueWithUnit Get(IFeederIec feeder, ICpdDataProvider dataProvider, CableDimensioningCurveDataArgs curve)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => dataProvider);
            ArgumentValidator.AssertNotNull(() => curve);

            if (feeder.ShortCircuitProtectionDevice is not null)
            {
                string mlfb = feeder.ShortCircuitProtectionDevice.OrderNumber;

                // The 3VA check runs before the fused check, so a 3VA order number is handled by
                // the 3VA rule whatever the protection type.
                if (CircuitBreakerProvider.IsCircuitBreaker3VA(mlfb))
                {
                    return GetShortCircuitRipCurrent_3VA(feeder, mlfb);
                }
                if (feeder.ProtectionType == Cyravex.Plugin.Product.LoadFeeder.ProtectionType.Fused)
                {
                    return GetShortCircuitTripCurrent_Fuses(curve);
                }
                if (CircuitBreakerProvider.IsCircuitBreaker5SY(feeder.ShortCircuitProtectionDevice?.OrderNumber))
                {
                    return GetShortCircuitTripCurrent_5SY(feeder, curve);
                }
                // These prefix tests are ordinal and case-sensitive, so a lowercase "5sv" falls
                // through to the provider lookup.
                if (mlfb.StartsWith("5SV", StringComparison.InvariantCulture) || mlfb.StartsWith("5SU", StringComparison.InvariantCulture))
                {
                    return GetShortCircuitTripCurrent_RCBO(feeder, curve);
                }

                return dataProvider.GetShortCircuitTrippingCurrentOfCircuitBreaker(mlfb, IecConstants.SHORT_CIRCUIT_TRIP_CURRENT_TOLERANCE);
            }
            else
            {
                return ValueWithUnit.CreateNull(Unit.Ampere);
            }
        }

        /// <summary>
        /// Passes the load's current, power and efficiency class and the 3VA pickup value to the
        /// breaker provider, with a fixed temperature argument of 40, then adds the trip-current
        /// tolerance.
        /// </summary>
        private static ValueWithUnit GetShortCircuitRipCurrent_3VA(IFeederIec feeder, string mlfb)
        {
            var load = feeder.AssociatedLoad;
            double pickup = CircuitBreakerProvider.GetPickupValue3VA(feeder);
            var efficiency = load.MotorEfficiencyClass;
            int overloadPower = load.Power.AsInt();
            double overloadCurrent = load.Current.AsDouble();
            //2308
            double tripCurrent = CircuitBreakerProvider.GetTripCurrentFor3VA(mlfb, overloadCurrent, pickup, overloadPower, efficiency, temperature: 40);
            // The tolerance is a percentage added on top; for example, a tolerance of 20 would
            // give a factor of 1.2.
            double tolerance = 1.0 + (IecConstants.SHORT_CIRCUIT_TRIP_CURRENT_TOLERANCE / 100.0);
            return ValueWithUnit.Create(tripCurrent * tolerance, Unit.Ampere);
        }

        private static ValueWithUnit GetShortCircuitTripCurrent_5SY(IFeederIec feeder, CableDimensioningCurveDataArgs curve)
        {
            double ratedCurrent = feeder.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice;
            return GetShortCircuitTripCurrentWithRatedCurrent(curve, ratedCurrent);
        }

        private static ValueWithUnit GetShortCircuitTripCurrent_RCBO(IFeederIec feeder, CableDimensioningCurveDataArgs curve)
        {
            double ratedCurrent = feeder.PowerSocketConfig.RatedCurrentRcbo;
            return GetShortCircuitTripCurrentWithRatedCurrent(curve, ratedCurrent);
        }

        /// <summary>
        /// Uses the overload that scales the interpolated curve value by the rated current; for
        /// example, a curve value of 5 at a 16 A rating gives 80 A. A null Curve, or no
        /// interpolated value, gives a null ampere value.
        /// </summary>
        private static ValueWithUnit GetShortCircuitTripCurrentWithRatedCurrent(CableDimensioningCurveDataArgs curve, double ratedCurrent)
        {
            var searchedTime = 0.4;
            var trippingCurrent = FusedCurveDataHelper.GetShortCircuitTripCurrentByInterpolation(ratedCurrent, curve.Tripping_oT.Curve, searchedTime);
            if (trippingCurrent is not null)// The value is in curve's y index, which is upper current, unit is A (absolute).
            {
                return ValueWithUnit.Create(trippingCurrent.Value, Unit.Ampere);
            }
            else
            {
                return ValueWithUnit.CreateNull(Unit.Ampere);
            }
        }

        private static ValueWithUnit GetShortCircuitTripCurrent_Fuses(CableDimensioningCurveDataArgs curve)
        {
            //For Resolving the discrete points to a contiuous function, fuses use interpolation to decreat the error
            var searchedTime = 0.4;
            // Unlike the 5SY and RCBO paths, the interpolated value is taken as an absolute
            // current and is not multiplied by a rated current.
            var trippingCurrent = FusedCurveDataHelper.GetShortCircuitTripCurrentByInterpolation(curve.Tripping_oT?.Curve, searchedTime);
            if (trippingCurrent is not null)// The value is in curve's y index, which is upper current, unit is A (absolute).
            {
                return ValueWithUnit.Create(trippingCurrent.Value, Unit.Ampere);
            }
            else
            {
                return ValueWithUnit.CreateNull(Unit.Ampere);
            }
        }
    }
}
