/*
 * Supplies load data for a simple rotary motor selection. It keeps a set of load factors and a
 * motor count, and on each GetLoadData call builds a new AllLoadsAtStage from rated torque and
 * speed through LoadCreatorForSimpleSelection.CreateSimpleSelectionLoadWithFactors, passing the
 * gearbox and adapter data, the stored factors and the thermal-loss flag. Clone copies the factors
 * through their own Clone, and Equals and GetHashCode cover the factors and the count.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor
{
    public class SimpleSelectionLoadDataProviderForRotaryMotors : EqualityComparerBase<SimpleSelectionLoadDataProviderForRotaryMotors>, ISimpleSelectionLoadDataProviderForRotaryMotors
    {
        public SimpleSelectionLoadDataProviderForRotaryMotors(LoadFactorsForSimpleSelection loadFactorsForSimpleSelection, int countOfMotors)
        {
            LoadFactorsForSimpleSelection = loadFactorsForSimpleSelection;
            CountOfMotors = countOfMotors;
        }

        private LoadFactorsForSimpleSelection LoadFactorsForSimpleSelection { get; }
        private int CountOfMotors { get; }

        /// <summary>
        /// Nothing is cached: each call builds a fresh load from the given arguments and the stored
        /// factors.
        /// </summary>
        public AllLoadsAtStage GetLoadData(double? ratedTorque, double? ratedSpeed, GearBoxProductData gearboxData, GearBoxAdapterProductData adapterData, bool suppressGearboxThermalLosses)
        {
            // Returns null when either rated value is missing, so callers must handle a null
            // result.
            if (!ratedTorque.HasValue || !ratedSpeed.HasValue)
            {
                return null;
            }

            return new AllLoadsAtStage(LoadCreatorForSimpleSelection.CreateSimpleSelectionLoadWithFactors(ratedTorque.Value, ratedSpeed.Value, gearboxData, adapterData, LoadFactorsForSimpleSelection, suppressGearboxThermalLosses));
        }

        public int GetCountOfMotors()
        {
            return CountOfMotors;
        }

        public ISimpleSelectionLoadDataProviderForRotaryMotors Clone()
        {
            // The null-conditional call keeps missing factors null in the copy instead of
            // throwing.
            return new SimpleSelectionLoadDataProviderForRotaryMotors(LoadFactorsForSimpleSelection?.Clone(), CountOfMotors);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (!(obj is SimpleSelectionLoadDataProviderForRotaryMotors other))
                return false;

            // EqualityComparer.Default calls the factors' own Equals and treats two null factor
            // sets as equal.
            if (!EqualityComparer<LoadFactorsForSimpleSelection>.Default.Equals(LoadFactorsForSimpleSelection, other.LoadFactorsForSimpleSelection))
                return false;
            if (CountOfMotors != other.CountOfMotors)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(LoadFactorsForSimpleSelection, CountOfMotors);
        }
    }
}
