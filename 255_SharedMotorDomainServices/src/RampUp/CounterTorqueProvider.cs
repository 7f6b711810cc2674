/*
 * Gives the counter torque for a given speed: a constant torque plus, where the load
 * characteristic has a value for that speed, the load torque read from it. GetCounterTorque
 * answers one speed. GetCounterTorqueCurve samples it from zero to a maximum speed and adds
 * vertical steps where the load characteristic starts or ends inside that range. Both read only
 * the two values set at construction.
 */
using System;
using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.RampUp
{
    public class CounterTorqueProvider : ICounterTorqueProvider
    {
        public CounterTorqueProvider(double? counterTorque, ICurve2DAccessor loadCharacteristic)
        {
            CounterTorque = counterTorque;
            LoadCharacteristic = loadCharacteristic;
        }

        internal double? CounterTorque { get; }

        internal ICurve2DAccessor LoadCharacteristic { get; }

        /// <summary>
        /// The curve lookup receives both the raw speed and the speed rounded to three significant
        /// digits. A load torque that is found is added to the constant, with a missing constant
        /// counted as zero: constant 2 and load 5 give 7. Without a load value the constant is
        /// returned as it is, so the result is null only when neither source has a value.
        /// </summary>
        public double? GetCounterTorque(double speed)
        {
            double? loadTorque = null;
            if (LoadCharacteristic != null)
            {
                var significantSpeed = Siemens.Sizer.Significance.Significance.RoundToSigDigits(speed, 3);
                double resultTorque;
                if (LoadCharacteristic.TryGetYFromX(speed, significantSpeed.Item1, out resultTorque))
                {
                    loadTorque = resultTorque;
                }
            }

            if (loadTorque.HasValue)
            {
                return loadTorque + CounterTorque.GetValueOrDefault();
            }
            else
            {
                return CounterTorque;
            }
        }
        
        public ICurve2DAccessor GetCounterTorqueCurve(double maxSpeed)
        {
            if (CounterTorque.HasValue is false && LoadCharacteristic == null)
            {
                return null;
            }

            var counterTorqueCurve = new Curve2D();
            
            // 200 steps give up to 201 samples from 0 to maxSpeed.
            var curveStep = maxSpeed / 200;

            var exactPointRequired = false;
            var exactPointRequired2 = false;
            var minX = 0.0;
            var maxX = double.MaxValue;
            // When the load characteristic starts above zero or ends below maxSpeed, its edge
            // points are inserted exactly, so the curve jumps there between the constant alone and
            // the combined value.
            if (LoadCharacteristic != null)
            {
                minX = LoadCharacteristic.GetMinX();
                exactPointRequired = Siemens.Sizer.Significance.Compare.Double.IsGreater(minX, 0);
                maxX = LoadCharacteristic.GetMaxX();
                exactPointRequired2 = Siemens.Sizer.Significance.Compare.Double.IsLower(maxX, maxSpeed);
            }

            var currentX = 0.0;
            var lastPointX = 0.0;
            while (Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(currentX, maxSpeed))
            {
                // Runs once, on the first sample past minX and before that sample is added, so
                // points stay in ascending x order. It adds the constant alone at minX, unless the
                // last sample already lies there, and then the combined value.
                if (exactPointRequired && Siemens.Sizer.Significance.Compare.Double.IsGreater(currentX, minX))
                {
                    if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(minX, lastPointX))
                    {
                        counterTorqueCurve.AddPoint(minX, CounterTorque.GetValueOrDefault());
                    }
                    var counterTorque = GetCounterTorque(minX);
                    if (counterTorque.HasValue)
                    {
                        counterTorqueCurve.AddPoint(minX, counterTorque.Value);
                    }
                    exactPointRequired = false;
                }
                // This mirrors the start edge: the combined value at maxX comes first, unless the
                // last sample already lies there, then the constant alone, which drops the curve
                // for the rest of the range.
                if (exactPointRequired2 && Siemens.Sizer.Significance.Compare.Double.IsGreater(currentX, maxX))
                {
                    if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(maxX, lastPointX))
                    {
                        var counterTorque = GetCounterTorque(maxX);
                        if (counterTorque.HasValue)
                        {
                            counterTorqueCurve.AddPoint(maxX, counterTorque.Value);
                        }
                    }
                    counterTorqueCurve.AddPoint(maxX, CounterTorque.GetValueOrDefault());

                    exactPointRequired2 = false;
                }

                var counterTorque2 = GetCounterTorque(currentX);
                if (counterTorque2.HasValue)
                {
                    counterTorqueCurve.AddPoint(currentX, counterTorque2.Value);
                    lastPointX = currentX;
                }

                // A zero maxSpeed gives a zero step, so the loop stops after the single sample at
                // zero.
                if (curveStep <= 0)
                {
                    break;
                }
                currentX += curveStep;
            }

            // An empty result is reported as null, not as an empty curve.
            if (counterTorqueCurve.GetPointCount() > 0)
            {
                return counterTorqueCurve;
            }
            return null;
        }
    }
}
