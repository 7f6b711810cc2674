/*
 * Holds the outcome of a geared motor detail lookup as an object whose properties are only set in
 * a constructor. A short constructor builds a result that carries just the product id,
 * availability flags and series, leaving the detail data unset or at defaults, while the full
 * constructor takes every value. Clone copies the nested detail objects, and Equals and
 * GetHashCode compare and hash the same eighteen properties, so two results built from equal
 * inputs match in dictionaries and sets.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails
{
    /// <summary>
    /// Equality and cloning work field by field; a new property must be added to the full
    /// constructor, Clone, Equals and GetHashCode together, or copies and comparisons will silently
    /// ignore it.
    /// </summary>
    public class GetGearedMotorDetailsResult
        : EqualityComparerBase<GetGearedMotorDetailsResult>, ICloneable<GetGearedMotorDetailsResult>
    {
        public string OrderNumber { get; }
        public string Series { get; }
        public MotorVoltageData MotorVoltageData { get; }
        public GearedMotorCatalogData GearedMotorCatalogData { get; }
        public GearedMotorOrDriveSystemData GearedMotorData { get; }
        public GearboxDataForPrinting GearboxDataForPrinting { get; }
        public MotorProductDataId DataId { get; }
        public MotorConfigurationConsequences MotorConsequences { get; }
        public MotorConfigChanges ConfigurationChanges { get; }
        public bool IsSpeedLimitedDueToVectorControl { get; }
        public bool IsOperationalDataAvailable { get; }
        /// <summary>
        /// Nullable, so it has three states: true, false, or null when availability is not known.
        /// </summary>
        public bool? ProductAvailableInDatabase { get; }
        public bool HasSuccessorProduct { get; }
        public bool UseThermalModel { get; }
        public bool LoadDistributionMotorSidesMatch { get; }
        public LoadDistributionType LoadDistributionType { get; }
        public IntegratedComponentsData IntegratedComponentsData { get; }
        public MotorRegenerativePowers MotorRegenerativePowers { get; }

        /// <summary>
        /// Builds a result that carries no detail data: OrderNumber and MotorConsequences stay
        /// null, the flags start false, and series defaults to the empty string when it is not
        /// passed.
        /// </summary>
        public GetGearedMotorDetailsResult(
            MotorProductDataId dataId,
            bool? productAvailableInDatabase,
            bool hasSuccessorProduct,
            string series = "")
        {
            DataId = dataId;
            Series = series;
            MotorVoltageData = null;
            GearedMotorCatalogData = null;
            GearedMotorData = null;
            IsOperationalDataAvailable = false;
            HasSuccessorProduct = hasSuccessorProduct;
            IsSpeedLimitedDueToVectorControl = false;
            GearboxDataForPrinting = null;
            ProductAvailableInDatabase = productAvailableInDatabase;
            UseThermalModel = false;
            ConfigurationChanges = null;
            // This constructor sets the side-match flag to true and the load distribution type to
            // None.
            LoadDistributionMotorSidesMatch = true;
            LoadDistributionType = LoadDistributionType.None;
            // The integrated components object is never left null, so Clone and Equals can call
            // into it without a null check.
            IntegratedComponentsData = new IntegratedComponentsData(null, null);
            MotorRegenerativePowers = null;
        }

        /// <summary>
        /// Takes every property; only integratedComponentsData is replaced when null, and all other
        /// arguments are stored as given, nulls included.
        /// </summary>
        public GetGearedMotorDetailsResult(
            string orderNumber,
            string series,
            MotorVoltageData motorVoltageData,
            GearedMotorCatalogData gearedMotorCatalogData,
            GearedMotorOrDriveSystemData gearedMotorOrDrivesystemData,
            MotorProductDataId dataId,
            MotorConfigurationConsequences motorConsequences,
            bool isSpeedLimitedDueToVectorControl,
            bool isOperationalDataAvailable,
            bool? productAvailableInDatabase,
            bool hasSuccessorProduct,
            GearboxDataForPrinting gearboxDataForPrinting,
            bool useThermalModel,
            MotorConfigChanges configurationChanges,
            bool loadDistributionMotorSidesMatch,
            LoadDistributionType loadDistributionType,
            IntegratedComponentsData integratedComponentsData,
            MotorRegenerativePowers motorRegenerativePowers)
        {
            OrderNumber = orderNumber;
            Series = series;
            MotorVoltageData = motorVoltageData;
            GearedMotorCatalogData = gearedMotorCatalogData;
            GearedMotorData = gearedMotorOrDrivesystemData;
            DataId = dataId;
            MotorConsequences = motorConsequences;
            ConfigurationChanges = configurationChanges;
            IsSpeedLimitedDueToVectorControl = isSpeedLimitedDueToVectorControl;
            IsOperationalDataAvailable = isOperationalDataAvailable;
            ProductAvailableInDatabase = productAvailableInDatabase;
            HasSuccessorProduct = hasSuccessorProduct;
            GearboxDataForPrinting = gearboxDataForPrinting;
            UseThermalModel = useThermalModel;
            LoadDistributionMotorSidesMatch = loadDistributionMotorSidesMatch;
            LoadDistributionType = loadDistributionType;
            MotorRegenerativePowers = motorRegenerativePowers;
            // Same null guard as the short constructor, keeping IntegratedComponentsData non-null
            // on every instance.
            IntegratedComponentsData = integratedComponentsData ?? new IntegratedComponentsData(null, null);
        }

        /// <summary>
        /// Returns a new result built through the full constructor; nested data objects are cloned
        /// where present, while strings, flags, the enum and GearboxDataForPrinting are passed on
        /// as the same values or references.
        /// </summary>
        public GetGearedMotorDetailsResult Clone()
        {
            // The cast uses as, so if DataId.Clone returns something that is not a
            // MotorProductDataId the copy gets a null id rather than throwing.
            MotorProductDataId? dataId = null;

            if (DataId is not null)
            {
                dataId = DataId.Clone() as MotorProductDataId;
            }

            MotorVoltageData motorVoltageData = null;

            if (MotorVoltageData is not null)
            {
                motorVoltageData = MotorVoltageData.Clone();
            }

            GearedMotorCatalogData gearedMotorCatalogData = null;

            if (GearedMotorCatalogData is not null)
            {
                gearedMotorCatalogData = GearedMotorCatalogData.Clone();
            }

            GearedMotorOrDriveSystemData gearedMotorOrDriveSystemData = null;

            if (GearedMotorData is not null)
            {
                gearedMotorOrDriveSystemData = GearedMotorData.Clone();
            }

            return new GetGearedMotorDetailsResult(
                OrderNumber,
                Series,
                motorVoltageData,
                gearedMotorCatalogData,
                gearedMotorOrDriveSystemData,
                dataId,
                MotorConsequences?.Clone(),
                IsSpeedLimitedDueToVectorControl,
                IsOperationalDataAvailable,
                ProductAvailableInDatabase,
                HasSuccessorProduct,
                GearboxDataForPrinting,
                UseThermalModel,
                ConfigurationChanges?.Clone(),
                LoadDistributionMotorSidesMatch,
                LoadDistributionType,
                IntegratedComponentsData.Clone(),
                MotorRegenerativePowers?.Clone());
        }

        /// <summary>
        /// Checks each property in turn and returns false at the first difference; nested objects
        /// go through EqualityComparer Default, which treats two nulls as equal and calls the
        /// type's own Equals otherwise.
        /// </summary>
        public override bool Equals(object? obj)
        {
            // Both operands are typed as object here, so this is a reference check that short-cuts
            // comparing an instance with itself.
            if (this == obj)
            {
                return true;
            }

            if (obj is not GetGearedMotorDetailsResult other)
            {
                return false;
            }

            if (OrderNumber != other.OrderNumber)
            {
                return false;
            }

            if (Series != other.Series)
            {
                return false;
            }

            if (!EqualityComparer<MotorVoltageData>.Default.Equals(MotorVoltageData, other.MotorVoltageData))
            {
                return false;
            }

            if (!EqualityComparer<GearedMotorCatalogData>.Default.Equals(GearedMotorCatalogData, other.GearedMotorCatalogData))
            {
                return false;
            }

            if (!EqualityComparer<GearedMotorOrDriveSystemData>.Default.Equals(GearedMotorData, other.GearedMotorData))
            {
                return false;
            }

            if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId))
            {
                return false;
            }

            if (!EqualityComparer<MotorConfigurationConsequences>.Default.Equals(MotorConsequences, other.MotorConsequences))
            {
                return false;
            }

            if (!EqualityComparer<MotorConfigChanges>.Default.Equals(ConfigurationChanges, other.ConfigurationChanges))
            {
                return false;
            }

            if (IsSpeedLimitedDueToVectorControl != other.IsSpeedLimitedDueToVectorControl)
            {
                return false;
            }

            if (IsOperationalDataAvailable != other.IsOperationalDataAvailable)
            {
                return false;
            }

            // Rejects a pair where one value is null and the other is not; the lifted != below
            // then handles the remaining cases, where both are null or both hold a value.
            if (ProductAvailableInDatabase.HasValue != other.ProductAvailableInDatabase.HasValue)
            {
                return false;
            }

            if (ProductAvailableInDatabase != other.ProductAvailableInDatabase)
            {
                return false;
            }

            if (HasSuccessorProduct != other.HasSuccessorProduct)
            {
                return false;
            }

            // Compared with the != operator rather than EqualityComparer, so unless that type
            // overloads the operator this is a reference comparison.
            if (GearboxDataForPrinting != other.GearboxDataForPrinting)
            {
                return false;
            }

            if (UseThermalModel != other.UseThermalModel)
            {
                return false;
            }

            if (LoadDistributionMotorSidesMatch != other.LoadDistributionMotorSidesMatch)
            {
                return false;
            }

            if (LoadDistributionType != other.LoadDistributionType)
            {
                return false;
            }

            if (!EqualityComparer<IntegratedComponentsData>.Default.Equals(IntegratedComponentsData, other.IntegratedComponentsData))
            {
                return false;
            }

            if (!EqualityComparer<MotorRegenerativePowers>.Default.Equals(MotorRegenerativePowers, other.MotorRegenerativePowers))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the same properties Equals compares; the order of Add calls differs from Equals
        /// but that does not affect consistency, since equal instances still feed equal values in
        /// the same order.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();

            hashCode.Add(OrderNumber);
            hashCode.Add(Series);
            hashCode.Add(MotorVoltageData);
            hashCode.Add(GearedMotorCatalogData);
            hashCode.Add(GearedMotorData);
            hashCode.Add(MotorConsequences);
            hashCode.Add(ConfigurationChanges);
            hashCode.Add(IsSpeedLimitedDueToVectorControl);
            hashCode.Add(IsOperationalDataAvailable);
            // Folds the nullable flag into one int: null gives 0 plus 0 equals 0, false gives 0
            // plus 1 equals 1, and true gives 1 plus 1 equals 2, so the three states hash
            // differently.
            hashCode.Add(ProductAvailableInDatabase.GetHashCode() + (ProductAvailableInDatabase.HasValue ? 1 : 0));
            hashCode.Add(HasSuccessorProduct);
            hashCode.Add(GearboxDataForPrinting);
            hashCode.Add(UseThermalModel);
            hashCode.Add(DataId);
            hashCode.Add(LoadDistributionMotorSidesMatch);
            hashCode.Add(LoadDistributionType);
            hashCode.Add(IntegratedComponentsData);
            hashCode.Add(MotorRegenerativePowers);

            return hashCode.ToHashCode();
        }
    }
}
