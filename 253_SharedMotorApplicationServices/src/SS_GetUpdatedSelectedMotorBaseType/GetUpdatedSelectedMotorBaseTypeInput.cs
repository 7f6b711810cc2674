/*
 * Carries what is needed to re-resolve a selected motor base type against current product data.
 * That is the product id, the assumed or selected converter series id, the dimensioning and
 * portfolio settings, the supply system, the converter and axis data sources, and optional
 * linear-motor specs. Two constructors differ only in whether the linear specs are supplied; the
 * shorter one leaves them null for rotary selections. Clone copies the members, and Equals and
 * GetHashCode make instances compare by value. The job reads these fields directly, so which
 * members are set decides which lookup path runs.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType
{
    /// <summary>
    ///     Input for <see cref="GetUpdatedSelectedMotorBaseTypeServiceJob" />.
    /// </summary>
    public class GetUpdatedSelectedMotorBaseTypeInput : EqualityComparerBase<GetUpdatedSelectedMotorBaseTypeInput>, ICloneable<GetUpdatedSelectedMotorBaseTypeInput>
    {
        /// <summary>
        /// Rotary-only form: LinearMotorDimensioningSpecifications is set to null, and only the
        /// linear lookup in the job passes it on.
        /// </summary>
        public GetUpdatedSelectedMotorBaseTypeInput(MotorProductDataId motorProductDataId, int assumedOrSelectedFreqConvSeriesId,
            MotorDimensioningSpecifications motorDimensioningSpecifications, MotorPortfolioSelectionSettings motorPortfolioSettings,
            StandardSupplySystem standardSupplySystem, IConverterDataProvider converterDataProvider,
            IAxisDataForMotors axisDataForMotors)
        {
            MotorProductDataId = motorProductDataId;
            AssumedOrSelectedFreqConvSeriesId = assumedOrSelectedFreqConvSeriesId;
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
            MotorPortfolioSettings = motorPortfolioSettings;
            StandardSupplySystem = standardSupplySystem;
            ConverterDataProvider = converterDataProvider;
            LinearMotorDimensioningSpecifications = null;
            AxisDataForMotors = axisDataForMotors;
        }

        /// <summary>
        /// Full form used when linear-motor dimensioning specs are available. All members are
        /// stored as given, without null checks.
        /// </summary>
        public GetUpdatedSelectedMotorBaseTypeInput(MotorProductDataId motorProductDataId, int assumedOrSelectedFreqConvSeriesId,
            MotorDimensioningSpecifications motorDimensioningSpecifications, MotorPortfolioSelectionSettings motorPortfolioSettings,
            StandardSupplySystem standardSupplySystem, IConverterDataProvider converterDataProvider,
            IAxisDataForMotors axisDataForMotors, LinearMotorDimSpecs linearMotorDimensioningSpecifications)
        {
            MotorProductDataId = motorProductDataId;
            AssumedOrSelectedFreqConvSeriesId = assumedOrSelectedFreqConvSeriesId;
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
            MotorPortfolioSettings = motorPortfolioSettings;
            StandardSupplySystem = standardSupplySystem;
            ConverterDataProvider = converterDataProvider;
            LinearMotorDimensioningSpecifications = linearMotorDimensioningSpecifications;
            AxisDataForMotors = axisDataForMotors;
        }

        public MotorProductDataId MotorProductDataId { get; }

        public int AssumedOrSelectedFreqConvSeriesId { get; }

        public MotorDimensioningSpecifications MotorDimensioningSpecifications { get; }

        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }

        public StandardSupplySystem StandardSupplySystem { get; }

        public IConverterDataProvider ConverterDataProvider { get; }

        public IAxisDataForMotors AxisDataForMotors { get; }

        public LinearMotorDimSpecs LinearMotorDimensioningSpecifications { get; }

        public GetUpdatedSelectedMotorBaseTypeInput Clone()
        {
            // The product id is cloned and cast back with as, so a Clone that returned another
            // type would leave null in the copy. The specs, settings, provider and axis data are
            // cloned when non-null. The series id and supply system are passed by value. The
            // linear specs are passed on without a Clone call.
            return new GetUpdatedSelectedMotorBaseTypeInput(MotorProductDataId?.Clone() as MotorProductDataId, AssumedOrSelectedFreqConvSeriesId,
                MotorDimensioningSpecifications?.Clone(), MotorPortfolioSettings?.Clone(), StandardSupplySystem, ConverterDataProvider?.Clone(), AxisDataForMotors?.Clone(),
                LinearMotorDimensioningSpecifications);
        }

        /// <summary>
        /// The linear dimensioning specifications take part in equality, so two inputs that
        /// differ only in those specs count as different.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Same-instance shortcut: no member comparison is needed.
            if (ReferenceEquals(this, obj))
                return true;

            // The pattern fails for null or a foreign type, so both give false.
            if (!(obj is GetUpdatedSelectedMotorBaseTypeInput objAsInput))
                return false;

            if (!EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, objAsInput.MotorProductDataId))
                return false;

            // The series id is an int compared directly; a different converter series makes the
            // inputs unequal even when everything else matches.
            if (AssumedOrSelectedFreqConvSeriesId != objAsInput.AssumedOrSelectedFreqConvSeriesId)
                return false;

            if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(MotorDimensioningSpecifications, objAsInput.MotorDimensioningSpecifications))
                return false;

            if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSettings, objAsInput.MotorPortfolioSettings))
                return false;

            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, objAsInput.ConverterDataProvider))
                return false;

            // The supply system is compared as a plain value with !=.
            if (StandardSupplySystem != objAsInput.StandardSupplySystem)
                return false;

            if (!EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors, objAsInput.AxisDataForMotors))
                return false;

            if (!EqualityComparer<LinearMotorDimSpecs>.Default.Equals(LinearMotorDimensioningSpecifications, objAsInput.LinearMotorDimensioningSpecifications))
                return false;

            return true;
        }

        /// <summary>
        /// Combines the same eight members that Equals compares; keep the two lists matching, or
        /// equal inputs could hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(MotorProductDataId, AssumedOrSelectedFreqConvSeriesId, MotorDimensioningSpecifications, MotorPortfolioSettings,
                StandardSupplySystem, ConverterDataProvider, AxisDataForMotors, LinearMotorDimensioningSpecifications);
        }
    }
}
