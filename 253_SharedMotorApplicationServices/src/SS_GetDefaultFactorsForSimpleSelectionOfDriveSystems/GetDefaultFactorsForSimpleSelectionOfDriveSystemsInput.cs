/*
 * Bundles the inputs for computing default speed and torque factors for a drive system: product
 * data id, portfolio settings, a supply voltage, geared dimensioning specifications and axis data.
 * It is immutable after construction and compared by value, with the voltage checked through the
 * aliased Double.IsEqual helper. Clone copies the reference members through their own Clone
 * methods and keeps nulls null.
 */
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Double = Siemens.Sizer.Significance.Compare.Double;
using System;

namespace Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems
{
    public class GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput : EqualityComparerBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput>, ICloneable<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput>
    {
        /// <summary>
        /// The parameter order differs from the assignment order below; Clone must pass the voltage
        /// as the third argument for it to land in PermanentlyDivergentSupplyVoltage.
        /// </summary>
        public GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput(
            MotorProductDataId dataId,
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            double permanentlyDivergentSupplyVoltage,
            GearedDimensioningSpecifications motorDimensioningSpecifications,
            IAxisDataForMotors axisDataForMotors)
        {
            DataId = dataId;
            MotorPortfolioSettings = motorPortfolioSettings;
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
            AxisDataForMotors = axisDataForMotors;
            PermanentlyDivergentSupplyVoltage = permanentlyDivergentSupplyVoltage;
        }

        public MotorProductDataId DataId { get; }

        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }

        public GearedDimensioningSpecifications MotorDimensioningSpecifications { get; }

        /// <summary>
        /// Copied by value in Clone; the service job wraps it in drive system voltage data for the
        /// motor lookup.
        /// </summary>
        public double PermanentlyDivergentSupplyVoltage { get; }

        public IAxisDataForMotors AxisDataForMotors { get; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Null and objects of other types fail the pattern and return false.
            if (!(obj is GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput other))
            {
                return false;
            }

            if (!System.Collections.Generic.EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId))
            {
                return false;
            }

            if (!System.Collections.Generic.EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSettings, other.MotorPortfolioSettings))
            {
                return false;
            }

            if (!System.Collections.Generic.EqualityComparer<GearedDimensioningSpecifications>.Default.Equals(MotorDimensioningSpecifications, other.MotorDimensioningSpecifications))
            {
                return false;
            }

            // The voltage goes through Double.IsEqual from the aliased
            // Siemens.Sizer.Significance.Compare type rather than through ==.
            if (!Double.IsEqual(PermanentlyDivergentSupplyVoltage, other.PermanentlyDivergentSupplyVoltage))
            {
                return false;
            }

            if (!System.Collections.Generic.EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors, other.AxisDataForMotors))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines all five members that Equals compares; null references contribute 0.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(
                   DataId,
                   MotorPortfolioSettings,
                   MotorDimensioningSpecifications,
                   PermanentlyDivergentSupplyVoltage,
                   AxisDataForMotors);
        /// <summary>
        /// The id clone is cast with as, so a Clone returning another type would yield a null id.
        /// The ! operators only silence nullable warnings and do not stop nulls from reaching the
        /// constructor.
        /// </summary>
        public GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput Clone()
        {
            var dataIdClone = DataId != null
                ? DataId.Clone() as MotorProductDataId
                : default;

            var motorPortfolioSettingsClone = MotorPortfolioSettings != null
                ? MotorPortfolioSettings.Clone()
                : default;

            var motorDimensioningSpecificationsClone = MotorDimensioningSpecifications != null
                ? MotorDimensioningSpecifications.Clone()
                : default;

            return new GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput(
                dataIdClone!,
                motorPortfolioSettingsClone!,
                PermanentlyDivergentSupplyVoltage,
                motorDimensioningSpecificationsClone!,
                AxisDataForMotors?.Clone()!);
        }
    }
}
