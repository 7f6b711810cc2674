/*
 * Bundles everything the simple-selection torque-factor step needs into one immutable input: the
 * motor product id, the portfolio and dimensioning settings, the geared-motor specs, a speed
 * factor, the supply system, and the converter and axis data sources. Every value is set once in
 * the constructor and exposed read-only. Clone builds an independent copy, and Equals and
 * GetHashCode give the type value semantics. Two inputs built from the same data therefore compare
 * equal and hash alike, even when they are different instances.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.Significance.Compare;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection
{
    /// <summary>
    ///     Input for the torque factor determination of the simple selection.
    /// </summary>
    public class GetTorqueFactorForSimpleSelectionInput : EqualityComparerBase<GetTorqueFactorForSimpleSelectionInput>, ICloneable<GetTorqueFactorForSimpleSelectionInput>
    {
        /// <summary>
        /// Stores the arguments exactly as given, with no null checks. Any member may be null, and
        /// Clone and Equals are written to cope with that.
        /// </summary>
        public GetTorqueFactorForSimpleSelectionInput(MotorProductDataId dataId, MotorPortfolioSelectionSettings motorPortfolioSettings, double speedFactor,
            MotorDimensioningSpecifications motorDimensioningSpecifications, GearedSpecificDimSpecs gearedSpecificDimSpecs,
            StandardSupplySystem stdSupplySystem, IConverterDataProvider converterDataProvider, IAxisDataForMotors axisDataForMotors)
        {
            DataId = dataId;
            MotorPortfolioSettings = motorPortfolioSettings;
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
            GearedSpecificDimSpecs = gearedSpecificDimSpecs;
            SpeedFactor = speedFactor;
            StdSupplySystem = stdSupplySystem;
            ConverterDataProvider = converterDataProvider;
            AxisDataForMotors = axisDataForMotors;
        }

        public MotorProductDataId DataId { get; }

        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }

        public MotorDimensioningSpecifications MotorDimensioningSpecifications { get; }

        public GearedSpecificDimSpecs GearedSpecificDimSpecs { get; }

        public double SpeedFactor { get; }

        public StandardSupplySystem StdSupplySystem { get; }

        public IConverterDataProvider ConverterDataProvider { get; }

        public IAxisDataForMotors AxisDataForMotors { get; }

        /// <summary>
        /// Each reference member is copied only when it is non-null, so a null member stays null in
        /// the copy rather than throwing. SpeedFactor and StdSupplySystem are passed straight
        /// through.
        /// </summary>
        public GetTorqueFactorForSimpleSelectionInput Clone()
        {
            MotorProductDataId dataId = null;
            if (DataId != null)
            {
                // The product id is rebuilt from its four parts (base type id, connection, gearbox
                // and adapter order numbers) instead of through a Clone call. The copy is
                // therefore a new id instance with the same parts.
                dataId = new MotorProductDataId(DataId.MotorBaseTypeId, DataId.MotorConnection, DataId.GearboxFullOrderNo, DataId.AdapterFullOrderNo);
            }

            MotorPortfolioSelectionSettings motorPortfolioSelectionSettings = null;
            if (MotorPortfolioSettings != null)
            {
                motorPortfolioSelectionSettings = MotorPortfolioSettings.Clone();
            }

            MotorDimensioningSpecifications MotorDimSpecs = null;
            if (MotorDimensioningSpecifications != null)
            {
                MotorDimSpecs = MotorDimensioningSpecifications.Clone();
            }

            GearedSpecificDimSpecs GDSpecs = null;
            if (GearedSpecificDimSpecs != null)
            {
                GDSpecs = GearedSpecificDimSpecs.Clone();
            }

            // The converter provider and axis data are cloned through null-conditional calls, so a
            // missing provider stays null in the copy.
            return new GetTorqueFactorForSimpleSelectionInput(dataId, motorPortfolioSelectionSettings, SpeedFactor,
                MotorDimSpecs, GDSpecs, StdSupplySystem, ConverterDataProvider?.Clone(), AxisDataForMotors?.Clone());
        }

        public override bool Equals(object obj)
        {
            // Returns early for the same instance and skips every member comparison.
            if (ReferenceEquals(this, obj))
                return true;

            // The type pattern fails for null and for any other type, so both cases return false
            // here.
            if (!(obj is GetTorqueFactorForSimpleSelectionInput objAsInput))
                return false;

            // EqualityComparer.Default treats two nulls as equal and one null as unequal.
            // Otherwise it defers to each member's own Equals.
            if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(MotorDimensioningSpecifications, objAsInput.MotorDimensioningSpecifications))
                return false;

            if (!EqualityComparer<GearedSpecificDimSpecs>.Default.Equals(GearedSpecificDimSpecs, objAsInput.GearedSpecificDimSpecs))
                return false;

            if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, objAsInput.DataId))
                return false;

            if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSettings, objAsInput.MotorPortfolioSettings))
                return false;


            // SpeedFactor goes through the aliased Double comparison class, not through ==.
            if (!Double.IsEqual(SpeedFactor, objAsInput.SpeedFactor))
                return false;

            // StdSupplySystem is compared with != as a plain value.
            if (StdSupplySystem != objAsInput.StdSupplySystem)
                return false;

            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, objAsInput.ConverterDataProvider))
                return false;

            if (!EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors, objAsInput.AxisDataForMotors))
                return false;

            return true;
        }

        public override int GetHashCode()
        {

            // HashCode.Add accepts null members, so an input with unset members still hashes
            // without throwing.
            var hash = new System.HashCode();
            hash.Add(DataId);
            hash.Add(MotorPortfolioSettings);
            hash.Add(MotorDimensioningSpecifications);
            hash.Add(GearedSpecificDimSpecs!);
            hash.Add(SpeedFactor);
            hash.Add(StdSupplySystem);
            hash.Add(EqualityComparer<IConverterDataProvider>.Default.GetHashCode(ConverterDataProvider));
            hash.Add(AxisDataForMotors);
            return hash.ToHashCode();
        }
    }
}
