/*
 * Holds the outcome of sizing a braking resistor for a drive system: load-cycle figures, braking
 * powers, utilization, a status and the chosen catalog resistor. All values come in through the
 * constructor, and every member except the status stays settable afterwards. Equals and
 * GetHashCode draw on the same ten members, so results with equal values compare and hash alike,
 * and Clone rebuilds a result from the current values.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainServices.Interfaces.DomainClasses
{
    public class DriveSystemBrakingResistorDimensioningResults : EqualityComparerBase<DriveSystemBrakingResistorDimensioningResults>, ICloneable<DriveSystemBrakingResistorDimensioningResults>
    {
        public double? LoadCycleDuration { get; set; }
        public double? LoadRegenerativeDutyCycle { get; set; }
        public double? LoadMeanRegenerativePower { get; set; }
        public double? MeanBrakingPower { get; set; }
        public double? MaximumBrakingPowerFromLoad { get; set; }
        public double? MaximumBrakingPowerFromElectricalBrake { get; set; }
        public double? Utilization { get; set; }
        public bool CustomBrakingResistorSelected { get; set; }
        /// <summary>
        /// Get-only, so the status can't be reassigned after construction; Clone passes on a cloned
        /// status instead.
        /// </summary>
        public DriveSystemBrakingResistorDimensioningStatus BrakingResistorDimensioningStatus { get; }
        public DriveSystemBrakingResistorData BrakingResistorCatalogData { get; set; }

        /// <summary>
        /// Stores every argument as given with no checks, so each nullable figure and either object
        /// argument may be null.
        /// </summary>
        public DriveSystemBrakingResistorDimensioningResults(double? loadCycleDuration, double? loadRegenerativeDutyCycle, double? loadMeanRegenerativePower, double? meanBrakingPower, double? maximumBrakingPowerFromLoad, double? maximumBrakingPowerFromElectricalBrake, double? utilization, bool customBrakingResistorSelected, DriveSystemBrakingResistorDimensioningStatus dimensioningStatus, DriveSystemBrakingResistorData brakingResistorData)
        {
            LoadCycleDuration = loadCycleDuration;
            LoadRegenerativeDutyCycle = loadRegenerativeDutyCycle;
            LoadMeanRegenerativePower = loadMeanRegenerativePower;
            MeanBrakingPower = meanBrakingPower;
            MaximumBrakingPowerFromLoad = maximumBrakingPowerFromLoad;
            MaximumBrakingPowerFromElectricalBrake = maximumBrakingPowerFromElectricalBrake;
            Utilization = utilization;
            CustomBrakingResistorSelected = customBrakingResistorSelected;
            BrakingResistorDimensioningStatus = dimensioningStatus;
            BrakingResistorCatalogData = brakingResistorData;
        }

        public override bool Equals(object obj)
        {
            // The as-cast yields null both for a null argument and for any other type, so either
            // case returns false below.
            var other = obj as DriveSystemBrakingResistorDimensioningResults;
            if (other == null)
            {
                return false;
            }

            // The doubles and the flag go through object.Equals, which compares exact values (two
            // nulls are equal, null and a number are not); Double.IsEqual is not used here.
            return Equals(LoadCycleDuration, other.LoadCycleDuration)
                   && Equals(LoadRegenerativeDutyCycle, other.LoadRegenerativeDutyCycle)
                   && Equals(LoadMeanRegenerativePower, other.LoadMeanRegenerativePower)
                   && Equals(MeanBrakingPower, other.MeanBrakingPower)
                   && Equals(MaximumBrakingPowerFromLoad, other.MaximumBrakingPowerFromLoad)
                   && Equals(MaximumBrakingPowerFromElectricalBrake, other.MaximumBrakingPowerFromElectricalBrake)
                   && Equals(Utilization, other.Utilization)
                   && Equals(CustomBrakingResistorSelected, other.CustomBrakingResistorSelected)
                   && EqualityComparer<DriveSystemBrakingResistorData>.Default.Equals(BrakingResistorCatalogData, other.BrakingResistorCatalogData)
                   && EqualityComparer<DriveSystemBrakingResistorDimensioningStatus>.Default.Equals(BrakingResistorDimensioningStatus, other.BrakingResistorDimensioningStatus);
        }

        public override int GetHashCode()
        {
            // Folds each member in by multiplying the running value by 397 and XOR-ing the next
            // hash; the default comparers give status and catalog data a hash even when null.
            // Every settable property feeds the hash, so an instance must not be changed while it
            // is a key in a hash set or dictionary.
            return (((((((((((((((((MeanBrakingPower.GetHashCode() * 397) ^ LoadCycleDuration?.GetHashCode() ?? 0) * 397) ^ LoadRegenerativeDutyCycle?.GetHashCode() ?? 0) * 397) ^ LoadMeanRegenerativePower?.GetHashCode() ?? 0) * 397) ^ MaximumBrakingPowerFromLoad?.GetHashCode() ?? 0) * 397) ^ MaximumBrakingPowerFromElectricalBrake?.GetHashCode() ?? 0) * 397) ^ Utilization?.GetHashCode() ?? 0) * 397) ^ CustomBrakingResistorSelected.GetHashCode()) * 397) ^ EqualityComparer<DriveSystemBrakingResistorDimensioningStatus>.Default.GetHashCode(BrakingResistorDimensioningStatus)) * 397) ^ EqualityComparer<DriveSystemBrakingResistorData>.Default.GetHashCode(BrakingResistorCatalogData);
        }

        public DriveSystemBrakingResistorDimensioningResults Clone()
        {
            // Numbers and the flag carry over directly; status and catalog data go through their
            // own Clone calls, and a null one stays null.
            return new DriveSystemBrakingResistorDimensioningResults(LoadCycleDuration, LoadRegenerativeDutyCycle, LoadMeanRegenerativePower, MeanBrakingPower, MaximumBrakingPowerFromLoad, MaximumBrakingPowerFromElectricalBrake, Utilization, CustomBrakingResistorSelected, BrakingResistorDimensioningStatus?.Clone(), BrakingResistorCatalogData?.Clone());
        }
    }
}
