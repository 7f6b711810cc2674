/*
 * Immutable result of the maximum possible workload check: the peak load point, the max-curve
 * point there, both utilizations and the validation outcome. It also exposes two availability
 * values derived from those fields.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    // represents the result of the "CheckOpPointReactionForMaximumPossibleWorkLoad"
    internal readonly struct MaxPossibleWorkLoadCheckResults
    {
        public MaxPossibleWorkLoadCheckResults(CurvePoint2D peakLoadPoint, 
            CurvePoint2D maxCurvePointAtPeakLoadPoint, 
            Utilization utilizationOfMaxPossibleTorque,
            double? utilizationAtPeakLoadPoint,  
            ValidationResult okTorqueMaxUtilization)
        {
            PeakLoadPoint = peakLoadPoint;
            MaxCurvePointAtPeakLoadPoint = maxCurvePointAtPeakLoadPoint;
            UtilizationOfMaxPossibleTorque = utilizationOfMaxPossibleTorque;
            UtilizationAtPeakLoadPoint = utilizationAtPeakLoadPoint;
            OkTorqueMaxUtilization = okTorqueMaxUtilization;
        }

        /// <summary>
        /// Scales back from a utilization in percent to the torque that would be available at 100
        /// %. For example, torque 50 at 80 % utilization gives 50 * 100 / 80 = 62.5.
        /// </summary>
        public double? MaxPossibleTorqueAvailable => UtilizationOfMaxPossibleTorque.TorqueAtMaxUtilization * 100 / UtilizationOfMaxPossibleTorque.MaxUtilization;
        
        /// <summary>
        /// Null when either the peak point or its utilization is null. For example, Y of 30 at 60 %
        /// gives 30 * 100 / 60 = 50. A utilization of zero produces an infinite or NaN double, not
        /// an exception.
        /// </summary>
        public double? PeakLoadAvailable => PeakLoadPoint?.Y * 100 / UtilizationAtPeakLoadPoint;

        public CurvePoint2D PeakLoadPoint { get; }
        public CurvePoint2D MaxCurvePointAtPeakLoadPoint { get; }
        public Utilization UtilizationOfMaxPossibleTorque { get; }
        public double? UtilizationAtPeakLoadPoint { get; }
        public ValidationResult OkTorqueMaxUtilization { get; }
    }
}
