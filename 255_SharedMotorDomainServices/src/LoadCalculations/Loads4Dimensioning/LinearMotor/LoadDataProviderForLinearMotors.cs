/*
 * Routes a linear motor's load-data request to one of two providers, chosen once at construction:
 * the mechanical-system provider when a load is available, otherwise the simple-selection
 * provider. The constructor checks that the provider for the chosen mode is present. GetLoadData
 * then forwards only the arguments that provider takes. Clone and the equality members work on the
 * same three values: the flag and both providers.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor
{
    public class LoadDataProviderForLinearMotors : EqualityComparerBase<LoadDataProviderForLinearMotors>, ILoadDataProviderForLinearMotors, Shared.Common.DomainModel.ICloneable<ILoadDataProviderForLinearMotors>
    {
        // Either the load or the simple load calculation is used
        bool IsLoadAvailable { get; }
        /// <summary>
        /// Derived from the flag, so the two modes always exclude each other.
        /// </summary>
        public bool IsSimpleSelection => !IsLoadAvailable;

        IMechanicalSystemLoadDataProviderForLinearMotors? MechanicalSystemLoadDataProvider { get; }
        ISimpleSelectionLoadDataProviderForLinearMotors SimpleSelectionLoadDataProvider { get; }

        public LoadDataProviderForLinearMotors(bool isLoadAvailable, IMechanicalSystemLoadDataProviderForLinearMotors?
            mechanicalSystemLoadDataProvider, ISimpleSelectionLoadDataProviderForLinearMotors simpleSelectionLoadDataProvider)
        {
            // Only the provider for the selected mode is required; the other one may be null and
            // is then never called by GetLoadData.
            if (isLoadAvailable && mechanicalSystemLoadDataProvider is null)
            {
                throw new System.ArgumentNullException
                    (nameof(mechanicalSystemLoadDataProvider),
                        "Must not be null if a load is available");
            }
            if (!isLoadAvailable && simpleSelectionLoadDataProvider is null)
            {
                throw new System.ArgumentNullException
                    (nameof(simpleSelectionLoadDataProvider), 
                        "Must not be null if no load is available");
            }
            IsLoadAvailable = isLoadAvailable;
            MechanicalSystemLoadDataProvider = mechanicalSystemLoadDataProvider;
            SimpleSelectionLoadDataProvider = simpleSelectionLoadDataProvider;
        }

        public AllLoadsAtStage? GetLoadData(double motorWeight, double attractionForce,
            double ratedForce, double velocityAtRatedForce)
        {
            if (IsLoadAvailable)
            {
                // The constructor's check makes the null-forgiving operator hold here; rated force
                // and velocity are ignored in this mode.
                return MechanicalSystemLoadDataProvider!.GetLoadData(motorWeight, attractionForce);
            }
            
            // Motor weight and attraction force are ignored here; only rated force and velocity
            // reach the simple-selection provider.
            return SimpleSelectionLoadDataProvider!.GetLoadData(ratedForce, velocityAtRatedForce);
        }

        public ILoadDataProviderForLinearMotors Clone()
        {
            // The new instance shares the same provider instances instead of receiving copies of
            // them.
            return new LoadDataProviderForLinearMotors(IsLoadAvailable, MechanicalSystemLoadDataProvider,
                SimpleSelectionLoadDataProvider);
        }

        #region Equality
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj is not LoadDataProviderForLinearMotors other)
            {
                return false;
            }
            if (IsLoadAvailable != other.IsLoadAvailable)
            {
                return false;
            }
            // Providers are compared through the default comparer, which uses their own Equals;
            // two nulls count as equal.
            if (!EqualityComparer<IMechanicalSystemLoadDataProviderForLinearMotors?>.Default.Equals
                    (MechanicalSystemLoadDataProvider, other.MechanicalSystemLoadDataProvider))
            {
                return false;
            }
            if (!EqualityComparer<ISimpleSelectionLoadDataProviderForLinearMotors>.Default.Equals
                    (SimpleSelectionLoadDataProvider, other.SimpleSelectionLoadDataProvider))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Combines exactly the members that Equals compares, so equal instances get equal hash
            // codes.
            return HashCode.Combine(IsLoadAvailable, MechanicalSystemLoadDataProvider, SimpleSelectionLoadDataProvider);
        }
        #endregion
    }
}
