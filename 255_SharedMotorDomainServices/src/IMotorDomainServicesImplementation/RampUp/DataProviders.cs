/*
 * Bundles the eight services that a rotary motor dimensioning run draws its load, curve, rated
 * point, gearbox, converter and axis data from, so they can be passed around as one value. The
 * constructor only stores the given references and checks none of them, so any member may be null.
 * Clone, Equals and GetHashCode all work over the same eight members. A member added or removed
 * has to be handled in the constructor and in all three methods to keep them in step.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.RampUp
{
    /// <summary>
    /// Provides all external data related to the load for the motor dimensioning process.
    /// </summary>
    public class DataProviders : EqualityComparerBase<DataProviders>, ICloneable<DataProviders>
    {
        public DataProviders(IDeraterFactoryProvider deraterFactoryProvider,
            IMotorCurveDataProvider motorCurveDataProvider, IRatedPointProvider ratedPointProvider,
            ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider,
            IConverterDataProvider converterDataProvider,
            IConverterDimensioningCalculator converterConverterDimensioningCalculator,
            IAxisDataForMotors axisDataForMotors,
            ILoadDataProviderForRotaryMotors loadDataProvider)
        {
            DeraterFactoryProvider = deraterFactoryProvider;
            MotorCurveDataProvider = motorCurveDataProvider;
            RatedPointProvider = ratedPointProvider;
            SystemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
            ConverterDataProvider = converterDataProvider;
            ConverterConverterDimensioningCalculator = converterConverterDimensioningCalculator;
            AxisDataForMotors = axisDataForMotors;
            LoadDataProvider = loadDataProvider;
        }

        public IDeraterFactoryProvider DeraterFactoryProvider { get; }

        public IMotorCurveDataProvider MotorCurveDataProvider { get; }

        public IRatedPointProvider RatedPointProvider { get; }

        public ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; }

        public IConverterDataProvider ConverterDataProvider { get; }

        public IConverterDimensioningCalculator ConverterConverterDimensioningCalculator { get; }


        public IAxisDataForMotors AxisDataForMotors { get; }

        public ILoadDataProviderForRotaryMotors LoadDataProvider { get; }

        /// <inheritdoc />
        public DataProviders Clone()
        {
            // The first four services are passed to the copy as the same instances. The converter
            // data provider, converter dimensioning calculator, axis data and load data provider
            // are each cloned only when not null, so a null member stays null in the copy. Whether
            // the copy compares equal to the original depends on how those cloned types implement
            // Equals.
            return new DataProviders(DeraterFactoryProvider, MotorCurveDataProvider, RatedPointProvider,
                SystemicDataAtGearboxProvider, ConverterDataProvider?.Clone(),
                ConverterConverterDimensioningCalculator?.Clone(), AxisDataForMotors?.Clone(),
                LoadDataProvider?.Clone());
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // The same instance returns true before any member is compared.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            // Any other type is rejected here, but an instance of a derived type still passes this
            // check.
            if (obj is not DataProviders otherClass)
            {
                return false;
            }

            // Each member is compared with its type's default equality comparer, so two nulls
            // count as equal and otherwise the member's own Equals decides. The first mismatch
            // returns false, so the order of these checks only changes how early a difference is
            // found.
            if (!EqualityComparer<IDeraterFactoryProvider>.Default.Equals(DeraterFactoryProvider,
                    otherClass.DeraterFactoryProvider))
            {
                return false;
            }

            if (!EqualityComparer<IMotorCurveDataProvider>.Default.Equals(MotorCurveDataProvider,
                    otherClass.MotorCurveDataProvider))
            {
                return false;
            }

            if (!EqualityComparer<IRatedPointProvider>.Default.Equals(RatedPointProvider,
                    otherClass.RatedPointProvider))
            {
                return false;
            }

            if (!EqualityComparer<ISystemicDataAtGearboxProvider>.Default.Equals(SystemicDataAtGearboxProvider,
                    otherClass.SystemicDataAtGearboxProvider))
            {
                return false;
            }

            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider,
                    otherClass.ConverterDataProvider))
            {
                return false;
            }

            if (!EqualityComparer<IConverterDimensioningCalculator>.Default.Equals(
                    ConverterConverterDimensioningCalculator,
                    otherClass.ConverterConverterDimensioningCalculator))
            {
                return false;
            }

            if (!EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors,
                    otherClass.AxisDataForMotors))
            {
                return false;
            }

            if (!EqualityComparer<ILoadDataProviderForRotaryMotors>.Default.Equals(LoadDataProvider,
                    otherClass.LoadDataProvider))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the same eight members that Equals compares, so instances that are equal
            // share a hash as long as each member's hash agrees with its own Equals.
            return HashCode.Combine(DeraterFactoryProvider, MotorCurveDataProvider, RatedPointProvider,
                SystemicDataAtGearboxProvider, ConverterDataProvider, ConverterConverterDimensioningCalculator,
                AxisDataForMotors, LoadDataProvider);
        }
    }
}
