/*
 * Request object for the application-requirements service job, wrapping only the load data
 * provider the job queries. Equality and hash code rest on that provider, and Clone builds a new
 * input around a clone of it.
 */
using System.Collections.Generic;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements
{
    public class GetLinearApplicationRequirementsInput : EqualityComparerBase<GetLinearApplicationRequirementsInput>, ICloneable<GetLinearApplicationRequirementsInput>
    {
        #region public methods

        /// <summary>
        /// Accepts null. The service job then returns a result with no requirements and a motor
        /// count of 0.
        /// </summary>
        public GetLinearApplicationRequirementsInput(ILoadDataProviderForLinearMotors loadDataProvider)
        {
            LoadDataProvider = loadDataProvider;
        }

        public ILoadDataProviderForLinearMotors LoadDataProvider { get; }

        public GetLinearApplicationRequirementsInput Clone()
        {
            return new GetLinearApplicationRequirementsInput(LoadDataProvider.Clone());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GetLinearApplicationRequirementsInput that)
            {
                return false;
            }

            // Uses the default comparer, so two inputs that both hold a null provider are equal.
            if (!EqualityComparer<ILoadDataProviderForLinearMotors>.Default.Equals(LoadDataProvider, that.LoadDataProvider))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(LoadDataProvider);
        }
        #endregion public methods
    }
}
