/*
 * Carries the request for adapter geared-motor alternatives in get-only properties: the selected
 * motor's product id, the geared dimensioning specifications, the portfolio settings, the supply
 * system, and the converter and axis providers. Clone rebuilds the request from copies of every
 * reference member. Equals and GetHashCode work over the same six members, so two inputs built
 * from equal parts count as the same request.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using System;
namespace Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor
{
    public class GetAvailableAdapterGearedMotorInput : EqualityComparerBase<GetAvailableAdapterGearedMotorInput>, ICloneable<GetAvailableAdapterGearedMotorInput>
    {
        /// <summary>
        /// No argument is checked here, and nulls are stored as given; the service job's input
        /// check decides which missing members make the request fail.
        /// </summary>
        public GetAvailableAdapterGearedMotorInput(MotorProductDataId motorProductDataId,
                                                   GearedDimensioningSpecifications dimensioningSpecifications,
                                                   MotorPortfolioSelectionSettings motorPortfolioSettings,
                                                   StandardSupplySystem standardSupplySystem,
                                                   IConverterDataProvider converterDataProvider,
                                                   IAxisDataForMotors axisDataForMotors)
        {
            MotorProductDataId = motorProductDataId;
            DimensioningSpecifications = dimensioningSpecifications;
            MotorPortfolioSettings = motorPortfolioSettings;
            StandardSupplySystem = standardSupplySystem;
            ConverterDataProvider = converterDataProvider;
            AxisDataForMotors = axisDataForMotors;
        }
        /// <summary>
        /// Identifies the selected geared motor; the service job reads MotorBaseTypeId and
        /// GearboxFullOrderNo from it.
        /// </summary>
        public MotorProductDataId MotorProductDataId { get; }
        public GearedDimensioningSpecifications DimensioningSpecifications { get; }
        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }
        public StandardSupplySystem StandardSupplySystem { get; }
        public IConverterDataProvider ConverterDataProvider { get; }
        public IAxisDataForMotors AxisDataForMotors { get; }
        /// <summary>
        /// Each reference member is cloned only when it is non-null, so a missing member stays null
        /// in the copy instead of throwing. StandardSupplySystem is handed over as it is.
        /// </summary>
        public GetAvailableAdapterGearedMotorInput Clone()
        {
            MotorProductDataId motorProductDataId = null;
            if (MotorProductDataId != null)
            {
                motorProductDataId = (MotorProductDataId)MotorProductDataId.Clone();
            }
            GearedDimensioningSpecifications dimensioningSpecifications = null;
            if (DimensioningSpecifications != null)
            {
                dimensioningSpecifications = DimensioningSpecifications.Clone();
            }
            MotorPortfolioSelectionSettings motorPortfolioSettings = null;
            if (MotorPortfolioSettings != null)
            {
                motorPortfolioSettings = MotorPortfolioSettings.Clone();
            }
            var result = new GetAvailableAdapterGearedMotorInput(motorProductDataId, dimensioningSpecifications, motorPortfolioSettings, StandardSupplySystem, ConverterDataProvider?.Clone(), AxisDataForMotors?.Clone());
            return result;
        }
        public override bool Equals(object obj)
        {
            // Same-reference short cut; after it the members are compared one by one, stopping at
            // the first mismatch.
            if (this == obj)
                return true;
            var other = obj as GetAvailableAdapterGearedMotorInput;
            if (other is null)
                return false;
            // The static object.Equals treats two nulls as equal and otherwise calls the member's
            // own Equals, so null members compare without throwing.
            if (!Equals(MotorProductDataId, other.MotorProductDataId))
                return false;
            if (!Equals(DimensioningSpecifications, other.DimensioningSpecifications))
                return false;
            if (!Equals(MotorPortfolioSettings, other.MotorPortfolioSettings))
                return false;
            if (StandardSupplySystem != other.StandardSupplySystem)
                return false;
            if (!Equals(ConverterDataProvider, other.ConverterDataProvider))
                return false;
            if (!Equals(AxisDataForMotors, other.AxisDataForMotors))
                return false;
            return true;
        }
        public override int GetHashCode()
        {
            // The providers are reduced to their own hash, or 0 when null, before combining. The
            // members hashed are exactly those Equals compares, so the two stay consistent as long
            // as each member's hash agrees with its Equals.
            return HashCode.Combine(MotorProductDataId, DimensioningSpecifications, MotorPortfolioSettings, StandardSupplySystem, ConverterDataProvider?.GetHashCode() ?? 0, AxisDataForMotors?.GetHashCode() ?? 0);
        }
    }
}
