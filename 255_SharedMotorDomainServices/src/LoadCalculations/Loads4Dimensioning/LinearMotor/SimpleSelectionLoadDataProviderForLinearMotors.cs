/*
 * Produces all loads at a stage for a linear motor when no detailed load is given, working from
 * its rated force and the velocity at that force. GetLoadData wraps the stored load factors in a
 * new LoadCharacteristicsFactory and hands it, with both values, to the injected
 * AllLoadsAtStageFactory. Equality and hashing use the factory and the factors together.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor
{
    public class SimpleSelectionLoadDataProviderForLinearMotors : EqualityComparerBase<SimpleSelectionLoadDataProviderForLinearMotors>, Shared.Common.DomainModel.ICloneable<SimpleSelectionLoadDataProviderForLinearMotors>, ISimpleSelectionLoadDataProviderForLinearMotors
    {
        private IAllLoadsAtStageFactory AllLoadsAtStageFactory { get; }
        private LoadFactorsForSimpleSelection LoadFactorsForSimpleSelection { get; }

        public SimpleSelectionLoadDataProviderForLinearMotors(IAllLoadsAtStageFactory allLoadsAtStageFactory,
            LoadFactorsForSimpleSelection loadFactorsForSimpleSelection)
        {
            AllLoadsAtStageFactory = allLoadsAtStageFactory;
            LoadFactorsForSimpleSelection = loadFactorsForSimpleSelection;
        }

        public AllLoadsAtStage? GetLoadData(double ratedForce, double velocityAtRatedForce)
        {
            // Without load factors no characteristics can be built, so the result is null and the
            // factory is never called.
            if (LoadFactorsForSimpleSelection is null)
            {
                return null;
            }
            // The LoadCharacteristicsFactory passed here scales rated force and velocity by the
            // stored factors into one base-load point and one overload point.
            return AllLoadsAtStageFactory.Create4LinearMotors(new LoadCharacteristicsFactory(LoadFactorsForSimpleSelection), 
                ratedForce, velocityAtRatedForce);
        }

        #region Clone

        public SimpleSelectionLoadDataProviderForLinearMotors Clone()
        {
            // The AllLoadsAtStageFactory is shared, while the load factors go through their own
            // Clone, with null passed on as null.
            return new SimpleSelectionLoadDataProviderForLinearMotors(AllLoadsAtStageFactory, LoadFactorsForSimpleSelection?.Clone());
        }

        #endregion

        #region Equals

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj is not SimpleSelectionLoadDataProviderForLinearMotors other)
            {
                return false;
            }
            if (!EqualityComparer<IAllLoadsAtStageFactory>.Default.Equals
                    (AllLoadsAtStageFactory, other.AllLoadsAtStageFactory))
            {
                return false;
            }
            if (!EqualityComparer<LoadFactorsForSimpleSelection>.Default.Equals
                    (LoadFactorsForSimpleSelection, other.LoadFactorsForSimpleSelection))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Hashes the two members that Equals compares, keeping the hash consistent with
            // equality.
            return HashCode.Combine(AllLoadsAtStageFactory, LoadFactorsForSimpleSelection);
        }
        #endregion
    }
}
