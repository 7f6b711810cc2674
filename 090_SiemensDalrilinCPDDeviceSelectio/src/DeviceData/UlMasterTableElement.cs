/*
 * Reads one row of the UL master table, keyed by feeder number, from PMD data through base-class
 * getters and turns it into typed values for device selection. Most raw values are cached in
 * nullable fields on first access, while fuse ratings and the Get methods for patterns and
 * comments read PMD again on every call. Several values are derived: fused rows of construction
 * type E become A, the protection type depends on whether a circuit breaker pattern exists, and
 * the construction type decides whether overload limits come from the relay or the breaker
 * columns. Verify applies the row's consistency rules, and GetCsv and GetCsvHeader write matching
 * columns.
 */
using System;
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;

public sealed class UlMasterTableElement : BaseMasterTableElement, IUlMasterTableElement
{
    /// <summary>
    /// Lazy caches: null means the value has not been read yet, and once it is set the instance
    /// never reads that column again.
    /// </summary>
    private int? m_MainCircuitVoltage;
    private UlConstructionType? m_UlConstructionType;
    private UlMainCircuitVoltage? m_UlMainCircuitVoltage;
    private double? m_CurrentFlc;
    private double? m_CurrentFla;
    private double? m_CircuitBreakerPermittedRangeForCLower;
    private double? m_CircuitBreakerPermittedRangeForCUpper;
    private double? m_CircuitBreakerLowerCurrent;
    private double? m_CircuitBreakerUpperCurrent;
    private double? m_OverloadRelayLowerCurrent;
    private double? m_OverloadRelayUpperCurrent;
    private StartClass? m_StartClass;
    private string m_CertificateContactor;
    private string m_SiosLinkContactor;
    private string m_CertificateBreaker1;
    private string m_SiosLinkBreaker1;
    private string m_CertificateOverloadRelay;
    private string m_SiosLinkOverloadRelay;
    /// <summary>
    /// The PMD double is cast to int before caching, which truncates it, so 480.7 is stored as 480.
    /// </summary>
    public int MainCircuitVoltage => (int)(m_MainCircuitVoltage ??= (int)GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_Voltage));
    /// <summary>
    /// Caches the derived construction type, which may already have been remapped from E to A.
    /// </summary>
    public UlConstructionType UlConstructionType => m_UlConstructionType ??= GetUlConstructionType();
    public UlMainCircuitVoltage UlMainCircuitVoltage => m_UlMainCircuitVoltage ??= GetUlMainCircuitVoltage();
    public double CurrentFlc => (double)(m_CurrentFlc ??= GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_CurrentFlc));
    public double CurrentFla => (double)(m_CurrentFla ??= GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_CurrentFla));
    public double CircuitBreakerPermittedRangeForCLower => (double)(m_CircuitBreakerPermittedRangeForCLower ??= GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_LowerCurrentMCB_C));
    public double CircuitBreakerPermittedRangeForCUpper => (double)(m_CircuitBreakerPermittedRangeForCUpper ??= GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_UpperCurrentMCB_C));
    public double CircuitBreakerLowerCurrent => (double)(m_CircuitBreakerLowerCurrent ??= GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_OverloadLowerCurrentMCB));
    public double CircuitBreakerUpperCurrent => (double)(m_CircuitBreakerUpperCurrent ??= GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_OverloadUpperCurrentMCB));
    public double OverloadRelayLowerCurrent => (double)(m_OverloadRelayLowerCurrent ??= GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_OverloadLowerCurrentOLR));
    public double OverloadRelayUpperCurrent => (double)(m_OverloadRelayUpperCurrent ??= GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_OverloadUpperCurrentOLR));
    /// <summary>
    /// Read through the base start class helper from the TripClass entry and cached like the values
    /// above.
    /// </summary>
    public StartClass StartClass => (StartClass)(m_StartClass ??= GetStartClass(PmdName.TripClass));
    public string CertificateContactor => m_CertificateContactor ??= GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CertificateContactor);
    public string SiosLinkContactor => m_SiosLinkContactor ??= GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_SIOSLinkContactor);
    public string CertificateBreaker1 => m_CertificateBreaker1 ??= GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CertificateBreaker1);
    public string SiosLinkBreaker1 => m_SiosLinkBreaker1 ??= GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_SIOSLinkBreaker1);
    public string CertificateOverloadRelay => m_CertificateOverloadRelay ??= GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CertificateOverloadRelay);
    public string SiosLinkOverloadRelay => m_SiosLinkOverloadRelay ??= GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_SIOSLinkOverloadRelay);
    /// <summary>
    /// The fuse ratings are not cached, so each access reads PMD again, and the fuse getters below
    /// may read one column twice.
    /// </summary>
    public double FuseCCRatedCurrent => GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_FuseCCRatedCurrent);
    public double FuseJRatedCurrent => GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_FuseJRatedCurrent);
    public double FuseLRatedCurrent => GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_FuseLRatedCurrent);
    public double FuseRK1RatedCurrent => GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_FuseRK1RatedCurrent);
    public double FuseRK5RatedCurrent => GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_FuseRK5RatedCurrent);
    public double FuseK5RatedCurrent => GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_FuseK5RatedCurrent);

    public UlMasterTableElement(string feederNumber) : base(feederNumber, PmdProductGroup.PmdMasterTableUl)
    {
    }

    /// <summary>
    /// Returns false at the first failed rule, so a true result means every check passed.
    /// </summary>
    public bool Verify()
    {
        if (UlMainCircuitVoltage == UlMainCircuitVoltage.None) return false;
        if (ContactorType == ContactorType.None) return false;
        // Fused rows of type E have already become A in GetUlConstructionType, so this check only
        // catches fused rows of type F or C.
        if (ProtectionType == ProtectionType.Fused && UlConstructionType != UlConstructionType.A) return false;
        // Only F, C and A pass; E and any other type are rejected here.
        if (UlConstructionType != UlConstructionType.F && UlConstructionType != UlConstructionType.C && UlConstructionType != UlConstructionType.A) return false;

        // The row fails only when all six breaker and relay limits are exactly zero; one nonzero
        // limit lets it continue.
        if (CircuitBreakerPermittedRangeForCLower.Equals(0) && CircuitBreakerPermittedRangeForCUpper.Equals(0) && CircuitBreakerLowerCurrent.Equals(0)
            && CircuitBreakerUpperCurrent.Equals(0) && OverloadRelayLowerCurrent.Equals(0) && OverloadRelayUpperCurrent.Equals(0)) return false;
        if (OverloadSettingLowerCurrent.IsEqual(0) || OverloadSettingUpperCurrent.IsEqual(0)) return false;
        // The range must be strictly increasing; a lower of 10 and an upper of 10 fails.
        if (OverloadSettingLowerCurrent >= OverloadSettingUpperCurrent) return false;
        if (CoordinationType == CpdCoordinationType.None) return false;
        return true;
    }

    /// <summary>
    /// UL rows carry no overload class, so this always returns None.
    /// </summary>
    public override CpdOverloadClass GetOverlodClass()
    {
        return CpdOverloadClass.None;
    }

    /// <summary>
    /// The stored pattern goes through the base CheckWildcardRegex, as the contactor pattern does,
    /// whereas the wye contactor pattern is returned as stored.
    /// </summary>
    public override string GetCircuitBreakerRegex()
    {
        return CheckWildcardRegex(GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CircuitBreakerRegex));
    }

    /// <summary>
    /// UL rows give no limiter pattern; callers always get an empty string.
    /// </summary>
    public override string GetLimiterRegex()
    {
        return string.Empty;
    }

    public override string GetContactorRegex()
    {
        return CheckWildcardRegex(GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_ContactorRegex));
    }

    public override string GetOverloadRelayRegex()
    {
        return GetOverloadRelayRegexBase(PmdName.MasterTableUl_OverloadRelayRegex);
    }

    /// <summary>
    /// UL rows give no line-delta contactor pattern; callers always get an empty string.
    /// </summary>
    public override string GetLineDeltaContactorRegex()
    {
        return string.Empty;
    }

    public override string GetWyeContactorRegex()
    {
        return GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_WyeContactorRegex);
    }

    public override CpdCoordinationType GetCoordinationType()
    {
        // Starts at None, so if the PMD lookup leaves the ref value unset, None is returned and
        // Verify rejects the row.
        var coordinationType = CpdCoordinationType.None;
        GetNamedEnumFromPmd(FeederNumber, PmdName.MasterTableUl_CoordinationType, ref coordinationType);
        return coordinationType;
    }

    public override int GetShortCircuitCurrentRating()
    {
        // Separate constructions use the standard short circuit rating, combinations the SCCR,
        // both in kA.
        if (UlConstructionType == UlConstructionType.E || UlConstructionType == UlConstructionType.A)
        {
            return GetNamedIntFromPmd(FeederNumber, PmdName.MasterTableUl_StandardShortCircuitRating);
        }
        else
        {
            return GetNamedIntFromPmd(FeederNumber, PmdName.MasterTableUl_ShortCircuitRating);
        }
    }

    /// <summary>
    /// Each localized comment getter reads its own PMD column on every call and caches nothing.
    /// </summary>
    public override string GetCommentDe()
    {
        return GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CommentDe);
    }

    public override string GetCommentEn()
    {
        return GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CommentEn);
    }

    public override string GetCommentEs()
    {
        return GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CommentEs);
    }

    public override string GetCommentFr()
    {
        return GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CommentFr);
    }

    public override string GetCommentIt()
    {
        return GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CommentIt);
    }

    public override string GetCommentRu()
    {
        return GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CommentRu);
    }

    public override string GetCommentZh()
    {
        return GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_CommentZh);
    }

    public override CpdOverloadProtection GetOverloadProtection()
    {
        return GetOverloadProtectionBase();
    }

    public override ContactorType GetContactorType()
    {
        return GetContactorTypeBase();
    }

    public override double GetPower()
    {
        return GetNamedDoubleFromPmd(FeederNumber, PmdName.MasterTableUl_Power);
    }

    /// <summary>
    /// Constructions C and A take the overload relay limits; F, E and any other type take the
    /// breaker limits. For example, type C with relay limits 9 to 12.5 returns 9 even when breaker
    /// limits are set.
    /// </summary>
    public override double GetOverloadSettingLowerCurrent()
    {
        return UlConstructionType == UlConstructionType.C || UlConstructionType == UlConstructionType.A
            ? OverloadRelayLowerCurrent
            : CircuitBreakerLowerCurrent;
    }

    public override double GetOverloadSettingUpperCurrent()
    {
        return UlConstructionType == UlConstructionType.C || UlConstructionType == UlConstructionType.A
            ? OverloadRelayUpperCurrent
            : CircuitBreakerUpperCurrent;
    }

    /// <summary>
    /// A class is returned only for fused rows: CC takes precedence when its rating is positive,
    /// otherwise J. Fuseless rows, and rows with neither rating positive, give None, because the
    /// other fuse columns are not consulted.
    /// </summary>
    public override FuseOperatingClass GetFuseOperatingClass()
    {
        var result = FuseOperatingClass.None;

        if (ProtectionType == ProtectionType.Fused)
        {
            if (FuseCCRatedCurrent > 0)
            {
                result = FuseOperatingClass.CC;
            }
            else if (FuseJRatedCurrent > 0)
            {
                result = FuseOperatingClass.J;
            }
        }

        return result;
    }

    /// <summary>
    /// Uses the same CC-then-J order as GetFuseOperatingClass, so the class and the current come
    /// from one column; CC 0 with J 30 gives 30.
    /// </summary>
    public override double GetFuseRatedCurrent()
    {
        var fuseRatedCurrent = 0.0;
        if (ProtectionType == ProtectionType.Fused)
        {
            if (FuseCCRatedCurrent > 0)
            {
                fuseRatedCurrent = FuseCCRatedCurrent;
            }
            else if (FuseJRatedCurrent > 0)
            {
                fuseRatedCurrent = FuseJRatedCurrent;
            }
        }
        return fuseRatedCurrent;
    }

    public override int GetFuseVoltage()
    {
        // Each known voltage maps to its number of volts; None or any other value gives 0.
        return UlMainCircuitVoltage switch
        {
            UlMainCircuitVoltage.AC240 => 240,
            UlMainCircuitVoltage.AC480 => 480,
            UlMainCircuitVoltage.AC600 => 600,
            _ => 0,
        };
    }

    public override ProtectionType GetProtectionType()
    {
        // A null or empty breaker pattern marks the row as fused; any non-empty pattern marks it
        // fuseless.
        return string.IsNullOrEmpty(CircuitBreakerRegex) ? ProtectionType.Fused : ProtectionType.Fuseless;
    }


    /// <summary>
    /// Writes 16 quoted fields, each followed by the separator, including the last one. Doubles are
    /// formatted with the current culture, and the field order must stay the same as in
    /// GetCsvHeader.
    /// </summary>
    public override StringBuilder GetCsv(string csvSep, string csvQuote)
    {
        var sb = new StringBuilder();

        sb.Append(csvQuote + UlMainCircuitVoltage + csvQuote + csvSep);
        sb.Append(csvQuote + Power + csvQuote + csvSep);
        sb.Append(csvQuote + CurrentFlc + csvQuote + csvSep);
        sb.Append(csvQuote + CurrentFla + csvQuote + csvSep);
        sb.Append(csvQuote + ShortCircuitCurrentRating + csvQuote + csvSep);
        sb.Append(csvQuote + CoordinationType + csvQuote + csvSep);
        sb.Append(csvQuote + UlConstructionType + csvQuote + csvSep);
        sb.Append(csvQuote + CircuitBreakerLowerCurrent + csvQuote + csvSep);
        sb.Append(csvQuote + CircuitBreakerUpperCurrent + csvQuote + csvSep);
        sb.Append(csvQuote + OverloadRelayLowerCurrent + csvQuote + csvSep);
        sb.Append(csvQuote + OverloadRelayUpperCurrent + csvQuote + csvSep);
        sb.Append(csvQuote + CircuitBreakerPermittedRangeForCLower + csvQuote + csvSep);
        sb.Append(csvQuote + CircuitBreakerPermittedRangeForCUpper + csvQuote + csvSep);
        sb.Append(csvQuote + CircuitBreakerRegex + csvQuote + csvSep);
        sb.Append(csvQuote + ContactorRegex + csvQuote + csvSep);
        sb.Append(csvQuote + OverloadRelayRegex + csvQuote + csvSep);

        return sb;
    }

    /// <summary>
    /// Static so the header can be written before any row exists; its 16 names follow the order of
    /// GetCsv.
    /// </summary>
    public static StringBuilder GetCsvHeader(string csvSep, string csvQuote)
    {
        var sb = new StringBuilder();

        sb.Append(csvQuote + "UlMainCircuitVoltage" + csvQuote + csvSep);
        sb.Append(csvQuote + "Power" + csvQuote + csvSep);
        sb.Append(csvQuote + "CurrentFlc" + csvQuote + csvSep);
        sb.Append(csvQuote + "CurrentFla" + csvQuote + csvSep);
        sb.Append(csvQuote + "ShortCircuitCurrentRating" + csvQuote + csvSep);
        sb.Append(csvQuote + "CoordinationType" + csvQuote + csvSep);
        sb.Append(csvQuote + "UlConstructionType" + csvQuote + csvSep);
        sb.Append(csvQuote + "CircuitBreakerLowerCurrent" + csvQuote + csvSep);
        sb.Append(csvQuote + "CircuitBreakerUpperCurrent" + csvQuote + csvSep);
        sb.Append(csvQuote + "OverloadRelayLowerCurrent" + csvQuote + csvSep);
        sb.Append(csvQuote + "OverloadRelayUpperCurrent" + csvQuote + csvSep);
        sb.Append(csvQuote + "CircuitBreakerPermittedRangeForCLower" + csvQuote + csvSep);
        sb.Append(csvQuote + "CircuitBreakerPermittedRangeForCUpper" + csvQuote + csvSep);
        sb.Append(csvQuote + "CircuitBreakerRegex" + csvQuote + csvSep);
        sb.Append(csvQuote + "ContactorRegex" + csvQuote + csvSep);
        sb.Append(csvQuote + "OverloadRelayRegex" + csvQuote + csvSep);

        return sb;
    }

    private UlConstructionType GetUlConstructionType()
    {
        // E is the default when the lookup does not set a value.
        var ulConstructionType = UlConstructionType.E;
        GetNamedEnumFromPmd(FeederNumber, PmdName.MasterTableUl_ConstructionType, ref ulConstructionType);

        // A fused row read as E is reported as A; a fuseless E row stays E and later fails Verify.
        if (ulConstructionType == UlConstructionType.E && ProtectionType == ProtectionType.Fused)
        {
            ulConstructionType = UlConstructionType.A;
        }

        return ulConstructionType;
    }

    private UlMainCircuitVoltage GetUlMainCircuitVoltage()
    {
        // The voltage text is parsed through UlNetVoltage; an unparsed result of None makes Verify
        // reject the row.
        var ulNetVoltage = new UlNetVoltage(GetNamedStringFromPmd(FeederNumber, PmdName.MasterTableUl_UlMainCircuitVoltage));
        return ulNetVoltage.NetVoltage;
    }
}
