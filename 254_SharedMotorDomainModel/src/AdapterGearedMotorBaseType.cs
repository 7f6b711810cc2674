/*
 * Holds the catalog and sizing data of one motor combined with a gearbox as a record with get-only
 * properties, and gives it value equality. The constructor copies every argument into its property
 * without checks, so the members shown here never change a value after creation. Equals runs five
 * private block comparisons in a fixed order and stops at the first mismatch. Together with
 * BasicsAreEqual, those blocks cover each of the properties that GetHashCode mixes into its hash.
 * Numbers go through the Significance compare helpers, strings are compared ordinally, and enums
 * and status objects use their own equality.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Derives from a generic equality-comparer base typed on itself and implements
    /// IMotorListSortable; the members shown here add value-based Equals and GetHashCode overrides.
    /// The class is not sealed, so a derived type inherits this equality unchanged.
    /// </summary>
    public class AdapterGearedMotorBasetype : EqualityComparerBase<AdapterGearedMotorBasetype>, IMotorListSortable
    {
        /// <summary>
        /// Takes every value by position, so two arguments of the same type, such as the many
        /// SZDouble and double torques and speeds, can be swapped without a compile error; callers
        /// must match the order exactly. No argument is checked: null strings, null nullable
        /// quantities and null info objects are stored as passed and reach Equals and GetHashCode
        /// as they are.
        /// </summary>
        public AdapterGearedMotorBasetype(MotorProductDataId dataId, string series, string orderNumber, string orderNumberRaw,
            string gearboxOrderNumber, string ident, MotorTechnology motorTechnology, SZDouble? motorFrequency, // Hz
            SZDouble? ratedPowerCatalog, SZDouble ratedPower, // mechanical kW
            SZDouble shaftHeight, string shaftHeightString, // mm
            EfficiencyClass? efficiencyClassEu, EfficiencyClass? efficiencyClassUs, EfficiencyClass? efficiencyClassChine,
            SZDouble ratedTorque, SZDouble? maxTorque, SZDouble? staticTorque, // Nm
            SZDouble ratedSpeed, SZDouble maxSpeed, double? maxRequiredSpeed, // 1/min
            int numberOfPoles, string deviceVersion, string internalMotorType, CoolingMethod coolingMethod,
            SZDouble ratedCurrent, SZDouble maxCurrent, SZDouble? stallCurrent, // A
            string gearBoxShortType, double gearboxRatio, long gearBoxStages, double gearboxOutputTorque, double gearBoxRatedOutputTorque, // Nm
            SZDouble gearBoxEmergencyStopOutputTorque, double? gearBoxStallOutputTorque, double? gearBoxMaxOutputTorque, double gearBoxDynamicMaxOutputTorque, double? gearBoxServiceFactor, double gearBoxOutputSpeed, double gearBoxMaxOutputSpeed, // 1/min
            SZDouble sumOfInertia, double? inertiaRatio, ValidationResult okSumStatus, MotorDimensioningStatus motorDimensioningStatus,
            GearBoxDimensioningStatus gearBoxDimensioningStatus, ValidationResult okApplicabilityElectricalBraking, ConverterSeriesInfo assumedFcSeriesInfo, ManufacturerInfo motorManufacturerInfo,
            ManufacturerInfo gearboxManufacturerInfo)
        {
            DataId = dataId;
            Series = series;
            // The orderNumber parameter is stored in MotorOrderNumberInclShortOptions, separately
            // from OrderNumberRaw; both take part in equality, so two entries that differ only in
            // one of them are unequal.
            MotorOrderNumberInclShortOptions = orderNumber;
            OrderNumberRaw = orderNumberRaw;
            GearboxOrderNumber = gearboxOrderNumber;
            Ident = ident;
            MotorTechnology = motorTechnology;
            MotorFrequency = motorFrequency;
            RatedPowerCatalog = ratedPowerCatalog;
            RatedPower = ratedPower;
            ShaftHeight = shaftHeight;
            ShaftHeightString = shaftHeightString;
            EfficiencyClassEu = efficiencyClassEu;
            EfficiencyClassUs = efficiencyClassUs;
            // The efficiencyClassChine parameter feeds the EfficiencyClassChina property.
            EfficiencyClassChina = efficiencyClassChine;
            RatedTorque = ratedTorque;
            MaxTorque = maxTorque;
            StaticTorque = staticTorque;
            RatedSpeed = ratedSpeed;
            MaxSpeed = maxSpeed;
            MaxRequiredSpeed = maxRequiredSpeed;
            NumberOfPoles = numberOfPoles;
            DeviceVersion = deviceVersion;
            InternalMotorType = internalMotorType;
            CoolingMethod = coolingMethod;
            RatedCurrent = ratedCurrent;
            MaxCurrent = maxCurrent;
            StallCurrent = stallCurrent;

            // Gearbox values are mostly plain double, while GearBoxEmergencyStopOutputTorque stays
            // SZDouble like the motor quantities; Block4Equals compares each with the
            // Double.IsEqual or Long.IsEqual overload that fits its type.
            GearBoxShortType = gearBoxShortType;
            GearboxRatio = gearboxRatio;
            GearBoxStages = gearBoxStages;
            GearboxOutputTorque = gearboxOutputTorque;
            GearBoxRatedOutputTorque = gearBoxRatedOutputTorque;
            GearBoxEmergencyStopOutputTorque = gearBoxEmergencyStopOutputTorque;
            GearBoxStallOutputTorque = gearBoxStallOutputTorque;
            GearBoxMaxOutputTorque = gearBoxMaxOutputTorque;
            GearBoxDynamicMaxOutputTorque = gearBoxDynamicMaxOutputTorque;
            GearBoxServiceFactor = gearBoxServiceFactor;
            GearBoxOutputSpeed = gearBoxOutputSpeed;
            GearBoxMaxOutputSpeed = gearBoxMaxOutputSpeed;

            // The status objects and manufacturer infos are stored as passed; Block4Equals and
            // Block5Equals compare them with EqualityComparer<T>.Default or the != operator, so
            // what counts as equal for these fields comes from their own types.
            SumOfInertia = sumOfInertia;
            InertiaRatio = inertiaRatio;
            OkSumStatus = okSumStatus;
            MotorDimensioningStatus = motorDimensioningStatus;
            GearBoxDimensioningStatus = gearBoxDimensioningStatus;
            OkApplicabilityElectricalBraking = okApplicabilityElectricalBraking;
            AssumedFcSeriesInfo = assumedFcSeriesInfo;
            MotorManufacturerInfo = motorManufacturerInfo;
            GearboxManufacturerInfo = gearboxManufacturerInfo;
        }

        public MotorProductDataId DataId { get; }
        public string Series { get; }
        public string MotorOrderNumberInclShortOptions { get; }
        public string OrderNumberRaw { get; }
        public string GearboxOrderNumber { get; }
        public string Ident { get; }
        public MotorTechnology MotorTechnology { get; }
        public SZDouble? MotorFrequency { get; }
        public SZDouble? RatedPowerCatalog { get; }
        public SZDouble RatedPower { get; }
        public SZDouble ShaftHeight { get; }
        public string ShaftHeightString { get; }
        public EfficiencyClass? EfficiencyClassEu { get; }
        public EfficiencyClass? EfficiencyClassUs { get; }
        public EfficiencyClass? EfficiencyClassChina { get; }
        public SZDouble RatedTorque { get; }
        public SZDouble? MaxTorque { get; }
        public SZDouble? StaticTorque { get; }
        public SZDouble RatedSpeed { get; }
        public SZDouble MaxSpeed { get; }

        public double? MaxRequiredSpeed { get; } // Max. required motor speed, incl. overshoot [rpm]
        public int NumberOfPoles { get; }
        public string DeviceVersion { get; }
        public string InternalMotorType { get; }
        public CoolingMethod CoolingMethod { get; }
        public SZDouble RatedCurrent { get; }
        public SZDouble MaxCurrent { get; }
        public SZDouble? StallCurrent { get; }

        public string GearBoxShortType { get; }
        /// <summary>
        /// Gearbox ratio, stages, output torques and output speeds are fixed at construction and
        /// nothing here derives them from the motor values, so callers must supply them consistent
        /// with each other.
        /// </summary>
        public double GearboxRatio { get; }
        public long GearBoxStages { get; }
        public double GearboxOutputTorque { get; }
        public double GearBoxRatedOutputTorque { get; }
        public SZDouble GearBoxEmergencyStopOutputTorque { get; }
        public double? GearBoxMaxOutputTorque { get; }
        public double? GearBoxStallOutputTorque { get; }
        public double GearBoxDynamicMaxOutputTorque { get; }
        public double? GearBoxServiceFactor { get; }
        public double GearBoxOutputSpeed { get; }
        public double GearBoxMaxOutputSpeed { get; }
        public SZDouble SumOfInertia { get; }
        public double? InertiaRatio { get; }
        public ValidationResult OkSumStatus { get; }
        public MotorDimensioningStatus MotorDimensioningStatus { get; }
        public GearBoxDimensioningStatus GearBoxDimensioningStatus { get; }
        public ValidationResult OkApplicabilityElectricalBraking { get; }
        public ConverterSeriesInfo AssumedFcSeriesInfo { get; }
        public ManufacturerInfo MotorManufacturerInfo { get; }
        public ManufacturerInfo GearboxManufacturerInfo { get; }

        /// <summary>
        /// Returns this same reference instead of a copy, so ReferenceEquals holds between the
        /// original and the clone. No state is duplicated: objects held by properties, such as the
        /// manufacturer infos and status objects, are shared by both.
        /// </summary>
        public AdapterGearedMotorBasetype Clone()
        {
            return this;
        }

        /// <summary>
        /// The same reference is equal at once, and anything that is not this type is unequal.
        /// Otherwise the five blocks run in order and the first failing field returns false.
        /// Example: two instances that differ only in CoolingMethod pass Block1Equals, fail at the
        /// CoolingMethod check at the end of Block2Equals, and Blocks 3 to 5 never run.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The type pattern is false for null and accepts derived instances, which are then
            // compared only on the properties declared in this class.
            if (obj is not AdapterGearedMotorBasetype toCompare)
            {
                return false;
            }

            // Block1Equals starts with DataId and the order-number strings, so entries whose
            // identity or order numbers differ leave here before any torque or speed is compared.
            if (!Block1Equals(toCompare))
            {
                return false;
            }

            if (!Block2Equals(toCompare))
            {
                return false;
            }

            if (!Block3Equals(toCompare))
            {
                return false;
            }

            if (!Block4Equals(toCompare))
            {
                return false;
            }

            if (!Block5Equals(toCompare))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares inertia, the two ValidationResult fields, MotorDimensioningStatus, the assumed
        /// converter series info and MotorManufacturerInfo. GearboxManufacturerInfo and
        /// GearBoxDimensioningStatus are compared in Block4Equals instead, so a new field belongs
        /// in one block and in GetHashCode.
        /// </summary>
        private bool Block5Equals(AdapterGearedMotorBasetype toCompare)
        {
            // Double.IsEqual from the Significance compare library serves both SZDouble and
            // nullable double values; which overload runs, and how it treats null, is set by that
            // library.
            if (!Double.IsEqual(SumOfInertia, toCompare.SumOfInertia))
            {
                return false;
            }

            if (!Double.IsEqual(InertiaRatio, toCompare.InertiaRatio))
            {
                return false;
            }

            // ValidationResult is compared with its type's != operator. The object-typed fields
            // below use EqualityComparer<T>.Default, which accepts null on either side and
            // otherwise calls the type's Equals.
            if (OkSumStatus != toCompare.OkSumStatus)
            {
                return false;
            }

            if (!EqualityComparer<MotorDimensioningStatus>.Default.Equals(MotorDimensioningStatus, toCompare.MotorDimensioningStatus))
            {
                return false;
            }

            if (OkApplicabilityElectricalBraking != toCompare.OkApplicabilityElectricalBraking)
            {
                return false;
            }

            if (!EqualityComparer<ConverterSeriesInfo>.Default.Equals(AssumedFcSeriesInfo, toCompare.AssumedFcSeriesInfo))
            {
                return false;
            }

            if (!EqualityComparer<ManufacturerInfo>.Default.Equals(MotorManufacturerInfo, toCompare.MotorManufacturerInfo))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the rated, maximum and stall currents; it runs third, after every torque and
        /// speed check has passed.
        /// </summary>
        private bool Block3Equals(AdapterGearedMotorBasetype toCompare)
        {
            if (!Double.IsEqual(RatedCurrent, toCompare.RatedCurrent))
            {
                return false;
            }

            if (!Double.IsEqual(MaxCurrent, toCompare.MaxCurrent))
            {
                return false;
            }

            if (!Double.IsEqual(StallCurrent, toCompare.StallCurrent))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares torques, speeds, pole count, device version, internal motor type and cooling
        /// method; MaxRequiredSpeed is a nullable double, while the torques and speeds before it
        /// are SZDouble values.
        /// </summary>
        private bool Block2Equals(AdapterGearedMotorBasetype toCompare)
        {
            if (!Double.IsEqual(RatedTorque, toCompare.RatedTorque))
            {
                return false;
            }

            if (!Double.IsEqual(MaxTorque, toCompare.MaxTorque))
            {
                return false;
            }

            if (!Double.IsEqual(StaticTorque, toCompare.StaticTorque))
            {
                return false;
            }

            if (!Double.IsEqual(RatedSpeed, toCompare.RatedSpeed))
            {
                return false;
            }

            if (!Double.IsEqual(MaxSpeed, toCompare.MaxSpeed))
            {
                return false;
            }

            if (!Double.IsEqual(MaxRequiredSpeed, toCompare.MaxRequiredSpeed))
            {
                return false;
            }

            if (NumberOfPoles != toCompare.NumberOfPoles)
            {
                return false;
            }

            // The static string.Equals compares ordinally and case-sensitively, treats two nulls
            // as equal and null against any text as unequal.
            if (!string.Equals(DeviceVersion, toCompare.DeviceVersion))
            {
                return false;
            }

            if (!string.Equals(InternalMotorType, toCompare.InternalMotorType))
            {
                return false;
            }

            if (CoolingMethod != toCompare.CoolingMethod)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks identity fields first: DataId through EqualityComparer&lt;T&gt;.Default, then
        /// series, order numbers, Ident, technology and frequency in BasicsAreEqual, then power,
        /// shaft height and the efficiency classes.
        /// </summary>
        private bool Block1Equals(AdapterGearedMotorBasetype toCompare)
        {
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, toCompare.DataId))
            {
                return false;
            }

            if (!BasicsAreEqual(toCompare))
            {
                return false;
            }

            if (!Double.IsEqual(RatedPowerCatalog, toCompare.RatedPowerCatalog))
            {
                return false;
            }

            if (!Double.IsEqual(RatedPower, toCompare.RatedPower))
            {
                return false;
            }

            if (!Double.IsEqual(ShaftHeight, toCompare.ShaftHeight))
            {
                return false;
            }

            // ShaftHeightString is checked in addition to ShaftHeight, so two entries with equal
            // numeric height but different text are unequal.
            if (!string.Equals(ShaftHeightString, toCompare.ShaftHeightString))
            {
                return false;
            }

            // Lifted comparison of nullable enums: two missing classes are equal, and a missing
            // class against a present one is unequal.
            if (EfficiencyClassEu != toCompare.EfficiencyClassEu)
            {
                return false;
            }

            if (EfficiencyClassUs != toCompare.EfficiencyClassUs)
            {
                return false;
            }

            if (EfficiencyClassChina != toCompare.EfficiencyClassChina)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks all gearbox fields in one condition; || evaluates left to right and stops at the
        /// first mismatch, so this behaves like a chain of separate if statements. GearBoxStages is
        /// a long and goes through Long.IsEqual.
        /// </summary>
        private bool Block4Equals(AdapterGearedMotorBasetype toCompare)
        {
            if (!string.Equals(GearBoxShortType, toCompare.GearBoxShortType) ||
                !Double.IsEqual(GearboxRatio, toCompare.GearboxRatio) ||
                !Long.IsEqual(GearBoxStages, toCompare.GearBoxStages) ||
                !Double.IsEqual(GearboxOutputTorque, toCompare.GearboxOutputTorque) ||
                !Double.IsEqual(GearBoxRatedOutputTorque, toCompare.GearBoxRatedOutputTorque) ||
                !Double.IsEqual(GearBoxStallOutputTorque, toCompare.GearBoxStallOutputTorque) ||
                !Double.IsEqual(GearBoxEmergencyStopOutputTorque, toCompare.GearBoxEmergencyStopOutputTorque) ||
                !Double.IsEqual(GearBoxMaxOutputTorque, toCompare.GearBoxMaxOutputTorque) ||
                !Double.IsEqual(GearBoxDynamicMaxOutputTorque, toCompare.GearBoxDynamicMaxOutputTorque) ||
                !Double.IsEqual(GearBoxServiceFactor, toCompare.GearBoxServiceFactor) ||
                !Double.IsEqual(GearBoxOutputSpeed, toCompare.GearBoxOutputSpeed) ||
                !Double.IsEqual(GearBoxMaxOutputSpeed, toCompare.GearBoxMaxOutputSpeed) ||
                !EqualityComparer<ManufacturerInfo>.Default.Equals(GearboxManufacturerInfo, toCompare.GearboxManufacturerInfo) ||
                !EqualityComparer<GearBoxDimensioningStatus>.Default.Equals(GearBoxDimensioningStatus, toCompare.GearBoxDimensioningStatus))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called only from Block1Equals; compares Series, the three order-number strings, Ident,
        /// MotorTechnology and MotorFrequency.
        /// </summary>
        private bool BasicsAreEqual(AdapterGearedMotorBasetype toCompare)
        {
            if (!string.Equals(Series, toCompare.Series))
            {
                return false;
            }

            if (!string.Equals(MotorOrderNumberInclShortOptions, toCompare.MotorOrderNumberInclShortOptions))
            {
                return false;
            }

            if (!string.Equals(OrderNumberRaw, toCompare.OrderNumberRaw))
            {
                return false;
            }

            if (!string.Equals(GearboxOrderNumber, toCompare.GearboxOrderNumber))
            {
                return false;
            }

            if (!string.Equals(Ident, toCompare.Ident))
            {
                return false;
            }

            if (MotorTechnology != toCompare.MotorTechnology)
            {
                return false;
            }

            if (!Double.IsEqual(MotorFrequency, toCompare.MotorFrequency))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds every property to a System.HashCode in a fixed order, each through its default
        /// equality comparer. HashCode is seeded per process, so the result must not be stored or
        /// compared across runs. A field added to or removed from Equals must change here too, or
        /// equal objects could hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(DataId);
            hash.Add(Series);
            hash.Add(MotorOrderNumberInclShortOptions);
            hash.Add(OrderNumberRaw);
            hash.Add(GearboxOrderNumber);
            hash.Add(Ident);
            hash.Add(MotorTechnology);
            hash.Add(MotorFrequency);
            hash.Add(RatedPowerCatalog);
            hash.Add(RatedPower);
            hash.Add(ShaftHeight);
            hash.Add(ShaftHeightString);
            hash.Add(EfficiencyClassEu);
            hash.Add(EfficiencyClassUs);
            hash.Add(EfficiencyClassChina);
            hash.Add(RatedTorque);
            hash.Add(MaxTorque);
            hash.Add(StaticTorque);
            hash.Add(RatedSpeed);
            hash.Add(MaxSpeed);
            hash.Add(MaxRequiredSpeed);
            hash.Add(NumberOfPoles);
            hash.Add(DeviceVersion);
            hash.Add(InternalMotorType);
            hash.Add(CoolingMethod);
            hash.Add(RatedCurrent);
            hash.Add(MaxCurrent);
            hash.Add(StallCurrent);
            hash.Add(GearBoxShortType);
            hash.Add(GearboxRatio);
            hash.Add(GearBoxStages);
            hash.Add(GearboxOutputTorque);
            hash.Add(GearBoxRatedOutputTorque);
            hash.Add(GearBoxEmergencyStopOutputTorque);
            hash.Add(GearBoxMaxOutputTorque);
            hash.Add(GearBoxStallOutputTorque);
            hash.Add(GearBoxDynamicMaxOutputTorque);
            hash.Add(GearBoxServiceFactor);
            hash.Add(GearBoxOutputSpeed);
            hash.Add(GearBoxMaxOutputSpeed);
            hash.Add(SumOfInertia);
            hash.Add(InertiaRatio);
            hash.Add(OkSumStatus);
            hash.Add(MotorDimensioningStatus);
            hash.Add(GearBoxDimensioningStatus);
            hash.Add(OkApplicabilityElectricalBraking);
            hash.Add(AssumedFcSeriesInfo);
            hash.Add(MotorManufacturerInfo);
            hash.Add(GearboxManufacturerInfo);

            return hash.ToHashCode();
        }
    }
}
