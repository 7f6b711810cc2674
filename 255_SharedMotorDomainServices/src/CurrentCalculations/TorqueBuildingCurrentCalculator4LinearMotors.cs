/*
 * Specialises the synchronous torque-building current calculator for linear motors. It builds the
 * torque-constant curve through the synchronous curve provider and replaces the iron-loss rule.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Siemens.Sizer.Significance.Compare;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.CurrentCalculations
{
    /// <summary>
    /// This class have to have no current dependency : dependency to torque only
    /// </summary>
    public class TorqueBuildingCurrentCalculator4LinearMotors : TorqueBuildingCurrentCalculator4SyncMotors
    {
        public TorqueBuildingCurrentCalculator4LinearMotors(ICurve2DAccessor torqueConstantCurve, double ratedSpeed, double? ironPowerLossInKWatt) : base(torqueConstantCurve, ratedSpeed, ironPowerLossInKWatt)
        {
        }

        public static ITorqueBuildingCurrentCalculator Create(CurrentCurveProviderForSyncMotorsInput curveInput, double ratedSpeed, double? ironPowerLossInKWatt)
        {
            // CreateTorqueConstantCurve returns null for invalid input, and that null goes to the
            // base constructor as the curve.
            var torqueBuildingCurrentCalculator = new TorqueBuildingCurrentCalculator4LinearMotors(CurrentCurveProviderForSyncMotors.CreateTorqueConstantCurve(curveInput), ratedSpeed, ironPowerLossInKWatt);

            return torqueBuildingCurrentCalculator;
        }

        protected override double CalculateIronLoss(double ratedSpeed, double ironPowerLoss, double loadSpeedAbsolute)
        {
            // Loss scales with speed up to ratedSpeed and stays constant above it. Loss 1.2,
            // ratedSpeed 600 and speed 300 give factor 0.5 and 1.2/600·0.5·60 = 0.06.
            var speedFactor = Double.IsLowerOrEqual(loadSpeedAbsolute, ratedSpeed) ? loadSpeedAbsolute / ratedSpeed : 1.0;
            return ironPowerLoss / ratedSpeed * speedFactor * 60;
        }
    }
}
