/*
 * Holds the selection data for one SINAMICS drive: type, standard, power, voltage range, phase
 * count, line-side currents and protection-device data. It is built either from given values or by
 * reading each field from product data through DeviceDataSinamics for one entry id.
 * HasEqualDeviceProperties compares every data value but ignores entry ids and LastAccess, and
 * AddEntryIds lets one instance carry the ids of several entries with equal data.
 * GetLineSideCurrent and HasSupportedVoltageRange choose the one-phase or three-phase value from
 * the pole connection.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

public sealed class SinamicsProperties
{
    #region Members

    /// <summary>
    /// Both constructors put one id in this list, so it is never empty after construction; ToString
    /// relies on this when it reads index 0.
    /// </summary>
    private readonly List<string> m_EntryIds;

    #endregion Members

    #region Properties

    public IReadOnlyList<string> EntryIds => m_EntryIds;

    public string SinamicType { get; }

    public string SinamicsProduct { get; }

    public NetStandard Standard { get; }

    public int Power { get; }

    public int MinVoltage { get; }
    public int MaxVoltage { get; }

    public PhasesSinamicsProtDevices PhaseCount { get; }
    public double LinesideCurrentOnePhase { get; }
    public double LinesideCurrentThreePhase { get; }
    public double RatedCurrentProtectionDevice { get; }
    public MlfbRegex ProtDevMlfbRegEx { get; }
    /// <summary>
    /// Set to the current time in both constructors; it can be changed later and plays no part in
    /// equality.
    /// </summary>
    public DateTime LastAccess { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// ProtDevMlfbRegEx stays null when no pattern is given.
    /// </summary>
    public SinamicsProperties(
        string entryId,
        string sinamicType,
        string sinamicsProduct,
        NetStandard standard,
        int power,
        int minVoltage,
        int maxVoltage,
        PhasesSinamicsProtDevices phaseCount,
        double linesideCurrentOnePhase,
        double linesideCurrentThreePhase,
        double ratedCurrentProtectionDevice,
        string protDevMlfbRegex
    )
    {
        m_EntryIds = new() { entryId };
        SinamicType = sinamicType;
        SinamicsProduct = sinamicsProduct;
        Standard = standard;
        Power = power;
        MinVoltage = minVoltage;
        MaxVoltage = maxVoltage;
        PhaseCount = phaseCount;
        LinesideCurrentOnePhase = linesideCurrentOnePhase;
        LinesideCurrentThreePhase = linesideCurrentThreePhase;
        RatedCurrentProtectionDevice = ratedCurrentProtectionDevice;

        if (!string.IsNullOrEmpty(protDevMlfbRegex))
        {
            ProtDevMlfbRegEx = new MlfbRegex(protDevMlfbRegex);
        }

        LastAccess = DateTime.Now;
    }

    /// <summary>
    /// Reads each value from the product data for entryId.
    /// </summary>
    public SinamicsProperties(string entryId)
    {
        DeviceDataSinamics deviceSinamicsInfo = new DeviceDataSinamics();

        m_EntryIds = new() { entryId };
        SinamicType = deviceSinamicsInfo.GetNamedStringFromPmd(entryId, PmdName.SinamicsProduct);
        SinamicsProduct = deviceSinamicsInfo.GetNamedStringFromPmd(entryId, PmdName.SinamicsProduct);
        // The enum lookups pass a None default by reference, so the property stays None unless the
        // lookup assigns a value.
        NetStandard standard = NetStandard.None;
        deviceSinamicsInfo.GetNamedEnumFromPmd(
            entryId,
            PmdName.SinamicsNorm,
            ref standard
        );
        Standard = standard;
        Power = deviceSinamicsInfo.GetNamedIntFromPmd(
            entryId,
            PmdName.SinamicsRatedPower
        );
        MinVoltage = deviceSinamicsInfo.GetNamedIntFromPmd(
            entryId,
            PmdName.MinVoltage
        );
        MaxVoltage = deviceSinamicsInfo.GetNamedIntFromPmd(
            entryId,
            PmdName.MaxVoltage
        );
        PhasesSinamicsProtDevices phaseCount = PhasesSinamicsProtDevices.None;
        deviceSinamicsInfo.GetNamedEnumFromPmd(
            entryId,
            PmdName.SinamicsCountPhase,
            ref phaseCount
        );
        PhaseCount = phaseCount;
        LinesideCurrentOnePhase = deviceSinamicsInfo.GetNamedDoubleFromPmd(
            entryId,
            PmdName.SinamicsInputCurrentOnePhase
        );
        LinesideCurrentThreePhase = deviceSinamicsInfo.GetNamedDoubleFromPmd(
            entryId,
            PmdName.SinamicsInputCurrentThreePhase
        );
        RatedCurrentProtectionDevice = deviceSinamicsInfo.GetNamedDoubleFromPmd(
            entryId,
            PmdName.SinamicsProtDeviceRatedCurrent
        );

        string protDevMlfbRegex = deviceSinamicsInfo.GetNamedStringFromPmd(
            entryId,
            PmdName.SinamicsProtDevMlfb
        );
        if (!string.IsNullOrEmpty(protDevMlfbRegex))
        {
            ProtDevMlfbRegEx = new MlfbRegex(protDevMlfbRegex);
        }

        LastAccess = DateTime.Now;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Appends without removing duplicates; a null sequence makes AddRange throw
    /// ArgumentNullException.
    /// </summary>
    public void AddEntryIds(IEnumerable<string> entryIds)
    {
        m_EntryIds.AddRange(entryIds);
    }

    /// <summary>
    /// Only Three, STAR_DELTA, DELTA, TWO_OF_THREE and SINGLE are handled; THREE_X_ONE_PHASE or any
    /// other value throws. netVoltage does not affect the result, but it must not be null.
    /// </summary>
    public double GetLineSideCurrent(BaseNetVoltage netVoltage, Poles poles)
    {
        ArgumentNullException.ThrowIfNull(netVoltage);

        return poles switch
        {
            Poles.Three or Poles.STAR_DELTA or Poles.DELTA => LinesideCurrentThreePhase,
            Poles.TWO_OF_THREE or Poles.One => LinesideCurrentOnePhase,
            _ => throw new ArgumentOutOfRangeException(nameof(poles)),
        };
    }

    /// <summary>
    /// Doubles are compared exactly. The pattern uses the static Equals, so two null patterns count
    /// as equal.
    /// </summary>
    public bool HasEqualDeviceProperties(SinamicsProperties x)
    {
        if (x == null)
        {
            return false;
        }

        return SinamicType.Equals(x.SinamicType) &&
               Standard.Equals(x.Standard) &&
               Power.Equals(x.Power) &&
               MinVoltage.Equals(x.MinVoltage) &&
               MaxVoltage.Equals(x.MaxVoltage) &&
               PhaseCount.Equals(x.PhaseCount) &&
               LinesideCurrentOnePhase.Equals(x.LinesideCurrentOnePhase) &&
               LinesideCurrentThreePhase.Equals(x.LinesideCurrentThreePhase) &&
               RatedCurrentProtectionDevice.Equals(x.RatedCurrentProtectionDevice) &&
               Equals(ProtDevMlfbRegEx, x.ProtDevMlfbRegEx);
    }

    public override string ToString()
    {
        return $"sinamics={SinamicType}, Standard={Standard}, Phase={PhaseCount}, MinV={MinVoltage}, MaxV={MaxVoltage}, " +
            $"Power={Power}, Current1P={LinesideCurrentOnePhase}, Current3P={LinesideCurrentThreePhase}, CurrentProtDev={RatedCurrentProtectionDevice}, entryId0={EntryIds[0]}, ";
    }

    /// <summary>
    /// Compares the effective voltage for the connection against MinVoltage and MaxVoltage, both
    /// bounds included. For example, with a range of 380 to 480 and an effective three-phase
    /// voltage of 400, the result is true.
    /// </summary>
    internal bool HasSupportedVoltageRange(BaseNetVoltage netVoltage, Poles poles)
    {
        int netVoltage1Ph = netVoltage.GetEffectiveVoltage(1);
        int netVoltage3Ph = netVoltage.GetEffectiveVoltage(3);

        switch (poles)
        {
            case Poles.Three:
            case Poles.STAR_DELTA:
            case Poles.DELTA:
                if (MinVoltage <= netVoltage3Ph && netVoltage3Ph <= MaxVoltage)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case Poles.TWO_OF_THREE:
            case Poles.One:
                if (MinVoltage <= netVoltage1Ph && netVoltage1Ph <= MaxVoltage)
                {
                    return true;
                }
                else
                {
                    return false;
                }
        }
        // Connections without a case, such as THREE_X_ONE_PHASE, are always reported as
        // unsupported.
        return false;
    }
    #endregion
}
