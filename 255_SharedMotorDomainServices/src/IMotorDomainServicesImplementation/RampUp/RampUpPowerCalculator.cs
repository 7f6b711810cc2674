/*
 * Turns the output of a ramp-up calculator into a RampUpPowerResult of four optional values,
 * guided by the user's ramp-up and ramp-down flags. The calculator is asked only when at least one
 * flag is set, and an error it reports leaves every value null. Clone, Equals and GetHashCode
 * treat the calculator and the settings as its whole state.
 */
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.DomainServices.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.RampUp
{
    public class RampUpPowerCalculator : EqualityComparerBase<RampUpPowerCalculator>, IRampUpPowerCalculator
    {
        public IRampUpCalculator RampUpCalculator { get; }

        public RampUpUserInputSettings RampUpUserInputSettings { get; }

        public RampUpPowerCalculator(IRampUpCalculator rampUpCalculator, RampUpUserInputSettings rampUpUserInputSettings)
        {
            RampUpCalculator = rampUpCalculator;
            RampUpUserInputSettings = rampUpUserInputSettings;
        }

        public RampUpPowerResult CalculateRampUp()
        {
            double? infeedPowerDueToRampUp = null;
            double? regenerativePowerDueToRampDown = null;
            double? demandPowerDueToRampUp = null;
            double? brakingPowerDueToRampDown = null;

            // With neither flag set the calculator is not called at all and every result value
            // stays null.
            bool incorrectInputSettings = !RampUpUserInputSettings.ConsiderRampUpInDcLinkPowerCalculation && !RampUpUserInputSettings.ConsiderRampDownInDcLinkPowerCalculation;
            if (incorrectInputSettings)
            {
                return new RampUpPowerResult(infeedPowerDueToRampUp, regenerativePowerDueToRampDown, demandPowerDueToRampUp, brakingPowerDueToRampDown);
            }

            (double? RampUpPower, double? rampDownPower, double? rampUpTime, double? rampDownTime, bool ErrorOccurred) = RampUpCalculator.CalculateRampUpPowerData();

            // On a reported error all four returned values are discarded, giving the same all-null
            // result as the no-flag case.
            bool errorOccurredInCalculations = ErrorOccurred;
            if (errorOccurredInCalculations)
            {
                return new RampUpPowerResult(infeedPowerDueToRampUp, regenerativePowerDueToRampDown, demandPowerDueToRampUp, brakingPowerDueToRampDown);
            }

            // Each flag fills its own pair independently, and a null returned value stays null
            // because nullable multiplication lifts. For example, the ramp-up flag alone with
            // RampUpPower 2.5 and rampUpTime 4 gives infeed 2500 and demand 4000, while the
            // ramp-down pair stays null.
            if (RampUpUserInputSettings.ConsiderRampUpInDcLinkPowerCalculation)
            {
                infeedPowerDueToRampUp = RampUpPower * 1000;
                demandPowerDueToRampUp = rampUpTime * 1000;
            }
            
            if (RampUpUserInputSettings.ConsiderRampDownInDcLinkPowerCalculation)
            {
                regenerativePowerDueToRampDown = rampDownPower * 1000;
                brakingPowerDueToRampDown = rampDownTime * 1000;
            }

            return new RampUpPowerResult(infeedPowerDueToRampUp, regenerativePowerDueToRampDown, demandPowerDueToRampUp, brakingPowerDueToRampDown);
        }

        public IRampUpPowerCalculator Clone()
        {
            // The cast requires the calculator to implement ICloneable<IRampUpCalculator>; if it
            // does not, Clone throws InvalidCastException.
            return new RampUpPowerCalculator(
                ((ICloneable<IRampUpCalculator>)RampUpCalculator).Clone(),
                RampUpUserInputSettings.Clone()
            );
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            if (obj is not RampUpPowerCalculator other)
            {
                return false;
            }

            // The default comparers defer to each type's own Equals and treat two nulls as equal.
            if (!EqualityComparer<IRampUpCalculator>.Default.Equals(RampUpCalculator, other.RampUpCalculator))
            {
                return false;
            }

            if (!EqualityComparer<RampUpUserInputSettings>.Default.Equals(RampUpUserInputSettings, other.RampUpUserInputSettings))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(RampUpCalculator, RampUpUserInputSettings);
        }
    }
}
