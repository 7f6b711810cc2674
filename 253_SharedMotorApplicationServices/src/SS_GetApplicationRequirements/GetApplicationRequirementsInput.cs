/*
 * Carries the rotary-motor load data provider into the get-application-requirements step as a
 * value that is set once in the constructor and never changed. Clone builds a copy through the
 * provider's own Clone. Equals and GetHashCode both rest on that single provider, so inputs that
 * compare equal also hash alike.
 */
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.ApplicationServices.SS_GetApplicationRequirements
{
    public class GetApplicationRequirementsInput 
        :
        EqualityComparerBase<GetApplicationRequirementsInput>
        ,
        ICloneable<GetApplicationRequirementsInput>
    {
        public ILoadDataProviderForRotaryMotors LoadDataProvider { get; }

        public GetApplicationRequirementsInput(
            ILoadDataProviderForRotaryMotors loadDataProvider
        ) {
            LoadDataProvider = loadDataProvider;
        }

        /// <summary>
        /// There is no null-conditional call here, so cloning requires a non-null provider.
        /// </summary>
        public GetApplicationRequirementsInput Clone()
        {
            return new GetApplicationRequirementsInput
            (
                LoadDataProvider.Clone()
            );
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as GetApplicationRequirementsInput;
            if (ReferenceEquals(other, null)) return false;

            // The default comparer treats two nulls as equal and one null as unequal. Otherwise it
            // defers to the provider's own Equals.
            if (!System.Collections.Generic.EqualityComparer<ILoadDataProviderForRotaryMotors>.Default.Equals(LoadDataProvider, other.LoadDataProvider)) return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(LoadDataProvider);
        }
    }
}
