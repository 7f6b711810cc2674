/*
 * Carries the outcome of a Hydra calculation: seven optional numeric results covering bearing
 * lifetimes, mechanical and thermal utilization and oil temperatures, plus five ValidationResult
 * verdicts, all set once in the constructor. Any numeric result may be null; Equals passes the
 * nullable values to Compare.Double.IsEqual and compares each verdict with !=. GetHashCode folds
 * all twelve properties in declaration order with a multiply-and-add scheme rather than the
 * HashCode struct used by the other Hydra types.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.GearedMotor.Hydra
{
    public class HydraResult : EqualityComparerBase<HydraResult>
    {
        public double? BearingLifetime { get; }

        public double? BearingLifetimeOutputShaft { get; }

        public double? GearboxMechanicalUtilization { get; }

        public double? MechanicalUtilizationOutputShaft { get; }

        public double? OilTemperature { get; }

        public double? OilLimitTemperature { get; }

        public double? ThermalUtilization { get; }

        /// <summary>
        /// By name, the five Ok_ properties line up with the numeric results, except OilTemperature
        /// and OilLimitTemperature, which have no verdict of their own.
        /// </summary>
        public ValidationResult Ok_BearingLifetime { get; }

        public ValidationResult Ok_BearingLifetimeOutputShaft { get; }

        public ValidationResult Ok_MechanicalUtilization { get; }

        public ValidationResult Ok_MechanicalUtilizationOutputShaft { get; }

        public ValidationResult Ok_ThermalUtilization { get; }

        /// <summary>
        /// The constructor performs no validation, so a numeric result and its matching Ok_ verdict
        /// are stored independently and nothing here makes them agree.
        /// </summary>
        public HydraResult(
            double? bearingLifetime,
            double? bearingLifetimeOutputShaft,
            double? gearboxMechanicalUtilization,
            double? mechanicalUtilizationOutputShaft,
            double? oilTemperature,
            double? oilLimitTemperature,
            double? thermalUtilization,
            ValidationResult okBearingLifetime,
            ValidationResult okBearingLifetimeOutputShaft,
            ValidationResult okMechanicalUtilization,
            ValidationResult okMechanicalUtilizationOutputShaft,
            ValidationResult okThermalUtilization)
        {
            BearingLifetime = bearingLifetime;
            BearingLifetimeOutputShaft = bearingLifetimeOutputShaft;
            GearboxMechanicalUtilization = gearboxMechanicalUtilization;
            MechanicalUtilizationOutputShaft = mechanicalUtilizationOutputShaft;
            OilTemperature = oilTemperature;
            OilLimitTemperature = oilLimitTemperature;
            ThermalUtilization = thermalUtilization;
            Ok_BearingLifetime = okBearingLifetime;
            Ok_BearingLifetimeOutputShaft = okBearingLifetimeOutputShaft;
            Ok_MechanicalUtilization = okMechanicalUtilization;
            Ok_MechanicalUtilizationOutputShaft = okMechanicalUtilizationOutputShaft;
            Ok_ThermalUtilization = okThermalUtilization;
        }

        public override bool Equals(object obj)
        {
            // A match here returns true at once without checking any property, playing the part
            // ReferenceEquals plays in the other Hydra types.
            if (this == obj)
            {
                return true;
            }

            var cmp = obj as HydraResult;

            if (cmp == null)
            {
                return false;
            }

            // The seven numeric checks run before the five verdict checks, and the first mismatch
            // ends the comparison with false.
            if (!Compare.Double.IsEqual(BearingLifetime, cmp.BearingLifetime))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(BearingLifetimeOutputShaft, cmp.BearingLifetimeOutputShaft))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(GearboxMechanicalUtilization, cmp.GearboxMechanicalUtilization))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(MechanicalUtilizationOutputShaft, cmp.MechanicalUtilizationOutputShaft))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(OilTemperature, cmp.OilTemperature))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(OilLimitTemperature, cmp.OilLimitTemperature))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(ThermalUtilization, cmp.ThermalUtilization))
            {
                return false;
            }

            // Verdicts are compared with the != operator rather than the Compare helper used for
            // the numbers above.
            if (Ok_BearingLifetime != cmp.Ok_BearingLifetime)
            {
                return false;
            }

            if (Ok_BearingLifetimeOutputShaft != cmp.Ok_BearingLifetimeOutputShaft)
            {
                return false;
            }

            if (Ok_MechanicalUtilization != cmp.Ok_MechanicalUtilization)
            {
                return false;
            }

            if (Ok_MechanicalUtilizationOutputShaft != cmp.Ok_MechanicalUtilizationOutputShaft)
            {
                return false;
            }

            if (Ok_ThermalUtilization != cmp.Ok_ThermalUtilization)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The fixed seed and multiplier mix each property's hash into the running value in
            // declaration order, so swapping the values of two properties, e.g. BearingLifetime 5
            // and BearingLifetimeOutputShaft 7 versus 7 and 5, generally yields a different hash.
            // A null nullable double adds its Nullable GetHashCode, which is 0.
            int hashCode = 1921492512;
            hashCode = hashCode * -1521134295 + BearingLifetime.GetHashCode();
            hashCode = hashCode * -1521134295 + BearingLifetimeOutputShaft.GetHashCode();
            hashCode = hashCode * -1521134295 + GearboxMechanicalUtilization.GetHashCode();
            hashCode = hashCode * -1521134295 + MechanicalUtilizationOutputShaft.GetHashCode();
            hashCode = hashCode * -1521134295 + OilTemperature.GetHashCode();
            hashCode = hashCode * -1521134295 + OilLimitTemperature.GetHashCode();
            hashCode = hashCode * -1521134295 + ThermalUtilization.GetHashCode();
            // The Ok_ verdicts enter after all numeric values, continuing the same running
            // product.
            hashCode = hashCode * -1521134295 + Ok_BearingLifetime.GetHashCode();
            hashCode = hashCode * -1521134295 + Ok_BearingLifetimeOutputShaft.GetHashCode();
            hashCode = hashCode * -1521134295 + Ok_MechanicalUtilization.GetHashCode();
            hashCode = hashCode * -1521134295 + Ok_MechanicalUtilizationOutputShaft.GetHashCode();
            hashCode = hashCode * -1521134295 + Ok_ThermalUtilization.GetHashCode();
            return hashCode;
        }
    }
}
