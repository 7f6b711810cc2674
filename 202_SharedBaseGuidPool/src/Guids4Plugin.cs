/*
 * Holds fixed Guid identifiers for the sizer plug-in, its device types and its group types, and
 * exposes fixed sequences of them for lookups such as membership checks. Static field initializers
 * set every field once, when the class is first touched. The four sequence properties are
 * iterators that re-run on every enumeration and yield the current field values. A malformed
 * string in any initializer would make Guid.Parse throw, which surfaces as a
 * TypeInitializationException on first use of any member.
 */
using System;
using System.Collections.Generic;

namespace Shared.Base.GuidPool
{
    public static class Guids4Plugin
    {
        /// <summary>
        /// This id is left out of every sequence below; only the device-type and group-type ids are
        /// enumerated.
        /// </summary>
        public static readonly Guid SizerPluginGuid = Guid.Parse("6c3a21b3-66f1-11e7-9598-0800200c9a66");

        /// <summary>
        /// Load-side device types; all seven appear in LoadDeviceIds and SizerDeviceTypeIds.
        /// Guid.Parse ignores letter case, so the mixed-case literals here and below equal the
        /// lower-case form of the same value.
        /// </summary>
        public static readonly Guid LoadCycleDeviceTypeId = Guid.Parse("6c3a21ba-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid LoadCycleImportDeviceTypeId = Guid.Parse("6c3a21bb-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid MotionProfileDeviceTypeId = Guid.Parse("6c3a48c0-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid MechanicalSystemDeviceTypeId = Guid.Parse("6c3a48c1-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid SpindleWithLoadPointsDeviceTypeId = Guid.Parse("5BEC55D0-E4D4-49A0-81E1-0587A0572015");
        public static readonly Guid ConstantLoadDeviceTypeId = Guid.Parse("6c3a21bf-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid LoadCharacteristicDeviceTypeId = Guid.Parse("6c3a6fd8-66f1-11e7-9598-0800200c9a66");

        /// <summary>
        /// Drive-side device types; these twelve appear only in SizerDeviceTypeIds, not in the load
        /// sequences.
        /// </summary>
        public static readonly Guid RotaryMotorDeviceTypeId = Guid.Parse("6c3a21bc-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid FrequencyConverterDeviceTypeId = Guid.Parse("6c3a21bd-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid DCLinkDeviceTypeId = Guid.Parse("6c3a6fde-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid MotorModuleDeviceTypeId = Guid.Parse("6c3a96ea-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid DriveSystemDeviceTypeId = Guid.Parse("6c3a96ee-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid ControlUnitDeviceTypeId = Guid.Parse("6c3abdf4-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid LineModuleDeviceTypeId = Guid.Parse("6c3abdf6-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid PowerSupply24VDeviceTypeId = Guid.Parse("6C3B0C11-66F1-11E7-9598-0800200C9A66");
        public static readonly Guid AlienMotorDeviceTypeId = Guid.Parse("BB1E83F0-24E0-4c24-B8D9-C0EF3038A890");
        /// <summary>
        /// The Guid(string) constructor accepts the same format as Guid.Parse, so this field
        /// behaves like its neighbours.
        /// </summary>
        public static readonly Guid DcLink24VDeviceTypeId = new Guid("A6C63D93-6E98-4C44-9C39-7212DE289BEC");
        public static readonly Guid Ce24VDeviceTypeId = Guid.Parse("AE617B43-6C4A-4BEC-BAC0-F8E1DE9E6BF1");
        public static readonly Guid CsmDeviceTypeId = Guid.Parse("E4063F80-00C6-4D13-986A-AFAB80F5F2D9");


        /// <summary>
        /// Lazily yields the seven load device ids. Each enumeration builds a new enumerator, so
        /// callers that call Contains repeatedly walk the sequence each time.
        /// </summary>
        public static IEnumerable<Guid> LoadDeviceIds
        {
            get
            {
                yield return LoadCycleDeviceTypeId;
                yield return LoadCycleImportDeviceTypeId;
                yield return SpindleWithLoadPointsDeviceTypeId;
                yield return MotionProfileDeviceTypeId;
                yield return MechanicalSystemDeviceTypeId;
                yield return ConstantLoadDeviceTypeId;
                yield return LoadCharacteristicDeviceTypeId;
            }
        }

        /// <summary>
        /// Yields a four-element subset of LoadDeviceIds in a different order, leaving out the
        /// spindle, motion profile and mechanical system ids.
        /// </summary>
        public static IEnumerable<Guid> SpecialMechanicalSystemDeviceIds
        {
            get
            {
                yield return ConstantLoadDeviceTypeId;
                yield return LoadCharacteristicDeviceTypeId;
                yield return LoadCycleImportDeviceTypeId;
                yield return LoadCycleDeviceTypeId;
            }
        }

        /// <summary>
        /// Yields all nineteen DeviceTypeId fields of this class, the seven load ids first, so any
        /// id in LoadDeviceIds or SpecialMechanicalSystemDeviceIds is also found here. A new device
        /// field is only included once it is added here by hand.
        /// </summary>
        public static IEnumerable<Guid> SizerDeviceTypeIds
        {
            get
            {
                yield return LoadCycleDeviceTypeId;
                yield return LoadCycleImportDeviceTypeId;
                yield return SpindleWithLoadPointsDeviceTypeId;
                yield return LoadCharacteristicDeviceTypeId;
                yield return MotionProfileDeviceTypeId;
                yield return MechanicalSystemDeviceTypeId;
                yield return ConstantLoadDeviceTypeId;
                yield return RotaryMotorDeviceTypeId;
                yield return AlienMotorDeviceTypeId;
                yield return FrequencyConverterDeviceTypeId;
                yield return DCLinkDeviceTypeId;
                yield return MotorModuleDeviceTypeId;
                yield return DriveSystemDeviceTypeId;
                yield return ControlUnitDeviceTypeId;
                yield return LineModuleDeviceTypeId;
                yield return PowerSupply24VDeviceTypeId;
                yield return DcLink24VDeviceTypeId;
                yield return Ce24VDeviceTypeId;
                yield return CsmDeviceTypeId;
            }
        }

        /// <summary>
        /// Yields all eight group ids. It can name fields declared further down because the getter
        /// runs only when enumerated, after static initialization has finished. Copying these
        /// values into a static field initializer placed above the group fields would instead read
        /// Guid.Empty.
        /// </summary>
        public static IEnumerable<Guid> SizerGroupTypeIds
        {
            get
            {
                yield return AxisGroupTypeId;
                yield return LoadContainerGroupTypeId;
                yield return ControlElectronicsGroupTypeId;
                yield return DcLinkGroupTypeId;
                yield return MultiAxisGroupTypeId;
                yield return GantryGroupTypeId;
                yield return MainSubGroupTypeId;
                yield return CsmGroupTypeId;
        }
        }

        /// <summary>
        /// Each group-type id is listed in SizerGroupTypeIds, where the order differs from the
        /// declaration order.
        /// </summary>
        public static readonly Guid AxisGroupTypeId = Guid.Parse("6c3a48c2-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid MultiAxisGroupTypeId = Guid.Parse("259BD743-82D6-48EA-BF87-C82D3F658AF1");
        public static readonly Guid LoadContainerGroupTypeId = Guid.Parse("6c3a6fd3-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid ControlElectronicsGroupTypeId = Guid.Parse("6c3abdf3-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid DcLinkGroupTypeId = Guid.Parse("6c3abdf5-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid GantryGroupTypeId = Guid.Parse("B93E0E05-BAC4-423F-B523-01F8DA60E984");
        public static readonly Guid MainSubGroupTypeId = Guid.Parse("A0B1F2C3-4D5E-6F7A-8B9C-0D1E2F3A4B5C");
        public static readonly Guid CsmGroupTypeId = Guid.Parse("B7CDA69A-EE7B-477D-B3CA-490C038728F0");
    }
}
