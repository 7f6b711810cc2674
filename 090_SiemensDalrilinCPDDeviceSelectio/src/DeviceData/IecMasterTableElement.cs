/*
 * Each member looks up one named column of the feeder's row in the PMD data through helpers of the
 * base class, on every call and without caching. Device part cells become patterns through
 * CheckWildcardRegex, with the overload relay going through its own base helper. Integer codes
 * become enums through a switch or MapOverloadClassValue. GetProtectionType treats an empty
 * circuit-breaker pattern as fused, and the fuse getters test the ProtectionType property first,
 * so fuse class, current and voltage are read only for fused feeders and are None or 0 otherwise.
 */
using System;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;

/// <summary>
/// Reads one feeder's entry of the IEC coordination table (the MasterTable columns of the PMD data), the IEC twin of
/// <see cref="UlMasterTableElement"/>.
/// </summary>
public sealed class IecMasterTableElement : BaseMasterTableElement
{
    /// <summary>
    /// Ties the row to the PmdMasterTable product group; feederNumber keys every lookup.
    /// </summary>
    public IecMasterTableElement(string feederNumber) : base(feederNumber, PmdProductGroup.PmdMasterTable)
    {
    }

    /// <summary>
    /// Besides its own use, this column supplies the fuse voltage of fused feeders.
    /// </summary>
    public int MainCircuitVoltage => GetNamedIntFromPmd(FeederNumber, PmdName.MasterTableMainCircuitVoltage);

    public StartClass StartClass => GetStartClass(PmdName.MasterTableStart);

    // Columns of the master-table row that the feeder's additional info (089) shows.
    public string NoCertificate => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableCertificateNumber);

    public string FootNote => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableFootNote);

    public string Pickup3VA => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTablePickup3VA);

    public string SiosLink => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableSIOSLink);

    public int SequenceNumber => GetNamedIntFromPmd(FeederNumber, PmdName.MasterTableCurrentNumber);

    public override CpdOverloadClass GetOverlodClass() => MapOverloadClassValue(GetNamedIntFromPmd(FeederNumber, PmdName.MasterTableClass));

    /// <summary>
    /// Each pattern getter passes the raw cell through CheckWildcardRegex; only the overload relay
    /// uses GetOverloadRelayRegexBase with its column.
    /// </summary>
    public override string GetCircuitBreakerRegex() => CheckWildcardRegex(GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableCircuitBreakerMLFB));

    public override string GetLimiterRegex() => CheckWildcardRegex(GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableLimiter));

    public override string GetContactorRegex() => CheckWildcardRegex(GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableSwitchingDevice));

    public override string GetOverloadRelayRegex() => GetOverloadRelayRegexBase(PmdName.MasterTableOverloadRelay);

    public override string GetLineDeltaContactorRegex() => CheckWildcardRegex(GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableTwoContactors));

    public override string GetWyeContactorRegex() => CheckWildcardRegex(GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableYContactor));

    /// <summary>
    /// The allocation type column holds the coordination type number (1 or 2).
    /// </summary>
    public override CpdCoordinationType GetCoordinationType() => GetNamedIntFromPmd(FeederNumber, PmdName.MasterTableAllocationType) switch
    {
        1 => CpdCoordinationType.CoordType1,
        2 => CpdCoordinationType.CoordType2,
        _ => CpdCoordinationType.None,
    };

    public override int GetShortCircuitCurrentRating() => GetNamedIntFromPmd(FeederNumber, PmdName.MasterTableShortCircuitBreakingCapacity);

    /// <summary>
    /// Each language has its own column and no fallback to another language happens here; an empty
    /// cell is returned as the base helper yields it.
    /// </summary>
    public override string GetCommentDe() => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableCommentDE);

    public override string GetCommentEn() => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableCommentEN);

    public override string GetCommentEs() => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableCommentES);

    public override string GetCommentFr() => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableCommentFR);

    public override string GetCommentIt() => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableCommentIT);

    public override string GetCommentRu() => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableCommentRU);

    public override string GetCommentZh() => GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableCommentZH);

    public override CpdOverloadProtection GetOverloadProtection() => GetOverloadProtectionBase();

    public override ContactorType GetContactorType() => GetContactorTypeBase();

    public override double GetPower() => GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableStandardPower);

    /// <summary>
    /// The lower and upper ends of the overload relay's setting range come from two separate
    /// columns, read as doubles.
    /// </summary>
    public override double GetOverloadSettingLowerCurrent() => GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableResponseValueCurrentOverloadRelayStartValue);

    public override double GetOverloadSettingUpperCurrent() => GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableResponseValueCurrentOverloadRelayEndValue);

    /// <summary>
    /// The fuse class is stored as text (gG, aM, ...); None without fuse protection.
    /// </summary>
    public override FuseOperatingClass GetFuseOperatingClass()
    {
        // Feeders without fuses return None without reading the fuse class column.
        if (ProtectionType != ProtectionType.Fused)
            return FuseOperatingClass.None;
        // The cast keeps the numeric value, so FuseOperatingClass must number its members as
        // PmdToEnum's result does.
        return (FuseOperatingClass)PmdToEnum.GetFuseOperatingClass(GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableOperatingClassFuse));
    }

    /// <summary>
    /// A fused feeder reads its rated current from the IEC fuse column; any other gives 0.0.
    /// </summary>
    public override double GetFuseRatedCurrent() => ProtectionType == ProtectionType.Fused ? GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableRatedCurrentFuseIEC) : 0.0;

    /// <summary>
    /// For example, a fused feeder with 400 in the voltage column gives 400, and a fuseless feeder
    /// gives 0.
    /// </summary>
    public override int GetFuseVoltage() => ProtectionType == ProtectionType.Fused ? MainCircuitVoltage : 0;

    /// <summary>
    /// A feeder without a circuit breaker pattern is protected by fuses.
    /// </summary>
    public override ProtectionType GetProtectionType() => string.IsNullOrEmpty(CircuitBreakerRegex) ? ProtectionType.Fused : ProtectionType.Fuseless;
}
