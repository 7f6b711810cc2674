using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails
{
    /// <summary>
    /// Class for holding the inputs for the application service that reads the motor or drive system details.
    /// </summary>
    public class GetDriveSystemDetailsInput : EqualityComparerBase<GetDriveSystemDetailsInput>, ICloneable<GetDriveSystemDetailsInput>
    {
        /// <summary>
        /// Creates an input object.
        /// </summary>
        /// <param name="motorProductDataId">ID of the original motor or geared motor product if known, otherwise null.</param>
        /// <param name="loadRelatedData">Individual load situations to be checked.</param>
        /// <param name="portfolioAndDimSpecSettings">Portfolio and dimensioning settings.</param>
        /// <param name="auxiliaryInterfaces">Operational auxiliary interfaces.</param>
        /// <param name="configurationResultsProvider">Provider of the motor config input and the result of the motor config result and config state after configuring.</param>
        /// <param name="useConfiguration">Flag to indicate whether to do motor configuration.</param>
        /// <param name="brakingResistorDimensioning">Mode for braking resistor dimensioning (values from an existing drive system, or an intended drive system, or nothing if braking resistor was not specified).</param> 
        /// <param name="loadDistributionMotorOrderNumbers">Two motor order numbers to be used for motor matching check and load distribution check if wellVentilatedFourPoleMotorOrderNumber are not specified.</param>
        /// <param name="loadDistributionType">Load distribution type.</param>
        public GetDriveSystemDetailsInput(MotorProductDataId motorProductDataId,
                LoadRelatedData loadRelatedData,
                PortfolioAndDimSpecSettings portfolioAndDimSpecSettings,
                AuxiliaryInterfaces auxiliaryInterfaces,
                IDriveSystemConfigurationResultsProvider configurationResultsProvider,
                bool useConfiguration,
                IDriveSystemBrakingResistorDimensioning brakingResistorDimensioning,
                (AllMotorOrderNumbers driveEndMotorOrderNumbers, AllMotorOrderNumbers nonDriveEndMotorOrderNumbers) loadDistributionMotorOrderNumbers,
                LoadDistributionType loadDistributionType)
        {
            // Stores every argument as given, with no null checks, so each property may be null
            // unless the caller guarantees otherwise.
            MotorProductDataId = motorProductDataId;
            LoadRelatedData = loadRelatedData;
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            AuxiliaryInterfaces = auxiliaryInterfaces;
            ConfigurationResultsProvider = configurationResultsProvider;
            UseConfiguration = useConfiguration;
            BrakingResistorDimensioning = brakingResistorDimensioning;    
            LoadDistributionMotorOrderNumbers = loadDistributionMotorOrderNumbers;
            LoadDistributionType = loadDistributionType;
        }

        /// <summary>
        /// ID of the original motor or geared motor product if known, otherwise null.
        /// </summary>
        public MotorProductDataId MotorProductDataId { get; }
        /// <summary>
        /// Individual load situations to be checked.
        /// </summary>
        public LoadRelatedData LoadRelatedData { get; }
        /// <summary>
        /// PortfolioAndDimSpecSettings 
        /// </summary>
        public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }
        /// <summary>
        /// Auxiliary interfaces
        /// </summary>
        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }
        /// <summary>
        /// Provider for the motor configuration input and results.
        /// </summary>
        public IDriveSystemConfigurationResultsProvider ConfigurationResultsProvider { get; }
        /// <summary>
        /// Flag to indicate whether to use the config input values for configuring motor
        /// </summary>
        public bool UseConfiguration { get; }
        /// <summary>
        /// Mode for braking resistor dimensioning (values from an existing drive system, or an intended drive system, or nothing if braking resistor was not specified).
        /// </summary>
        public IDriveSystemBrakingResistorDimensioning BrakingResistorDimensioning { get; }
        /// <summary>
        /// Two motor order numbers to be used for motor matching check and load distribution check if wellVentilatedFourPoleMotorOrderNumbers are not specified.
        /// </summary>
        public (AllMotorOrderNumbers driveEndMotorOrderNumbers, AllMotorOrderNumbers nonDriveEndMotorOrderNumbers) LoadDistributionMotorOrderNumbers { get; }
        /// <summary>
        /// Enum type for load distribution.
        /// </summary>
        public LoadDistributionType LoadDistributionType { get; }
        /// <summary>
        /// Deep copy for all reference members except BrakingResistorDimensioning, which is passed
        /// by reference, so a clone shares that instance with the original. Each nullable member
        /// stays null in the clone instead of throwing.
        /// </summary>
        public GetDriveSystemDetailsInput Clone() => new GetDriveSystemDetailsInput(
            MotorProductDataId is null ? null : MotorProductDataId.Clone() as MotorProductDataId,
            LoadRelatedData?.Clone(),
            PortfolioAndDimSpecSettings?.Clone(),
            AuxiliaryInterfaces?.Clone(),
            ConfigurationResultsProvider?.Clone(),
            UseConfiguration,
            BrakingResistorDimensioning,
            (driveEndMotorOrderNumbers: LoadDistributionMotorOrderNumbers.driveEndMotorOrderNumbers?.Clone(), nonDriveEndMotorOrderNumbers: LoadDistributionMotorOrderNumbers.nonDriveEndMotorOrderNumbers?.Clone()),
            LoadDistributionType);
        /// <summary>
        /// Value equality over every property. It must stay in step with GetHashCode: a property
        /// added to one and not the other breaks lookups of equal inputs in hash-based caches and
        /// dictionaries.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) { return true; }
            if (!(obj is GetDriveSystemDetailsInput otherMember)) return false;
            // EqualityComparer.Default treats two nulls as equal and a null and a non-null as
            // different, so optional members such as an unknown product ID compare without a null
            // check.
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, otherMember.MotorProductDataId)) return false;
            if (!EqualityComparer<LoadRelatedData>.Default.Equals(LoadRelatedData, otherMember.LoadRelatedData)) return false;
            if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(PortfolioAndDimSpecSettings, otherMember.PortfolioAndDimSpecSettings)) return false;
            if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, otherMember.AuxiliaryInterfaces)) return false;
            if (!EqualityComparer<IDriveSystemConfigurationResultsProvider>.Default.Equals(ConfigurationResultsProvider, otherMember.ConfigurationResultsProvider)) return false;
            if (UseConfiguration != otherMember.UseConfiguration) return false;
            if (!EqualityComparer<IDriveSystemBrakingResistorDimensioning>.Default.Equals(BrakingResistorDimensioning, otherMember.BrakingResistorDimensioning)) return false;
            // The two-motor tuple is compared with ObjectsEqual instead of the default comparer,
            // so the same helper decides equality for both drive-end and non-drive-end order
            // numbers.
            if (!LoadDistributionMotorOrderNumbers.ObjectsEqual(otherMember.LoadDistributionMotorOrderNumbers)) return false;
            if (LoadDistributionType != otherMember.LoadDistributionType) return false;
            return true;
        }
        /// <summary>
        /// Hashes the same members that Equals compares, so equal inputs give equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(MotorProductDataId);
            hashCode.Add(LoadRelatedData);
            hashCode.Add(PortfolioAndDimSpecSettings);
            hashCode.Add(AuxiliaryInterfaces);
            hashCode.Add(ConfigurationResultsProvider);
            hashCode.Add(UseConfiguration);
            // The braking resistor mode is hashed through the default comparer like the other
            // members. A null value adds a fixed hash and does not throw.
            hashCode.Add(EqualityComparer<IDriveSystemBrakingResistorDimensioning>.Default.GetHashCode(BrakingResistorDimensioning));
            hashCode.Add(LoadDistributionMotorOrderNumbers);
            hashCode.Add(LoadDistributionType);
            return hashCode.ToHashCode();
        }
    }
}
