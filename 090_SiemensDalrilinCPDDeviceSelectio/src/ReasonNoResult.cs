/*
 * Enumerates why a selection produced no result, from product group limits through missing
 * assignment table entries to cable dimensioning gaps.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    [TranslatedEnum]
    public enum ReasonNoResult
    {
        /// <summary>
        /// None is 0, so it is the value of an uninitialised field of this enum type.
        /// </summary>
        None,
        [NotRequiresTranslation]
        InternalErr,
        PoleCountNotAvailableInProductGroup,
        TemperatureNotSupportedByProductGroup,
        VoltageNotSupportedByProductGroup,
        NoRmsCurrentCalculated,
        RmsToHigh,
        AltitudeNotSupportedByProductGroup,
        TemperatureNotSupportedVertical,
        CableLengthNotSupported,
        ControlVoltageNotSupportedByFeeders,
        LoadGroupCurrentToHigh,
        InvalidProtectionDeviceForSitop,
        IkmaxNotSupportedByProductGroup,
        DeviceIncompatibleToInfeed,
        RatedCurrentNotSupported,
        IkmaxNotSupportedByCombination,
        PhaseConnectionNotSupported,
        ConnectionTypeNotSupported,
        InvalidProtectionDeviceForSinamics,
        SinamicsConfigurationNotCoveredByAssignmentTable,
        ControlSupplyVoltageNotSupported,
        ContactorsNotFound,
        SemiconductorFuseNotAvailable,
        ProtectorsNotAvailable,
        SinamicsMlfbNotFoundInAssignmentTable,
        /// <summary>
        /// The explicit 1000 opens a separate block, so the cable dimensioning reasons take 1000 to
        /// 1006 while the first block runs from 0 to 25. Values are implicit, so inserting a member
        /// inside either block shifts the numbers of every member after it; appending at a block's
        /// end keeps existing numbers.
        /// </summary>
        NoCableDimGeneric = 1000,
        NoCableDimNoShortCircuitProtectionDevice,
        NoCableDimNoOverloadProtectionDevice,
        NoCableDimNoShortCircuitTripCurrentIi,
        NoCableDimNoLetThroughEnergy,
        NoCableDimNoLetThroughEnergyCurve,
        NoCableDimNoRatedCurrent
    }
}
