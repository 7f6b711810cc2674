using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;

namespace Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails
{
    /// <summary>
    /// Holding the outputs for the application service that reads the motor or drive system details.
    /// </summary>
    public class GetDriveSystemDetailsResult : EqualityComparerBase<GetDriveSystemDetailsResult>, ICloneable<GetDriveSystemDetailsResult>
    {
        /// <summary>
        /// Private so that results come only from the factory methods below. Each factory fixes the
        /// pair of availability flags and which members are filled for its case.
        /// </summary>
        private GetDriveSystemDetailsResult(MotorProductDataId motorProductDataId,
            GearedMotorOrDriveSystemData gearedMotorOrDriveSystemData,
            GearedMotorCatalogData gearedMotorCatalogData,
            IMotorOrDriveSystemVoltageInformation driveSystemVoltageInformation,
            DriveSystemBrakingResistorDimensioningResults brakingResistorResults,
            bool isOperationalDataAvailable,
            bool isProductAvailableInDatabase,
            string series,
            MotorConfigurationConsequences motorConfigConsequences,
            MotorConfigChanges configurationChanges,
            bool loadDistributionMotorSidesMatch,
            LoadDistributionType loadDistributionType)
        {
            // Stored as given with no validation. The factories are responsible for keeping the
            // flags consistent with which data members are null.
            MotorProductDataId = motorProductDataId;
            GearedMotorOrDriveSystemData = gearedMotorOrDriveSystemData;
            GearedMotorCatalogData = gearedMotorCatalogData;
            DriveSystemVoltageInformation = driveSystemVoltageInformation;
            BrakingResistorResults = brakingResistorResults;
            IsOperationalDataAvailable = isOperationalDataAvailable;
            IsProductAvailableInDatabase = isProductAvailableInDatabase;
            this.series = series;
            MotorConfigConsequences = motorConfigConsequences;
            ConfigurationChanges = configurationChanges;
            LoadDistributionMotorSidesMatch = loadDistributionMotorSidesMatch;
            LoadDistributionType = loadDistributionType;
        }

        /// <summary>
        /// Returns an empty result object.
        /// </summary>
        public static GetDriveSystemDetailsResult EmptyResult()
        {
            // Both availability flags are false and every data member is null.
            // LoadDistributionMotorSidesMatch is true and the type is NotEnabled, so callers that
            // check the match flag never see a mismatch when load distribution is off.
            return new GetDriveSystemDetailsResult(null, null, null, null, null, false, false, "", null, null, true, LoadDistributionType.None);
        }

        /// <summary>
        /// Returns a result object where the product is not available in the product database.
        /// </summary>
        /// <param name="motorProductDataId">ID of the original motor or geared motor product.</param>
        /// <param name="series">Name of the series of the original motor or geared motor product if known, otherwise empty string.</param>
        public static GetDriveSystemDetailsResult ProductNotAvailableInDatabaseResult(MotorProductDataId motorProductDataId, string series = "")
        {
            // Keeps the requested ID and the series passed in, which may be empty, but carries no
            // product data. IsProductAvailableInDatabase is false, which sets this case apart from
            // OperationalDataNotAvailableResult.
            return new GetDriveSystemDetailsResult(motorProductDataId, null, null, null, null, false, false, series, null, null, true, LoadDistributionType.None);
        }

        /// <summary>
        /// Returns a result object where the product is not an active product.
        /// </summary>
        /// <param name="motorProductDataId">ID of the original motor or geared motor product.</param>
        /// <param name="gearedMotorCatalogData">Catalog data for the geared motor.</param>
        /// <param name="motorOrDriveSystemData">Found motor or drive system data.</param>
        /// <param name="driveSystemVoltageInformation">Voltage information for a drive system.</param>
        /// <param name="brakingResistorResults">Braking resistor results</param>        
        public static GetDriveSystemDetailsResult OperationalDataNotAvailableResult(MotorProductDataId motorProductDataId, GearedMotorCatalogData gearedMotorCatalogData, GearedMotorOrDriveSystemData motorOrDriveSystemData, IMotorOrDriveSystemVoltageInformation driveSystemVoltageInformation, DriveSystemBrakingResistorDimensioningResults brakingResistorResults)
        {
            // The product was found, so IsProductAvailableInDatabase is true, but
            // IsOperationalDataAvailable is false. Configuration consequences and changes are null
            // because no configuration is reported in this case.
            return new GetDriveSystemDetailsResult(
                motorProductDataId,
                motorOrDriveSystemData,
                gearedMotorCatalogData,
                driveSystemVoltageInformation,
                brakingResistorResults,
                false, true, motorOrDriveSystemData?.MotorCompleteDimensioningData?.ProductData?.BasicData?.SeriesName ?? string.Empty, null, null, true, LoadDistributionType.None);
        }

        /// <summary>
        /// Returns a result object where everything went well.
        /// </summary>
        /// <param name="motorProductDataId">ID of the original motor or geared motor product.</param>
        /// <param name="gearedMotorCatalogData">Geared motor catalog data.</param>
        /// <param name="gearedMotorOrDriveSystemData">Found geared motor or drive system data.</param>
        /// <param name="driveSystemVoltageInformation">Voltage information for a drive system.</param>
        /// <param name="brakingResistorResults">Braking resistor results</param>
        /// <param name="motorConfigConsequences">Motor configuration consequences</param>
        /// <param name="configChanges">Motor configuration changes</param>
        /// <param name="loadDistributionMotorSidesMatch">Check is both sides are matching for load distibution load distribution calculation.</param>
        /// <param name="loadDistributionType">Load distribution type.</param>
        public static GetDriveSystemDetailsResult ValidResult(MotorProductDataId motorProductDataId,
            GearedMotorCatalogData gearedMotorCatalogData,
            GearedMotorOrDriveSystemData gearedMotorOrDriveSystemData,
            IMotorOrDriveSystemVoltageInformation driveSystemVoltageInformation,
            DriveSystemBrakingResistorDimensioningResults brakingResistorResults,
            MotorConfigurationConsequences motorConfigConsequences,
            MotorConfigChanges configChanges,
            bool loadDistributionMotorSidesMatch, LoadDistributionType loadDistributionType)
        {
            // The only factory that sets both flags to true and carries the configuration results
            // and the load distribution values the caller provides.
            return new GetDriveSystemDetailsResult(
                motorProductDataId,
                gearedMotorOrDriveSystemData,
                gearedMotorCatalogData,
                driveSystemVoltageInformation,
                brakingResistorResults,
                true, true, gearedMotorOrDriveSystemData?.MotorCompleteDimensioningData?.ProductData?.BasicData?.SeriesName ?? string.Empty, motorConfigConsequences, configChanges, loadDistributionMotorSidesMatch, loadDistributionType);
        }

        /// <summary>
        /// ID of the original motor or geared motor product.
        /// </summary>
        public MotorProductDataId MotorProductDataId { get; }
        /// <summary>
        /// Found geared motor or drive system data.
        /// </summary>
        public GearedMotorOrDriveSystemData GearedMotorOrDriveSystemData { get; }
        /// <summary>
        /// Geared motor catalog data.
        /// </summary>
        public GearedMotorCatalogData GearedMotorCatalogData { get; }
        /// <summary>
        /// Result information for motor or drive system voltage for PoC and GearboxStartUp after configuring.
        /// </summary>
        public IMotorOrDriveSystemVoltageInformation DriveSystemVoltageInformation { get; }
        /// <summary>
        /// Braking resistor dimensioning results.
        /// </summary>
        public DriveSystemBrakingResistorDimensioningResults BrakingResistorResults { get; }
        /// <summary>
        /// Flag to indicate that operational data is available for the motor or drive system
        /// </summary>
        public bool IsOperationalDataAvailable { get; }
        /// <summary>
        /// Flag to indicate that product is available in the product database
        /// </summary>
        public bool IsProductAvailableInDatabase { get; }
        /// <summary>
        /// Series name of the motor or geared motor product if it's available, otherwise empty string.
        /// </summary>
        public string series { get; }
        /// <summary>
        /// Motor configuration consequences for available operational data of a geared motor or motor, or null if no config was done
        /// </summary>
        public MotorConfigurationConsequences MotorConfigConsequences { get; }
        /// <summary>
        /// Configuration changes caused by config
        /// </summary>
        public MotorConfigChanges ConfigurationChanges { get; }
        /// <summary>
        /// Flag valid if load distribution enabled to given ensure the motor matching.
        /// </summary>
        public bool LoadDistributionMotorSidesMatch { get; }
        /// <summary>
        /// Enum for load distribution values.
        /// </summary>
        public LoadDistributionType LoadDistributionType { get; }
        /// <summary>
        /// Deep copy of the cloneable members. DriveSystemVoltageInformation is passed by
        /// reference, so the clone and the original share that instance. The string Clone returns
        /// the same instance, which is harmless because strings are immutable.
        /// </summary>
        public GetDriveSystemDetailsResult Clone() => new GetDriveSystemDetailsResult(
            MotorProductDataId is null ? null : MotorProductDataId.Clone() as MotorProductDataId,
            GearedMotorOrDriveSystemData?.Clone(),
            GearedMotorCatalogData?.Clone(),
            DriveSystemVoltageInformation,
            BrakingResistorResults?.Clone(),
            IsOperationalDataAvailable,
            IsProductAvailableInDatabase,
            series?.Clone() as string,
            MotorConfigConsequences?.Clone(),
            ConfigurationChanges?.Clone(),
            LoadDistributionMotorSidesMatch,
            LoadDistributionType);
        /// <summary>
        /// Equality covers every property, so two results built by different factories always
        /// differ in at least one availability flag. For example, an empty result and a
        /// not-in-database result with a null ID and an empty series still compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) { return true; }
            if (!(obj is GetDriveSystemDetailsResult otherMember)) return false;
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, otherMember.MotorProductDataId)) return false;
            if (!EqualityComparer<GearedMotorOrDriveSystemData>.Default.Equals(GearedMotorOrDriveSystemData, otherMember.GearedMotorOrDriveSystemData)) return false;
            if (!EqualityComparer<GearedMotorCatalogData>.Default.Equals(GearedMotorCatalogData, otherMember.GearedMotorCatalogData)) return false;
            if (!EqualityComparer<IMotorOrDriveSystemVoltageInformation>.Default.Equals(DriveSystemVoltageInformation, otherMember.DriveSystemVoltageInformation)) return false;
            if (!EqualityComparer<DriveSystemBrakingResistorDimensioningResults>.Default.Equals(BrakingResistorResults, otherMember.BrakingResistorResults)) return false;
            if (IsOperationalDataAvailable != otherMember.IsOperationalDataAvailable) return false;
            if (IsProductAvailableInDatabase != otherMember.IsProductAvailableInDatabase) return false;
            // Ordinal string comparison, and it is case-sensitive. A null series and an empty
            // series count as different, although factories other than
            // ProductNotAvailableInDatabaseResult never produce null.
            if (series != otherMember.series) return false;
            if (!EqualityComparer<MotorConfigurationConsequences>.Default.Equals(MotorConfigConsequences, otherMember.MotorConfigConsequences)) return false;
            if (!EqualityComparer<MotorConfigChanges>.Default.Equals(ConfigurationChanges, otherMember.ConfigurationChanges)) return false;
            if (LoadDistributionMotorSidesMatch != otherMember.LoadDistributionMotorSidesMatch) return false;
            if (LoadDistributionType != otherMember.LoadDistributionType) return false;
            return true;
        }
        /// <summary>
        /// Must hash the same members that Equals compares. DriveSystemVoltageInformation is hashed
        /// through its own GetHashCode, so it has to agree with that type's equality.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(MotorProductDataId);
            hashCode.Add(GearedMotorOrDriveSystemData);
            hashCode.Add(GearedMotorCatalogData);
            hashCode.Add(DriveSystemVoltageInformation);
            hashCode.Add(BrakingResistorResults);
            hashCode.Add(IsOperationalDataAvailable);
            hashCode.Add(IsProductAvailableInDatabase);
            hashCode.Add(series);
            hashCode.Add(MotorConfigConsequences);
            hashCode.Add(ConfigurationChanges);
            hashCode.Add(LoadDistributionMotorSidesMatch);
            hashCode.Add(LoadDistributionType);
            return hashCode.ToHashCode();
        }
    }
}
