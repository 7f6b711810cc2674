/*
 * Holds the fixed set of inputs for an adapter-geared-motor details request: product data id, load
 * and portfolio settings, auxiliary interfaces, a configuration results provider, and
 * load-distribution data. The constructor sets every value once and only getters expose them.
 * Clone builds a new instance from per-member copies. Equals and GetHashCode cover the same eight
 * members, so two inputs built from equal parts compare equal and hash alike.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails
{
    public class GetAdapterGearedMotorDetailsInput : EqualityComparerBase<GetAdapterGearedMotorDetailsInput>, ICloneable<GetAdapterGearedMotorDetailsInput>
    {
        /// <summary>
        /// Arguments are stored exactly as given, with no null checks, so any reference member may
        /// be null; Clone, Equals and GetHashCode all accept null members.
        /// </summary>
        public GetAdapterGearedMotorDetailsInput(MotorProductDataId dataId,
                                                 LoadRelatedData loadRelatedData,
                                                 PortfolioAndDimSpecSettings portfolioAndDimSpecSettings,
                                                 AuxiliaryInterfaces auxiliaryInterfaces,
                                                 IAdapterGearedMotorConfigurationResultsProvider configurationResultsProvider,
                                                 bool useConfiguration,
                                                 (AllMotorOrderNumbers, AllMotorOrderNumbers) loadDistributionMotorOrderNumbers,
                                                 LoadDistributionType loadDistributionType
                                                 )
        {
            DataId = dataId;
            LoadRelatedData = loadRelatedData;
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            AuxiliaryInterfaces = auxiliaryInterfaces;
            ConfigurationResultsProvider = configurationResultsProvider;
            UseConfiguration = useConfiguration;
            LoadDistributionMotorOrderNumbers = loadDistributionMotorOrderNumbers;
            LoadDistributionType = loadDistributionType;
        }

        public MotorProductDataId DataId { get; }
        public LoadRelatedData LoadRelatedData { get; }
        public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }
        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }
        public IAdapterGearedMotorConfigurationResultsProvider ConfigurationResultsProvider { get; }
        public bool UseConfiguration { get; }
        /// <summary>
        /// Two order-number sets used for load distribution. Either element may be null, which is
        /// why Clone copies each element through a null-conditional call.
        /// </summary>
        public (AllMotorOrderNumbers, AllMotorOrderNumbers) LoadDistributionMotorOrderNumbers { get; }
        public LoadDistributionType LoadDistributionType { get; }

        public GetAdapterGearedMotorDetailsInput Clone()
        {
            // The id is rebuilt from its four parts through its constructor rather than through a
            // Clone call. A null DataId stays null in the copy.
            MotorProductDataId dataIdClone = null;
            if (DataId != null)
            {
                dataIdClone = new MotorProductDataId(DataId.MotorBaseTypeId, DataId.MotorConnection, DataId.GearboxFullOrderNo, DataId.AdapterFullOrderNo);
            }

            // The bool and LoadDistributionType are passed on directly. The tuple is rebuilt
            // element by element because copying a value tuple would still share the order-number
            // objects it references.
            return new GetAdapterGearedMotorDetailsInput(dataIdClone,
                                                         LoadRelatedData?.Clone(),
                                                         PortfolioAndDimSpecSettings?.Clone(),
                                                         AuxiliaryInterfaces?.Clone(),
                                                         ConfigurationResultsProvider?.Clone(),
                                                         UseConfiguration,
                                                         (LoadDistributionMotorOrderNumbers.Item1?.Clone(),
                                                          LoadDistributionMotorOrderNumbers.Item2?.Clone()),
                                                         LoadDistributionType
                                                        );
        }

        public override bool Equals(object obj)
        {
            // Returns true at once when obj is this same input, so the member comparisons below
            // are skipped.
            if (this == obj)
            {
                return true;
            }

            // The type pattern rejects null and any other type, and binds other for the member
            // checks.
            if (!(obj is GetAdapterGearedMotorDetailsInput other))
            {
                return false;
            }

            // Members are compared in declaration order with default comparers. Each member type's
            // own Equals decides the result, and two nulls count as equal.
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId))
            {
                return false;
            }

            if (!EqualityComparer<LoadRelatedData>.Default.Equals(LoadRelatedData, other.LoadRelatedData))
            {
                return false;
            }

            if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(PortfolioAndDimSpecSettings, other.PortfolioAndDimSpecSettings))
            {
                return false;
            }

            if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, other.AuxiliaryInterfaces))
            {
                return false;
            }

            if (!EqualityComparer<IAdapterGearedMotorConfigurationResultsProvider>.Default.Equals(ConfigurationResultsProvider, other.ConfigurationResultsProvider))
            {
                return false;
            }

            if (UseConfiguration != other.UseConfiguration)
            {
                return false;
            }

            // Unlike the other members, the order-number pair is compared through the shared
            // ObjectsEqual helper rather than a default comparer.
            if (!ObjectExtensions.ObjectsEqual(LoadDistributionMotorOrderNumbers, other.LoadDistributionMotorOrderNumbers))
            {
                return false;
            }

            if (!LoadDistributionType.Equals(other.LoadDistributionType))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Combines the same eight members that Equals checks, so inputs that compare equal
            // produce equal hashes. HashCode accepts null members, but its seed differs between
            // process runs, so stored hash values are not comparable across runs.
            HashCode hash = new HashCode();
            hash.Add(DataId);
            hash.Add(LoadRelatedData);
            hash.Add(PortfolioAndDimSpecSettings);
            hash.Add(AuxiliaryInterfaces);
            hash.Add(ConfigurationResultsProvider);
            hash.Add(UseConfiguration);
            hash.Add(LoadDistributionMotorOrderNumbers);
            hash.Add(LoadDistributionType);

            return hash.ToHashCode();
        }
    }
}
