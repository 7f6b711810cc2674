/*
 * Holds the request and the answer of a search for suitable linear motors as value objects with
 * get-only properties. The input bundles a load data provider with portfolio and dimensioning
 * settings, auxiliary interfaces and filter and sorting settings. The result bundles a list of
 * linear motor base type data with context flags. Both types copy themselves through Clone and
 * compare by content through Equals and GetHashCode, so two instances built from equal parts count
 * as equal.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors
{
    //Motor
    public sealed class FindSuitableLinearMotorsInput : EqualityComparerBase<FindSuitableLinearMotorsInput>, ICloneable<FindSuitableLinearMotorsInput>
    {
        /// <summary>
        /// Each part is stored as given, with no null checks. The JsonConstructor attribute makes
        /// Newtonsoft.Json rebuild an instance through this constructor, matching parameter names
        /// to the serialized properties.
        /// </summary>
        [JsonConstructor]
        public FindSuitableLinearMotorsInput(ILoadDataProviderForLinearMotors loadProvider,
                                             PortfolioAndDimSpecSettingsLinear portfolioAndDimSpecSettings,
                                             AuxiliaryInterfaces auxiliaryInterfaces,
                                             FilterAndSortingSettings filterAndSortingSettings)
        {
            LoadProvider = loadProvider;
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            AuxiliaryInterfaces = auxiliaryInterfaces;
            FilterAndSortingSettings = filterAndSortingSettings;
        }

        public ILoadDataProviderForLinearMotors LoadProvider { get; }

        public PortfolioAndDimSpecSettingsLinear PortfolioAndDimSpecSettings { get; }

        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }

        public FilterAndSortingSettings FilterAndSortingSettings { get; }

        /// <summary>
        /// The copy shares the load provider reference with the original, while the three settings
        /// objects are cloned. A null setting stays null in the copy, because ?. skips the Clone
        /// call and ! only silences the nullability warning.
        /// </summary>
        public FindSuitableLinearMotorsInput Clone() => new FindSuitableLinearMotorsInput(loadProvider: LoadProvider,
                                                                                          portfolioAndDimSpecSettings: PortfolioAndDimSpecSettings?.Clone()!,
                                                                                          auxiliaryInterfaces: AuxiliaryInterfaces?.Clone()!,
                                                                                          filterAndSortingSettings: FilterAndSortingSettings?.Clone()!);

        /// <summary>
        /// Checks the four parts in turn with their default equality comparers and returns false on
        /// the first mismatch. The provider therefore matches by whatever equality its type
        /// defines.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is FindSuitableLinearMotorsInput other))
            {
                return false;
            }

            if (!EqualityComparer<ILoadDataProviderForLinearMotors>.Default.Equals(LoadProvider, other.LoadProvider))
            {
                return false;
            }

            if (!EqualityComparer<PortfolioAndDimSpecSettingsLinear>.Default.Equals(PortfolioAndDimSpecSettings, other.PortfolioAndDimSpecSettings))
            {
                return false;
            }

            if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, other.AuxiliaryInterfaces))
            {
                return false;
            }

            if (!EqualityComparer<FilterAndSortingSettings>.Default.Equals(FilterAndSortingSettings, other.FilterAndSortingSettings))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the same four parts that Equals compares, so equal inputs give equal hash codes.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(LoadProvider,
                                                              PortfolioAndDimSpecSettings,
                                                              AuxiliaryInterfaces,
                                                              FilterAndSortingSettings);
    }
    //Motor
    public sealed class FindSuitableLinearMotorsResult : EqualityComparerBase<FindSuitableLinearMotorsResult>, ICloneable<FindSuitableLinearMotorsResult>
    {
        /// <summary>
        /// The list is exposed directly, so callers can change its contents even though the
        /// property itself is get-only.
        /// </summary>
        public List<LinearMotorBaseTypeData> LinearMotorBaseTypes { get; }

        public ContextFlagsForFindSuitableServices ContextFlags { get; }

        public FindSuitableLinearMotorsResult(List<LinearMotorBaseTypeData> linearMotorBaseTypes,
                                              ContextFlagsForFindSuitableServices contextFlags)
        {
            LinearMotorBaseTypes = linearMotorBaseTypes;
            ContextFlags = contextFlags;
        }

        /// <summary>
        /// The copy gets a new list built from element-wise clones through CloneEnumerable. Its
        /// flags object is cloned as well, or left null when the original has none.
        /// </summary>
        public FindSuitableLinearMotorsResult Clone()
            => new FindSuitableLinearMotorsResult(LinearMotorBaseTypes.CloneEnumerable().ToList(), ContextFlags?.Clone()!);

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is FindSuitableLinearMotorsResult other))
            {
                return false;
            }

            // The two lists are compared element by element and in order.
            if (!LinearMotorBaseTypes.SequenceEqualSafe(other.LinearMotorBaseTypes))
            {
                return false;
            }

            if (!EqualityComparer<ContextFlagsForFindSuitableServices>.Default.Equals(ContextFlags, other.ContextFlags))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The list is hashed through GetEnumerableHashCode, which matches the sequence comparison
        /// used in Equals.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(LinearMotorBaseTypes.GetEnumerableHashCode(), ContextFlags);
        public const int ResultListSize = 50;
    }
}
