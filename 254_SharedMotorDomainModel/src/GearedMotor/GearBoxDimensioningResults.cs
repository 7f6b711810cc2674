using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.GearedMotor.Hydra;
using Siemens.Sizer.Significance.Compare;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.GearedMotor
{
    /// <summary>
    /// This class represent the Motor Calculation Results
    /// These results are only relevant for Geared motors.
    /// </summary>
    public sealed class GearBoxDimensioningResults: EqualityComparerBase<GearBoxDimensioningResults>
    {
        /// <summary>
        /// Every field is nullable and readonly, so an instance never changes after construction
        /// and null means the value was not calculated.
        /// </summary>
        private readonly double? bearingLifetime;
        private readonly double? bearingLifetimeOutputShaft;
        private readonly double? mechanicalUtilization;
        private readonly double? mechanicalUtilizationOutputShaft;
        private readonly double? oilSumpTemperature;
        private readonly double? oilSumpTemperatureLimit;
        private readonly double? thermalUtilization;
        private readonly double? utilizationOfMaxPossibleTorque;
        private readonly double? leverArm;

        /// <summary>
        /// Default constructor
        /// </summary>
        public GearBoxDimensioningResults()
        {
            this.bearingLifetime = null;
            this.bearingLifetimeOutputShaft = null;
            this.mechanicalUtilization = null;
            this.mechanicalUtilizationOutputShaft = null;
            this.oilSumpTemperature = null;
            this.oilSumpTemperatureLimit = null;
            this.thermalUtilization = null;
            this.utilizationOfMaxPossibleTorque = null;
            this.leverArm = null;
        }

        /// <summary>   
        /// Instances the model with the given data
        /// </summary>
        /// <param name="utilizationOfMaxPossibleTorque"></param>
        /// <param name="leverArm"></param>
        /// <param name="hydraResult"></param>
        public GearBoxDimensioningResults(double? utilizationOfMaxPossibleTorque, double? leverArm, HydraResult hydraResult = null)
        {
            // A null hydraResult leaves the seven Hydra-derived fields null, while the two drive
            // values below are still taken from the arguments.
            this.bearingLifetime = hydraResult?.BearingLifetime;
            this.bearingLifetimeOutputShaft = hydraResult?.BearingLifetimeOutputShaft;
            this.mechanicalUtilization = hydraResult?.GearboxMechanicalUtilization;
            this.mechanicalUtilizationOutputShaft = hydraResult?.MechanicalUtilizationOutputShaft;
            this.oilSumpTemperature = hydraResult?.OilTemperature;
            this.oilSumpTemperatureLimit = hydraResult?.OilLimitTemperature;
            this.thermalUtilization = hydraResult?.ThermalUtilization;
            // These two values come from the caller rather than from Hydra, so they can be set
            // even when hydraResult is null.
            this.utilizationOfMaxPossibleTorque = utilizationOfMaxPossibleTorque;
            this.leverArm = leverArm;
        }

        /// <summary>
        /// Gets the BearingLifetime of the Current Results
        /// </summary>
        public double? BearingLifetime
        {
            get { return bearingLifetime; }
        }

        /// <summary>
        /// Gets The BearingLifetimeOutputShaft of the Current Results
        /// </summary>
        public double? BearingLifetimeOutputShaft
        {
            get { return bearingLifetimeOutputShaft; }
        }

        /// <summary>
        /// Gets The Mechanincal Utilization of the Current Results
        /// </summary>
        public double? MechanicalUtilization
        {
            get { return mechanicalUtilization; }
        }

        /// <summary>
        /// Gets The Mechanincal Utilization of the OutputShaft of Current Results
        /// </summary>
        public double? MechanicalUtilizationOutputShaft
        {
            get { return mechanicalUtilizationOutputShaft; }
        }

        /// <summary>
        /// Gets The OilSumpTemperature Temperature of the Current Results
        /// </summary>
        public double? OilSumpTemperature
        {
            get { return oilSumpTemperature; }
        }

        /// <summary>
        /// Gets The Oil Limit Temperature of the Current Results
        /// </summary>
        public double? OilSumpTemperatureLimit
        {
            get { return oilSumpTemperatureLimit; }
        }

        /// <summary>
        /// Gets The Thermal Utilization Factor of Current Results
        /// </summary>
        public double? ThermalUtilization
        {
            get { return thermalUtilization; }
        }

        /// <summary>
        /// Gets The Utilization of max possible Torque. Only for Surface/Mill Drive Solutions
        /// </summary>
        public double? UtilizationOfMaxPossibleTorque
        {
            get { return utilizationOfMaxPossibleTorque; }
        }

        /// <summary>
        /// Gets the Lever Arm. Only for Surface/Mill Drive Solutions
        /// </summary>
        public double? LeverArm
        {
            get { return leverArm; }
        }

        #region Operator Overrides

        /// <summary>
        /// Equality uses the significance comparer Double.IsEqual rather than exact double
        /// equality, so two results computed along slightly different paths can compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GearBoxDimensioningResults compareTo)
            {
                return false;
            }

            // Every one of the nine values takes part; adding a field means adding it here and in
            // GetHashCode to keep the two consistent.
            return Double.IsEqual(this.BearingLifetime, compareTo.BearingLifetime) &&
                   Double.IsEqual(this.BearingLifetimeOutputShaft, compareTo.BearingLifetimeOutputShaft) &&
                   Double.IsEqual(this.MechanicalUtilization, compareTo.MechanicalUtilization) &&
                   Double.IsEqual(this.MechanicalUtilizationOutputShaft, compareTo.MechanicalUtilizationOutputShaft) &&
                   Double.IsEqual(this.OilSumpTemperature, compareTo.OilSumpTemperature) &&
                   Double.IsEqual(this.OilSumpTemperatureLimit, compareTo.OilSumpTemperatureLimit) &&
                   Double.IsEqual(this.ThermalUtilization, compareTo.ThermalUtilization) &&
                   Double.IsEqual(this.UtilizationOfMaxPossibleTorque, compareTo.UtilizationOfMaxPossibleTorque) &&
                   Double.IsEqual(this.LeverArm, compareTo.LeverArm);
        }

        /// <summary>
        /// Gets the hashcode made of the properties
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash covers the same nine values in the same order as Equals.
            var hash = new HashCode();
            hash.Add(this.BearingLifetime);
            hash.Add(this.BearingLifetimeOutputShaft);
            hash.Add(this.MechanicalUtilization);
            hash.Add(this.MechanicalUtilizationOutputShaft);
            hash.Add(this.OilSumpTemperature);
            hash.Add(this.OilSumpTemperatureLimit);
            hash.Add(this.ThermalUtilization);
            hash.Add(this.UtilizationOfMaxPossibleTorque);
            hash.Add(this.LeverArm);
            return hash.ToHashCode();
        }

        #endregion
    }
}
