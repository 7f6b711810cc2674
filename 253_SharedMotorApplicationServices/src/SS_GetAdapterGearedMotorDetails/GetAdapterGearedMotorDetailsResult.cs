/*
 * Holds the outcome of an adapter geared motor details lookup: order numbers, series, voltage
 * data, catalog and geared motor data, configuration consequences, printing data and several
 * flags. The properties are get-only and are set once, in one of two constructors. The short
 * constructor records only the product id, the database availability flag and the successor flag,
 * and fills everything else with empty strings, nulls or fixed defaults. The full constructor
 * takes every value. Clone rebuilds the object through the full constructor, and Equals and
 * GetHashCode compare the same members in the same order.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails
{
    /// <summary>
    /// Because nothing can be changed after construction, a changed result has to be built anew, as
    /// Clone does through the full constructor.
    /// </summary>
    public class GetAdapterGearedMotorDetailsResult
        : EqualityComparerBase<GetAdapterGearedMotorDetailsResult>, ICloneable<GetAdapterGearedMotorDetailsResult>
    {
        public string MotorOrderNumber { get; }

        public string GearBoxOrderNumber { get; }

        public string Series { get; }

        public MotorVoltageData MotorVoltageData { get; }

        public GearedMotorCatalogData? GearedMotorCatalogData { get; }

        public AdapterGearedMotorData? GearedMotorData { get; }

        public MotorProductDataId DataId { get; }

        public MotorConfigurationConsequences? MotorConsequences { get; }

        public MotorConfigurationConsequences? GearboxConsequences { get; }

        public bool IsSpeedLimitedDueToVectorControl { get; }

        public bool IsOperationalDataAvailable { get; }

        public bool? ProductAvailableInDatabase { get; }

        public bool HasSuccessorProduct { get; }

        public bool UseThermalModel { get; }

        public GearboxDataForPrinting? GearboxDataForPrinting { get; }

        public MotorConfigChanges? ConfigurationChanges { get; }

        public bool LoadDistributionMotorSidesMatch { get; }

        public LoadDistributionType LoadDistributionType { get; }

        /// <summary>
        /// Used when only the identity and availability of a product are known. Reading
        /// MotorVoltageData or the other object members on such a result gives null, even where the
        /// property type is non-nullable.
        /// </summary>
        public GetAdapterGearedMotorDetailsResult(
            MotorProductDataId dataId,
            bool? productAvailableInDatabase,
            bool hasSuccessorProduct)
        {
            DataId = dataId;
            MotorOrderNumber = string.Empty;
            GearBoxOrderNumber = string.Empty;
            Series = string.Empty;
            // The null-forgiving operator only silences the nullable warning; the property really
            // holds null.
            MotorVoltageData = null!;
            GearedMotorCatalogData = null!;
            GearedMotorData = null!;
            IsSpeedLimitedDueToVectorControl = false;
            IsOperationalDataAvailable = false;
            ProductAvailableInDatabase = productAvailableInDatabase;
            HasSuccessorProduct = hasSuccessorProduct;
            MotorConsequences = null!;
            GearboxConsequences = null!;
            GearboxDataForPrinting = null!;
            UseThermalModel = false;
            ConfigurationChanges = null;
            // Unlike the other flags, this defaults to true, so an empty result reports matching
            // motor sides together with LoadDistributionType.None.
            LoadDistributionMotorSidesMatch = true;
            LoadDistributionType = LoadDistributionType.None;
        }

        /// <summary>
        /// Assigns every argument as given, without validation. Nested objects are stored by
        /// reference, so the caller and this result share them.
        /// </summary>
        public GetAdapterGearedMotorDetailsResult(
            string motorOrderNumber,
            string gearBoxOrderNumber,
            string series,
            MotorVoltageData motorVoltageData,
            GearedMotorCatalogData? gearedMotorCatalogData,
            AdapterGearedMotorData? gearedMotorData,
            MotorProductDataId dataId,
            MotorConfigurationConsequences? motorConsequences,
            MotorConfigurationConsequences? gearboxConsequences,
            bool isSpeedLimitedDueToVectorControl,
            bool isOperationalDataAvailable,
            bool? productAvailableInDatabase,
            bool hasSuccessorProduct,
            GearboxDataForPrinting? gearboxDataForPrinting,
            bool useThermalModel,
            MotorConfigChanges? configurationChanges,
            bool loadDistributionMotorSidesMatch,
            LoadDistributionType loadDistributionType)
        {
            MotorOrderNumber = motorOrderNumber;
            GearBoxOrderNumber = gearBoxOrderNumber;
            Series = series;
            MotorVoltageData = motorVoltageData;
            GearedMotorCatalogData = gearedMotorCatalogData;
            GearedMotorData = gearedMotorData;
            DataId = dataId;
            MotorConsequences = motorConsequences;
            GearboxConsequences = gearboxConsequences;
            IsSpeedLimitedDueToVectorControl = isSpeedLimitedDueToVectorControl;
            IsOperationalDataAvailable = isOperationalDataAvailable;
            ProductAvailableInDatabase = productAvailableInDatabase;
            HasSuccessorProduct = hasSuccessorProduct;
            UseThermalModel = useThermalModel;
            GearboxDataForPrinting = gearboxDataForPrinting;
            ConfigurationChanges = configurationChanges;
            LoadDistributionMotorSidesMatch = loadDistributionMotorSidesMatch;
            LoadDistributionType = loadDistributionType;
        }

        /// <summary>
        /// Nested objects that offer Clone are copied through it, and the null-conditional calls
        /// keep nulls from a short-constructor result. Strings, booleans and the enum are passed as
        /// values. GearboxDataForPrinting is passed as the same reference, so the clone still
        /// equals the source under the reference check in Equals. The argument order follows the
        /// full constructor, where gearboxDataForPrinting comes before useThermalModel.
        /// </summary>
        public GetAdapterGearedMotorDetailsResult Clone()
        {
            return new GetAdapterGearedMotorDetailsResult(
                MotorOrderNumber, GearBoxOrderNumber, Series,
                MotorVoltageData?.Clone()!,
                GearedMotorCatalogData?.Clone(),
                GearedMotorData?.Clone(),
                (DataId?.Clone() as MotorProductDataId)!,
                MotorConsequences?.Clone(), GearboxConsequences?.Clone(), IsSpeedLimitedDueToVectorControl, IsOperationalDataAvailable,
                ProductAvailableInDatabase, HasSuccessorProduct, GearboxDataForPrinting, UseThermalModel, ConfigurationChanges?.Clone(),
                LoadDistributionMotorSidesMatch, LoadDistributionType);
        }

        /// <summary>
        /// Returns early on the same instance or a non-matching type, then compares member by
        /// member and stops at the first difference.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GetAdapterGearedMotorDetailsResult other)
            {
                return false;
            }

            if (MotorOrderNumber != other.MotorOrderNumber) { return false; }
            if (GearBoxOrderNumber != other.GearBoxOrderNumber) { return false; }
            if (Series != other.Series) { return false; }
            // EqualityComparer.Default treats two nulls as equal and null against a value as
            // unequal; otherwise it calls the nested type's own Equals.
            if (!EqualityComparer<MotorVoltageData>.Default.Equals(MotorVoltageData, other.MotorVoltageData)) { return false; }
            if (!EqualityComparer<GearedMotorCatalogData?>.Default.Equals(GearedMotorCatalogData, other.GearedMotorCatalogData)) { return false; }
            if (!EqualityComparer<AdapterGearedMotorData?>.Default.Equals(GearedMotorData, other.GearedMotorData)) { return false; }
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId)) { return false; }
            if (!EqualityComparer<MotorConfigurationConsequences?>.Default.Equals(MotorConsequences, other.MotorConsequences)) { return false; }
            if (!EqualityComparer<MotorConfigurationConsequences?>.Default.Equals(GearboxConsequences, other.GearboxConsequences)) { return false; }
            if (IsSpeedLimitedDueToVectorControl != other.IsSpeedLimitedDueToVectorControl) { return false; }
            if (IsOperationalDataAvailable != other.IsOperationalDataAvailable) { return false; }
            // A null flag equals only another null flag. For example, null against false fails
            // here before the value comparison runs.
            if (ProductAvailableInDatabase.HasValue != other.ProductAvailableInDatabase.HasValue) { return false; }
            if (ProductAvailableInDatabase != other.ProductAvailableInDatabase) { return false; }
            if (HasSuccessorProduct != other.HasSuccessorProduct) { return false; }
            // This member is compared by identity, not content. Two separately built results with
            // equal printing data therefore differ, while a result and its clone match.
            if (!ReferenceEquals(GearboxDataForPrinting, other.GearboxDataForPrinting)) { return false; }
            if (UseThermalModel != other.UseThermalModel) { return false; }
            if (!EqualityComparer<MotorConfigChanges?>.Default.Equals(ConfigurationChanges, other.ConfigurationChanges)) { return false; }
            if (LoadDistributionMotorSidesMatch != other.LoadDistributionMotorSidesMatch) { return false; }
            if (LoadDistributionType != other.LoadDistributionType) { return false; }
            return true;
        }

        /// <summary>
        /// Uses the same members as Equals, so that results which compare equal also produce equal
        /// hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = default;
            hash.Add(EqualityComparer<string>.Default.GetHashCode(MotorOrderNumber));
            hash.Add(EqualityComparer<string>.Default.GetHashCode(GearBoxOrderNumber));
            hash.Add(EqualityComparer<string>.Default.GetHashCode(Series));
            // EqualityComparer.Default.GetHashCode returns 0 for null, so results from the short
            // constructor hash without throwing.
            hash.Add(EqualityComparer<MotorVoltageData>.Default.GetHashCode(MotorVoltageData!));
            hash.Add(EqualityComparer<GearedMotorCatalogData?>.Default.GetHashCode(GearedMotorCatalogData!));
            hash.Add(EqualityComparer<AdapterGearedMotorData?>.Default.GetHashCode(GearedMotorData!));
            hash.Add(EqualityComparer<MotorProductDataId>.Default.GetHashCode(DataId));
            hash.Add(EqualityComparer<MotorConfigurationConsequences?>.Default.GetHashCode(MotorConsequences!));
            hash.Add(EqualityComparer<MotorConfigurationConsequences?>.Default.GetHashCode(GearboxConsequences!));
            hash.Add(IsSpeedLimitedDueToVectorControl.GetHashCode());
            hash.Add(IsOperationalDataAvailable.GetHashCode());
            // A null bool? hashes to 0, and so does false. Adding 1 for a value spreads the three
            // states apart: null gives 0, false gives 0 + 1 = 1, and true gives 1 + 1 = 2.
            hash.Add(ProductAvailableInDatabase.GetHashCode() + (ProductAvailableInDatabase != null ? 1 : 0));
            hash.Add(HasSuccessorProduct.GetHashCode());
            // Equal references always give equal hashes, which keeps this consistent with the
            // identity check in Equals.
            hash.Add(GearboxDataForPrinting?.GetHashCode() ?? 0);
            hash.Add(UseThermalModel);
            // HashCode.Add uses the default comparer of the argument type, so a null
            // ConfigurationChanges contributes 0.
            hash.Add(ConfigurationChanges);
            hash.Add(LoadDistributionMotorSidesMatch);
            hash.Add(LoadDistributionType);
            return hash.ToHashCode();
        }
    }
}
