/*
 * Bundles everything the motor-details request needs into one object that cannot change once
 * built: load data, portfolio and dimensioning settings, auxiliary interfaces, the product data id
 * and configuration data, plus the load-distribution order numbers and type. Clone makes a deep
 * copy by calling each reference member's own Clone and leaving nulls as null. Equals compares the
 * seven members one after another and stops at the first difference. GetHashCode combines the same
 * seven members.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.ApplicationServices.SS_GetMotorDetails
{
    public class GetMotorDetailsInput : EqualityComparerBase<GetMotorDetailsInput>, ICloneable<GetMotorDetailsInput>
    {
        /// <summary>
        /// Stores the references exactly as passed, without cloning them. The caller's objects stay
        /// shared with this input until Clone produces independent copies.
        /// </summary>
        public GetMotorDetailsInput(LoadRelatedData loadRelatedData, PortfolioAndDimSpecSettings portfolioAndDimSpecSettings, AuxiliaryInterfaces auxiliaryInterfaces, MotorProductDataId motorProductDataId, ConfigurationRelatedData configurationRelatedData, (AllMotorOrderNumbers, AllMotorOrderNumbers) loadDistributionMotorOrderNumbers, LoadDistributionType loadDistributionType)
        {
            LoadRelatedData = loadRelatedData;
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            AuxiliaryInterfaces = auxiliaryInterfaces;
            MotorProductDataId = motorProductDataId;
            ConfigurationRelatedData = configurationRelatedData;

            LoadDistributionMotorOrderNumbers = loadDistributionMotorOrderNumbers;
            LoadDistributionType = loadDistributionType;
        }
        
        public LoadRelatedData LoadRelatedData { get; }
        
        public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }
        
        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }
        
        public MotorProductDataId MotorProductDataId { get; }
        
        public ConfigurationRelatedData ConfigurationRelatedData { get; }

        /// <summary>
        /// This is a pair of order-number sets. Either item may be null, which is why Clone applies
        /// ?. to each item separately.
        /// </summary>
        public (AllMotorOrderNumbers,AllMotorOrderNumbers) LoadDistributionMotorOrderNumbers { get; }

        public LoadDistributionType LoadDistributionType { get; }
        
        public GetMotorDetailsInput Clone()
        {
            // Null members stay null through the ?. operator. The product data id's Clone result
            // is cast with 'as', so the cast yields null instead of throwing if the returned
            // object is not a MotorProductDataId.
            return new GetMotorDetailsInput(loadRelatedData: LoadRelatedData?.Clone(),
                portfolioAndDimSpecSettings: PortfolioAndDimSpecSettings?.Clone(),
                auxiliaryInterfaces: AuxiliaryInterfaces?.Clone(),
                motorProductDataId: MotorProductDataId?.Clone() as MotorProductDataId,
                configurationRelatedData: ConfigurationRelatedData?.Clone(),
                loadDistributionMotorOrderNumbers: (LoadDistributionMotorOrderNumbers.Item1?.Clone(),LoadDistributionMotorOrderNumbers.Item2?.Clone()),
                loadDistributionType: LoadDistributionType
            );
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetMotorDetailsInput other))
            {
                return false;
            }

            // EqualityComparer<T>.Default handles null on either side and otherwise calls the
            // type's own Equals override. Two null members are therefore equal, and a null member
            // never equals a non-null one.
            if (!EqualityComparer<LoadRelatedData>.Default.Equals(x: LoadRelatedData, y: other.LoadRelatedData))
            {
                return false;
            }

            if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(x: PortfolioAndDimSpecSettings, y: other.PortfolioAndDimSpecSettings))
            {
                return false;
            }

            if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(x: AuxiliaryInterfaces, y: other.AuxiliaryInterfaces))
            {
                return false;
            }

            if (!EqualityComparer<MotorProductDataId>.Default.Equals(x: MotorProductDataId, y: other.MotorProductDataId))
            {
                return false;
            }

            if (!EqualityComparer<ConfigurationRelatedData>.Default.Equals(x: ConfigurationRelatedData, y: other.ConfigurationRelatedData))
            {
                return false;
            }

            // The order-number pair is compared as one tuple through ObjectsEqual, while the other
            // members go through the default comparers.
            if (!LoadDistributionMotorOrderNumbers.ObjectsEqual(other.LoadDistributionMotorOrderNumbers))
            {
                
                return false;
            }

            if (LoadDistributionType != other.LoadDistributionType)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine takes the seven members in constructor order. The order-number pair
            // is hashed through the value tuple's GetHashCode, which combines the hashes of both
            // items.
            return HashCode.Combine(value1: LoadRelatedData, value2: PortfolioAndDimSpecSettings, value3: AuxiliaryInterfaces, value4: MotorProductDataId,
                            value5: ConfigurationRelatedData, value6: LoadDistributionMotorOrderNumbers, value7: LoadDistributionType);
        }
    }
}
