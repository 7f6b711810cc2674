/*
 * Holds the result of a motor details lookup: identity, catalog and voltage data, and one complete
 * dimensioning object that most derived properties (curves, status, maximum torque, braking
 * checks) read through null-conditional chains. Those derived properties return null whenever that
 * object or any step in the chain is missing. One constructor covers a product without
 * dimensioning data and fills neutral defaults; the other sets every stored property as given.
 * Clone rebuilds an instance through the full constructor with copies of the nested objects.
 * Equals and GetHashCode use the same fifteen stored properties and leave out the computed ones,
 * which follow from CompleteDimensioningData.
 */
#region Using Directives

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.Significance;
using System.Collections.Generic;

#endregion

namespace Shared.Motor.ApplicationServices.SS_GetMotorDetails
{
    /// <summary>
    /// All stored properties are get-only and are set only by the constructors; the computed
    /// properties read CompleteDimensioningData on every access and hold no state of their own.
    /// </summary>
    public class GetMotorDetailsResult : EqualityComparerBase<GetMotorDetailsResult>, ICloneable<GetMotorDetailsResult>
    {

        #region Properties

        public MotorProductDataId DataId { get; }

        public string OrderNumber { get; }

        public string Series { get; }

        public MotorVoltageData MotorVoltageData { get; }

        public CatalogData CatalogData { get; }

        public MotorCompleteDimensioningData CompleteDimensioningData { get; }

        /// <summary>
        /// Three states: null, true or false; Equals keeps null apart from false.
        /// </summary>
        public bool? ProductAvailableInDatabase { get; }

        #region Dimensioning data and results information

        #region Dependent information

        public bool IsOperationalDataAvailable { get; }

        public bool HasSuccessorProduct { get; }

        public bool IsSpeedLimitedDueToVectorControl { get; }

        /// <summary>
        /// Each of these forwards a part of CompleteDimensioningData and is null when that object
        /// is null, as after the short constructor.
        /// </summary>
        public MotorDataAdjusted AdjustedData => CompleteDimensioningData?.AdjustedData;

        public MotorProductData MotorProductData => CompleteDimensioningData?.ProductData;

        public RotaryMotorDimensioningResults DimensioningResults => CompleteDimensioningData?.DimensioningResults;

        public MotorDimensioningStatus DimensioningStatus => CompleteDimensioningData?.DimensioningStatus;

        /// <summary>
        /// Uses MaxTorque from the product's operational data first; only when that chain yields
        /// null does it fall back to GetMaxY on the adjusted maximum curve, cast so both sides are
        /// SZDouble?. For example, with OperationalData null but a max curve present, the curve's
        /// GetMaxY value is returned; with neither present, the result is null.
        /// </summary>
        public SZDouble? MotorMaxTorque => CompleteDimensioningData?.ProductData?.OperationalData?.MaxTorque ?? (SZDouble?)CompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.MaxCurveAccessor?.GetMaxY();

        public ElectricalBrakingChecksResult ElectricalBrakingChecksResult => CompleteDimensioningData?.ElectricalBrakingChecksResult;

        #endregion

        #region Chart Related

        /// <summary>
        /// The adjusted chart curves come from AdjustedData.MotorCurvesAdjusted, so each is null if
        /// the adjusted data or its curve set is missing.
        /// </summary>
        public ICurve2DAccessor ContinousCurve => AdjustedData?.MotorCurvesAdjusted?.ContinuousCurveAccessor;

        public ICurve2DAccessor MaxTorqueCurve => AdjustedData?.MotorCurvesAdjusted?.MaxCurveAccessor;

        /// <summary>
        /// Unlike the adjusted curves, the load envelope and the alternative continuous curve are
        /// read straight from CompleteDimensioningData.
        /// </summary>
        public List<CurvePoint2D> LoadEnvelopeCurve => CompleteDimensioningData?.LoadEnvelopeCurve;

        public ICurve2DAccessor AlternativeContinuousCurve => CompleteDimensioningData?.AlternativeContinuousCurve;

        public ICurve2DAccessor VoltageLimitCurve => AdjustedData?.MotorCurvesAdjusted?.VoltageLimitCurveAccessor;

        public ICurve2DAccessor MaxTorqueCurveWithStf => AdjustedData?.MotorCurvesAdjusted?.MaxCurveWithStfAccessor;

        public ICurve2DAccessor VoltageLimitCurveWithStf => AdjustedData?.MotorCurvesAdjusted?.VoltageLimitCurveWithStfAccessor;

        public ILoadCharacteristics LoadCharacteristics => CompleteDimensioningData?.LoadCharacteristics;

        #endregion

        #region Config changes

        public MotorConfigChanges ConfigurationChanges { get; }

        public bool LoadDistributionMotorSidesMatch { get; }

        public LoadDistributionType LoadDistributionType { get; }

        #endregion

        public IntegratedComponentsData IntegratedComponentsData { get; }

        #region Regeneration - Potentials results

        public MotorRegenerativePowers MotorRegenerativePowers { get; }

        #endregion

        /// <summary>
        /// Combines three checks with SumStateCalculator.GetSumState: dimensioning applicability,
        /// electrical braking applicability and whether the load currents can be calculated. A
        /// missing source adds Unknown rather than being dropped, so the list always has three
        /// entries.
        /// </summary>
        public ValidationResult Ok_SumStatus => SumStateCalculator.GetSumState(
                                                    new List<ValidationResult>
                                                    {
                                                       DimensioningStatus?.Ok_Applicability ?? ValidationResult.Unknown,
                                                       CompleteDimensioningData?.ElectricalBrakingChecksResult?.Ok_Applicability ?? ValidationResult.Unknown,
                                                       CompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Unknown,
                                                    });
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every property at its language default: references null, flags false,
        /// ProductAvailableInDatabase null and LoadDistributionType at its zero value. This differs
        /// from the short constructor, so the two do not produce equal results.
        /// </summary>
        public GetMotorDetailsResult() { }

        /// <summary>
        /// Used for a product that has only an id, an availability flag and a successor flag; all
        /// dimensioning-related values get fixed neutral defaults.
        /// </summary>
        public GetMotorDetailsResult
        (
            MotorProductDataId dataId,
            bool? productAvailableInDatabase,
            bool hasSuccessorProduct
        )
        {
            this.DataId = dataId;
            this.OrderNumber = null;
            // Series is set to an empty string rather than null; Equals compares strings by value,
            // so an instance with an empty Series is not equal to one with a null Series.
            this.Series = string.Empty;
            this.MotorVoltageData = null;
            this.CatalogData = null;
            this.CompleteDimensioningData = null;
            this.IsOperationalDataAvailable = false;
            this.HasSuccessorProduct = hasSuccessorProduct;
            this.IsSpeedLimitedDueToVectorControl = false;
            this.ProductAvailableInDatabase = productAvailableInDatabase;
            this.ConfigurationChanges = null;
            // With no load data, the motor sides count as matching and no distribution type is
            // set.
            this.LoadDistributionMotorSidesMatch = true;
            this.LoadDistributionType = LoadDistributionType.None;
            // Creates an IntegratedComponentsData from two null arguments, so this property is not
            // null on this path.
            this.IntegratedComponentsData = new IntegratedComponentsData(null, null);
            this.MotorRegenerativePowers = null;
        }

        /// <summary>
        /// Stores each argument as passed, with no null checks and no copying, so the caller's
        /// objects are shared with the new instance.
        /// </summary>
        public GetMotorDetailsResult
        (
            MotorProductDataId dataId,
            string orderNumber,
            string series,
            MotorVoltageData motorVoltageData,
            CatalogData catalogData,
            MotorCompleteDimensioningData completeDimensioningData,
            bool isSpeedLimitedDueToVectorControl,
            bool isOperationalDataAvailable,
            bool hasSuccessorProduct,
            bool? productAvailableInDatabase,
            MotorConfigChanges configurationChanges,
            bool loadDistributionMotorSidesMatch,
            LoadDistributionType loadDistributionType,
            IntegratedComponentsData integratedCompData,
            MotorRegenerativePowers regenerativePowers
        )
        {
            this.DataId = dataId;
            this.OrderNumber = orderNumber;
            this.Series = series;
            this.MotorVoltageData = motorVoltageData;
            this.CatalogData = catalogData;
            this.CompleteDimensioningData = completeDimensioningData;
            this.IsSpeedLimitedDueToVectorControl = isSpeedLimitedDueToVectorControl;
            this.IsOperationalDataAvailable = isOperationalDataAvailable;
            this.HasSuccessorProduct = hasSuccessorProduct;
            this.ProductAvailableInDatabase = productAvailableInDatabase;
            this.ConfigurationChanges = configurationChanges;
            this.LoadDistributionMotorSidesMatch = loadDistributionMotorSidesMatch;
            this.LoadDistributionType = loadDistributionType;
            this.IntegratedComponentsData = integratedCompData;
            this.MotorRegenerativePowers = regenerativePowers;
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Each nested reference object is cloned only when it is not null, and null stays null.
        /// Booleans, the nullable flag and the enum are copied by value.
        /// </summary>
        public GetMotorDetailsResult Clone()
        {
            // The Clone result is cast with as, so the copy becomes null if that Clone returns an
            // object that is not a MotorProductDataId.
            MotorProductDataId dataId = DataId == null ? null : DataId.Clone() as MotorProductDataId;
            MotorVoltageData motorVoltageData = null;
            if (this.MotorVoltageData != null)
            {
                motorVoltageData = this.MotorVoltageData.Clone();
            }

            CatalogData catalogData = null;
            if (this.CatalogData != null)
            {
                catalogData = this.CatalogData.Clone();
            }

            MotorCompleteDimensioningData completeDimensioningData = null;
            if (this.CompleteDimensioningData != null)
            {
                completeDimensioningData = this.CompleteDimensioningData.Clone();
            }

            // Arguments follow the full constructor's order; the two adjacent booleans,
            // isSpeedLimitedDueToVectorControl before isOperationalDataAvailable, would silently
            // swap if reordered. String.Clone returns the same instance, so the strings are
            // shared, not copied.
            return new GetMotorDetailsResult(dataId,
                                            OrderNumber?.Clone() as string,
                                            Series?.Clone() as string,
                                            motorVoltageData,
                                            catalogData,
                                            completeDimensioningData,
                                            IsSpeedLimitedDueToVectorControl,
                                            IsOperationalDataAvailable,
                                            HasSuccessorProduct,
                                            ProductAvailableInDatabase,
                                            ConfigurationChanges?.Clone(),
                                            LoadDistributionMotorSidesMatch,
                                            LoadDistributionType,
                                            IntegratedComponentsData?.Clone(),
                                            MotorRegenerativePowers?.Clone());
        }

        /// <summary>
        /// Checks for the same reference first, then rejects null and other types through the as
        /// cast. It then compares each stored property and stops at the first difference.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as GetMotorDetailsResult;

            if (ReferenceEquals(this, obj))
                return true;

            if (other == null)
                return false;

            // EqualityComparer Default uses the nested type's own Equals and treats two nulls as
            // equal and one null as unequal.
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId)) return false;

            // The string inequality operator compares by value, not by reference.
            if (OrderNumber != other.OrderNumber) return false;

            if (Series != other.Series) return false;

            if (!EqualityComparer<MotorVoltageData>.Default.Equals(MotorVoltageData, other.MotorVoltageData)) return false;

            if (!EqualityComparer<CatalogData>.Default.Equals(CatalogData, other.CatalogData)) return false;

            if (!EqualityComparer<MotorCompleteDimensioningData>.Default.Equals(CompleteDimensioningData, other.CompleteDimensioningData)) return false;

            if (IsSpeedLimitedDueToVectorControl != other.IsSpeedLimitedDueToVectorControl) return false;

            if (IsOperationalDataAvailable != other.IsOperationalDataAvailable) return false;

            if (HasSuccessorProduct != other.HasSuccessorProduct) return false;

            // Comparing HasValue first makes null unequal to false, although GetValueOrDefault
            // gives false for both. Example: null against false fails here; true against false
            // fails on the next line.
            if (ProductAvailableInDatabase.HasValue != other.ProductAvailableInDatabase.HasValue) return false;
            if (ProductAvailableInDatabase.GetValueOrDefault() != other.ProductAvailableInDatabase.GetValueOrDefault() || ProductAvailableInDatabase.HasValue != other.ProductAvailableInDatabase.HasValue) return false;

            if (!EqualityComparer<MotorConfigChanges>.Default.Equals(ConfigurationChanges, other.ConfigurationChanges)) return false;

            if (LoadDistributionMotorSidesMatch != other.LoadDistributionMotorSidesMatch) return false;

            if (LoadDistributionType != other.LoadDistributionType) return false;

            if (!EqualityComparer<IntegratedComponentsData>.Default.Equals(IntegratedComponentsData, other.IntegratedComponentsData)) return false;

            if (!EqualityComparer<MotorRegenerativePowers>.Default.Equals(MotorRegenerativePowers, other.MotorRegenerativePowers)) return false;

            return true;
        }

        /// <summary>
        /// Hashes the same fifteen properties that Equals compares, so equal instances get equal
        /// hashes as long as the nested types' hash codes agree with their Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new System.HashCode();

            hash.Add(DataId);
            hash.Add(OrderNumber);
            hash.Add(Series);
            hash.Add(MotorVoltageData);
            hash.Add(CatalogData);
            hash.Add(CompleteDimensioningData);
            hash.Add(IsSpeedLimitedDueToVectorControl);
            hash.Add(IsOperationalDataAvailable);
            hash.Add(HasSuccessorProduct);
            // A null flag and a false flag both add 0 here, so they collide; Equals still tells
            // them apart.
            hash.Add(ProductAvailableInDatabase);
            hash.Add(ConfigurationChanges);
            hash.Add(LoadDistributionMotorSidesMatch);
            hash.Add(LoadDistributionType);
            hash.Add(IntegratedComponentsData);
            hash.Add(MotorRegenerativePowers);

            return hash.ToHashCode();
        }
        #endregion
    }
}
