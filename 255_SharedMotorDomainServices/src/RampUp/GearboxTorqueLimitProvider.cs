/*
 * Gives the motor-side torque limit that a gearbox, and an optional adapter, impose at a given
 * input speed, and builds a curve of that limit up to the allowed input speed. The rated output
 * torque is carried back through the ratio and the efficiency, then through the adapter's
 * efficiency and torque cap.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.RampUp
{
    internal class GearboxTorqueLimitProvider : IGearboxTorqueLimitProvider
    {
        /// <summary>
        /// The number of speed intervals in the limit curve; the curve's capacity reserves two
        /// extra points.
        /// </summary>
        internal int CurvePointCount = 50;

        public GearboxTorqueLimitProvider(IGearBoxEtaProvider etaProvider, double ratio, GearBoxRating? rating,
            double continuousOutputTorque, double maxOutputTorque, double maxInputSpeed,
            double? maxAdapterInputTorque, double? maxAdapterInputSpeed, double? adapterEta)
        {
            EtaProvider = etaProvider;
            Ratio = ratio;
            Rating = rating;
            ContinuousOutputTorque = continuousOutputTorque;
            MaxOutputTorque = maxOutputTorque;
            MaxInputSpeed = maxInputSpeed;
            MaxAdapterInputTorque = maxAdapterInputTorque;
            MaxAdapterInputSpeed = maxAdapterInputSpeed;
            AdapterEta = adapterEta;
        }

        private IGearBoxEtaProvider EtaProvider { get; }
        private double Ratio { get; }
        private GearBoxRating? Rating { get; }
        private double ContinuousOutputTorque { get; }
        private double MaxOutputTorque { get; }
        private double MaxInputSpeed { get; }
        private double? MaxAdapterInputTorque { get; }
        private double? MaxAdapterInputSpeed { get; }
        private double? AdapterEta { get; }
 
        /// <summary>
        /// Efficiency is evaluated at the output speed. The fatigue-strength rating uses the
        /// maximum output torque; any other rating, or none, uses the continuous one. Example:
        /// continuous 100, ratio 10 and eta 0.9 give about 11.11; an adapter eta of 0.95 raises
        /// that to about 11.70, and an adapter cap of 10 returns 10.
        /// </summary>
        public double GetGearboxTorqueLimit(double inputSpeed)
        {
            var eta = EtaProvider.CalculateEta(inputSpeed / Ratio);

            var torqueLimit = (Rating == GearBoxRating.FatigueStrength ? MaxOutputTorque : ContinuousOutputTorque) / (Ratio * eta);
            if (AdapterEta.HasValue)
            {
                torqueLimit = torqueLimit / AdapterEta.Value;
            }
            
            if (MaxAdapterInputTorque.HasValue)
            {
                return System.Math.Min(torqueLimit, MaxAdapterInputTorque.Value);
            }
            else
            {
                return torqueLimit;
            }
        }
        
        public ICurve2DAccessor GetGearboxTorqueLimitCurve()
        {
            // The curve is bounded by the lower of the gearbox and adapter speed limits.
            var maxInputSpeed = MaxInputSpeed;
            if (MaxAdapterInputSpeed.HasValue)
            {
                maxInputSpeed = System.Math.Min(MaxAdapterInputSpeed.Value, maxInputSpeed);
            }

            var curveStep = maxInputSpeed / CurvePointCount;
            var result = new Curve2D(CurvePointCount + 2);
            var inputSpeed = 0.0;
            while (Double.IsLowerOrEqual(inputSpeed, maxInputSpeed))
            {
                result.AddPoint(inputSpeed, GetGearboxTorqueLimit(inputSpeed));
                inputSpeed += curveStep;
            }
            // A closing point at the maximum speed with zero torque drops the curve to zero at the
            // speed limit. It follows the last sample, which may lie at the same speed.
            result.AddPoint(maxInputSpeed, 0.0);
            return result;
        }
    }
}
