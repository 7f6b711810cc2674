/*
 * Answers selection questions about a SITOP power supply identified by its article number. It
 * works out the rated input current for a net voltage and phase connection, and which phase
 * connections its pole count allows. It checks voltage, altitude and temperature limits, and lists
 * the protection devices the product data names for it. Most public methods remove dashes from the
 * article number before any base-class lookup, so callers may pass either form. The checks are
 * layered: CheckSitopForFeeder runs CheckSitopForInfeed, which maps the connection to a voltage
 * and then calls CheckSitopForVoltage, and each later stage runs only while no reason has been
 * recorded. The search-space methods all start from CreateMlfbSearchSpaceAll, which reads
 * protection-device article numbers from the SITOP protection-device product group, and then
 * filter or widen that list for one device family.
 */
using System.Text.RegularExpressions;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

public class DeviceDataSitop : BaseDeviceData
{
    /// <summary>
    /// Product label passed to AddReason by CheckPhaseConnection; the other checks pass the
    /// description of PmdProductGroup.PmdSitop instead.
    /// </summary>
    private const string m_StrSitop = "SITOP";

    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceDataSitop"/> class.
    /// </summary>
    public DeviceDataSitop()
        : base(PmdProductGroup.PmdSitop) { }

    /// <summary>
    /// Returns the rated current of the Sitop
    /// </summary>
    /// <param name="mlfb"></param>
    /// <param name="netVoltage"></param>
    /// <param name="phaseConnection"></param>
    /// <returns></returns>
    public double GetRatedCurrent(string mlfb, int netVoltage, Poles phaseConnection)
    {
        // Stays -1 for any voltage and connection pair without a case below, for example a
        // one-pole connection at 230 V or a three-pole connection at 690 V.
        double res = -1;
        mlfb = (mlfb != null) ? mlfb.Replace("-", "", StringComparison.InvariantCulture) : "";

        // One-pole connections see the phase voltage, so the fields read here are the ones near
        // line voltage divided by √3.
        if (phaseConnection is Poles.TWO_OF_THREE or Poles.One)
        {
            switch (netVoltage)
            {
                case 400:
                    // A one-pole unit sees the phase voltage, 230 V here. The input currents are
                    // tried in list order, and the first positive value wins. The 500 V case uses
                    // the same fields in reverse order, so the 240 V value takes precedence there.
                    res = GetRatedCurrent(
                        mlfb,
                        new List<PmdName>
                        {
                            PmdName.RatedCurrent230V,
                            PmdName.RatedCurrent220V,
                            PmdName.RatedCurrent240V
                        }
                    );
                    break;

                // At 500 V the phase voltage is about 500 / √3 ≈ 288.7 V, and the fields are
                // returned unscaled, unlike the 690 V case.
                case 500:
                    res = GetRatedCurrent(
                        mlfb,
                        new List<PmdName>
                        {
                            PmdName.RatedCurrent240V,
                            PmdName.RatedCurrent220V,
                            PmdName.RatedCurrent230V
                        }
                    );
                    break;

                case 690:
                    // The 400 V or 420 V input current is scaled by 420 over the phase voltage. For
                    // example, 690 / √3 ≈ 398.4, so the factor is about 1.054. A missing field
                    // gives -1, and the scaled value then stays negative.
                    res =
                        GetRatedCurrent(
                            mlfb,
                            new List<PmdName>
                            {
                                PmdName.RatedCurrent400V,
                                PmdName.RatedCurrent420V
                            }
                        ) * (420 / (690 / Math.Sqrt(3)));
                    // A non-positive result means neither the 400 V nor the 420 V field held a
                    // value, so the 500 V field is tried next, with 500 as the numerator.
                    if (res <= 0)
                    {
                        // For example, a 500 V field of 4 A gives 4 × 500 / 398.4 ≈ 5.02 A.
                        res =
                            GetRatedCurrent(
                                mlfb,
                                new List<PmdName> { PmdName.RatedCurrent500V }
                            ) * (500 / (690 / Math.Sqrt(3)));
                    }
                    break;
            }
        }
        else if (
            phaseConnection is Poles.THREE_X_ONE_PHASE or Poles.DELTA or Poles.STAR_DELTA
        )
        {
            // THREE_X_ONE_PHASE is handled here together with the delta connections, so it uses
            // line-voltage fields rather than phase-voltage ones.
            switch (netVoltage)
            {
                case 400:
                    // At 400 V line voltage, the 400 V and 420 V fields are read unscaled.
                    res = GetRatedCurrent(
                        mlfb,
                        new List<PmdName>
                        {
                            PmdName.RatedCurrent400V,
                            PmdName.RatedCurrent420V,
                        }
                    );

                    // The 500 V fallback is raised by 500 / 400 = 1.25. For example, 8 A becomes
                    // 10 A.
                    if (res <= 0)
                    {
                        res =
                            GetRatedCurrent(
                                mlfb,
                                new List<PmdName> { PmdName.RatedCurrent500V }
                            ) * 1.25;
                    }

                    break;

                // At 500 V only the 500 V field is read, with no fallback to other fields.
                case 500:
                    res = GetRatedCurrent(
                        mlfb,
                        new List<PmdName> { PmdName.RatedCurrent500V, }
                    );
                    break;
            }
        }

        return res;
    }

    /// <summary>
    /// Reads the fields in list order and returns the first positive value. A null or empty list
    /// returns -1. If no field is positive, the value of the last field read is returned, which may
    /// be 0 or negative rather than -1. For example, [230 V → 0, 220 V → 3.5] returns 3.5 and never
    /// reads the 240 V field.
    /// </summary>
    public double GetRatedCurrent(string mlfb, IList<PmdName> pmdNames)
    {
        double res = -1;

        if (pmdNames != null)
        {
            mlfb = (mlfb != null) ? mlfb.Replace("-", "", StringComparison.InvariantCulture) : "";

            foreach (PmdName pmdName in pmdNames)
            {
                res = GetNamedDoubleFromPmd(mlfb, pmdName);
                if (res > 0)
                {
                    break;
                }
            }
        }

        return res;
    }

    /// <summary>
    /// True only when the phase-connection lookup succeeds and gives AC_1_2, AC_1_2_3 or AC_DC_1_2.
    /// A failed lookup leaves the AC_1 default, which gives false. Dashes are not removed here, so
    /// callers pass a dash-free number.
    /// </summary>
    public bool IsTwoPhaseCapable(string sitopMlfb)
    {
        bool res = false;
        PhasesSitop output = PhasesSitop.AC_1;

        if (
            GetNamedEnumFromPmd(sitopMlfb, PmdName.PhaseConnections, ref output)
            && output is PhasesSitop.AC_1_2 or PhasesSitop.AC_1_2_3 or PhasesSitop.AC_DC_1_2
        )
        {
            res = true;
        }

        return res;
    }

    public bool IsProtectionDeviceNeeded(string sitopMlfb)
    {
        sitopMlfb = (sitopMlfb != null) ? sitopMlfb.Replace("-", "", StringComparison.InvariantCulture) : "";

        return GetAllProtectionDevices(sitopMlfb).Count > 0;
    }

    /// <summary>
    /// Lists the connections offered for the device's pole count. A null number, or any pole count
    /// other than 1 or 3, gives an empty list.
    /// </summary>
    public IList<Poles> GetPhaseConnectionsForSitop(string sitopMlfb)
    {
        IList<Poles> phaseConnections = new List<Poles>();

        if (sitopMlfb != null)
        {
            sitopMlfb = sitopMlfb.Replace("-", "", StringComparison.InvariantCulture);
            switch (GetNumberOfPoles(sitopMlfb))
            {
                case 1: // 1 pole
                    // 2, 3 or 2+3
                    phaseConnections.Add(Poles.TWO_OF_THREE);
                    phaseConnections.Add(Poles.One);
                    // THREE_X_ONE_PHASE is offered to one-pole devices only when the product data
                    // marks them as two-phase capable.
                    if (IsTwoPhaseCapable(sitopMlfb))
                    {
                        // 2 phase
                        phaseConnections.Add(Poles.THREE_X_ONE_PHASE);
                    }
                    break;

                case 3: // 3 poles
                    // delta or star+delta
                    phaseConnections.Add(Poles.DELTA);
                    phaseConnections.Add(Poles.STAR_DELTA);
                    break;

                default:
                    break;
            }
        }

        return phaseConnections;
    }

    /// <summary>
    /// Returns an empty reason set when the connection fits the pole count, and otherwise one
    /// reason. A pole count other than 1, 2 or 3 is reported as incompatible with the infeed rather
    /// than as an unsupported connection.
    /// </summary>
    public SelectionFailureReasons CheckPhaseConnection(
        string sitopMlfb,
        Poles phaseConnection
    )
    {
        SelectionFailureReasons res = new SelectionFailureReasons();

        sitopMlfb = (sitopMlfb != null) ? sitopMlfb.Replace("-", "", StringComparison.InvariantCulture) : "";

        switch (GetNumberOfPoles(sitopMlfb))
        {
            case 1: // 1 pole
                // 2, 3 or 2+3, 2 phase
                if (
                    phaseConnection != Poles.TWO_OF_THREE
                    && phaseConnection != Poles.One
                    && phaseConnection != Poles.THREE_X_ONE_PHASE
                )
                {
                    res.AddReason(
                        ReasonNoResult.PhaseConnectionNotSupported,
                        m_StrSitop,
                        sitopMlfb,
                        phaseConnection
                    );
                }
                break;

            case 2: // 2 poles
                // 2 phase only
                if (phaseConnection != Poles.THREE_X_ONE_PHASE)
                {
                    res.AddReason(
                        ReasonNoResult.PhaseConnectionNotSupported,
                        m_StrSitop,
                        sitopMlfb,
                        phaseConnection
                    );
                }
                break;

            case 3: // 3 poles
                // delta or star+delta
                if (phaseConnection != Poles.DELTA && phaseConnection != Poles.STAR_DELTA)
                {
                    res.AddReason(
                        ReasonNoResult.PhaseConnectionNotSupported,
                        m_StrSitop,
                        sitopMlfb,
                        phaseConnection
                    );
                }
                break;
            default:
                res.AddReason(ReasonNoResult.DeviceIncompatibleToInfeed, m_StrSitop, sitopMlfb);
                break;
        }

        return res;
    }

    /// <summary>
    /// Checks the connection, then the voltage, then the altitude, then whether any protection
    /// device is listed. Each check runs only while no earlier one has failed, so at most one
    /// AddReason call is made.
    /// </summary>
    public SelectionFailureReasons CheckSitopForInfeed(
        string sitopMlfb,
        BaseNetVoltage voltage,
        Poles phaseConnection,
        int altitude
    )
    {
        SelectionFailureReasons res = new SelectionFailureReasons();

        sitopMlfb = (sitopMlfb != null) ? sitopMlfb.Replace("-", "", StringComparison.InvariantCulture) : "";

        int netVoltage = (int)voltage;
        switch (phaseConnection)
        {
            case Poles.TWO_OF_THREE:
            case Poles.One:
                // One-pole connections are checked at the phase voltage, truncated to an integer.
                // For example, 400 / √3 ≈ 230.94 becomes 230.
                netVoltage = (int)((int)voltage / Math.Sqrt(3));

                break;

            case Poles.STAR_DELTA:
            case Poles.DELTA:
            case Poles.THREE_X_ONE_PHASE:
                netVoltage = (int)voltage;
                break;

            // Connections not listed here, such as Poles.Three, are rejected at once, and the
            // voltage check that follows is skipped.
            default:
                res.AddReason(
                    ReasonNoResult.DeviceIncompatibleToInfeed,
                    EnumUtility.GetDescription(PmdProductGroup.PmdSitop),
                    sitopMlfb
                );
                break;
        }

        if (!res.HasFailureReason)
        {
            // Replaces the reason set with the voltage check's own result, which is empty on
            // success.
            res = CheckSitopForVoltage(sitopMlfb, netVoltage);
        }

        int alt = GetNamedIntFromPmd(sitopMlfb, PmdName.InstallationAltitudeMax);
        // A maximum altitude of 0 or below is taken as no limit, so a missing field does not
        // reject the device.
        if (!res.HasFailureReason && alt > 0 && alt < altitude)
        {
            res.AddReason(
                ReasonNoResult.AltitudeNotSupportedByProductGroup,
                EnumUtility.GetDescription(PmdProductGroup.PmdSitop),
                altitude,
                alt
            );
        }

        if (!res.HasFailureReason)
        {
            // A device for which GetAllProtectionDevices finds no article number is reported as
            // incompatible with the infeed.
            if (!IsProtectionDeviceNeeded(sitopMlfb))
            {
                res.AddReason(
                    ReasonNoResult.DeviceIncompatibleToInfeed,
                    EnumUtility.GetDescription(PmdProductGroup.PmdSitop),
                    sitopMlfb
                );
            }
        }

        return res;
    }

    public SelectionFailureReasons CheckSitopForFeeder(
        string sitopMlfb,
        BaseNetVoltage voltage,
        Poles phaseConnection,
        int temperature,
        int altitude
    )
    {
        // Runs all the infeed checks first; the temperature limit is checked only when they all
        // passed.
        SelectionFailureReasons res = CheckSitopForInfeed(sitopMlfb, voltage, phaseConnection, altitude);

        sitopMlfb = (sitopMlfb != null) ? sitopMlfb.Replace("-", "", StringComparison.InvariantCulture) : "";
        int temp = GetNamedIntFromPmd(sitopMlfb, PmdName.AmbientTemperatureMax);
        // As with altitude, a maximum temperature of 0 or below does not reject the device.
        if (!res.HasFailureReason && temp > 0 && temp < temperature)
        {
            res.AddReason(
                ReasonNoResult.TemperatureNotSupportedByProductGroup,
                EnumUtility.GetDescription(PmdProductGroup.PmdSitop),
                temperature,
                temp
            );
        }

        return res;
    }

    /// <summary>
    /// Accepts the voltage if it lies in the first range, in the second range, or at or below the
    /// overall maximum. The first range falls back to the Min0 and Max0 fields when its own bounds
    /// are not positive.
    /// </summary>
    public SelectionFailureReasons CheckSitopForVoltage(string sitopMlfb, int operationalVoltage)
    {
        SelectionFailureReasons res = new SelectionFailureReasons();

        sitopMlfb = (sitopMlfb != null) ? sitopMlfb.Replace("-", "", StringComparison.InvariantCulture) : "";
        int netVoltageTnMin = GetNamedIntFromPmd(sitopMlfb, PmdName.VoltageACMin1);
        int netVoltageItMin = GetNamedIntFromPmd(sitopMlfb, PmdName.VoltageACMin2);
        if (netVoltageTnMin <= 0)
        {
            netVoltageTnMin = GetNamedIntFromPmd(sitopMlfb, PmdName.VoltageACMin0);
        }

        int netVoltageTnMax = GetNamedIntFromPmd(sitopMlfb, PmdName.VoltageACMax1);
        int netVoltageItMax = GetNamedIntFromPmd(sitopMlfb, PmdName.VoltageACMax2);
        if (netVoltageTnMax <= 0)
        {
            netVoltageTnMax = GetNamedIntFromPmd(sitopMlfb, PmdName.VoltageACMax0);
        }

        // This upper bound accepts any voltage up to it, including voltages below every listed
        // minimum.
        int maxVoltage = GetNamedIntFromPmd(sitopMlfb, PmdName.VoltageACMax0);

        if (
            (netVoltageTnMin <= operationalVoltage && operationalVoltage <= netVoltageTnMax)
            || (netVoltageItMin <= operationalVoltage && operationalVoltage <= netVoltageItMax)
            || operationalVoltage <= maxVoltage
        )
        {
            // all fine
        }
        else
        {
            // The reported limit is the largest of the three maximum values read above.
            res.AddReason(
                ReasonNoResult.VoltageNotSupportedByProductGroup,
                sitopMlfb,
                operationalVoltage,
                Math.Max(maxVoltage, Math.Max(netVoltageTnMax, netVoltageItMax))
            );
        }

        return res;
    }

    /// <summary>
    /// Keeps the 3RV entries of the compatible set and widens each one to the related article
    /// numbers, either found through the backend services or, without services, built locally. When
    /// mlfbRegex is given, it is applied both before and after the widening.
    /// </summary>
    public IList<string> CreateMlfbSearchSpace3RV(
        string sitopMlfb,
        Poles phaseConnect,
        string mlfbRegex,
        ICpdBackendServiceContainer services
    )
    {
        List<string> searchSpace = new List<string>();

        sitopMlfb = (sitopMlfb != null) ? sitopMlfb.Replace("-", "", StringComparison.InvariantCulture) : "";

        // Dashes are already removed, so the regex is matched against dash-free article numbers.
        IList<string> allCompatibleDevices = CreateMlfbSearchSpaceAll(sitopMlfb, phaseConnect);
        // This is built before the empty check, so a null mlfbRegex is treated as an empty
        // pattern. An empty pattern matches everything.
        Regex regex3RV = new Regex(mlfbRegex ?? "");

        if (!string.IsNullOrEmpty(mlfbRegex))
        {
            allCompatibleDevices = allCompatibleDevices.Where(mlfb => regex3RV.IsMatch(mlfb)).ToList();
        }

        foreach (string compatibleDevice in allCompatibleDevices)
        {
            if (compatibleDevice.StartsWith("3RV", StringComparison.OrdinalIgnoreCase))
            {
                string currentRegex = Mlfb.Format(compatibleDevice);
                // Replaces the character at index 11 of the formatted number with a regex
                // wildcard. The formatted string must be at least 12 characters long, or Remove
                // throws ArgumentOutOfRangeException.
                string extendedRegex = (
                    currentRegex.Remove(11, 1).Insert(11, ".")
                );

                IList<string> compatibleArticlesForMlfbRegex = new List<string>();
                // Without services, two fixed variants are built instead of a lookup: the
                // formatted number with '1' and with '2' at index 11.
                if (services != null)
                {
                    compatibleArticlesForMlfbRegex = DeviceProvider.FindArticlesForMlfbRegex(
                        extendedRegex,
                        services
                    ) ?? new List<string>();
                }
                else
                {
                    compatibleArticlesForMlfbRegex.Add(
                        (currentRegex.Remove(11, 1).Insert(11, "1"))
                    );
                    compatibleArticlesForMlfbRegex.Add(
                        (currentRegex.Remove(11, 1).Insert(11, "2"))
                    );
                }

                foreach (string articleNumber in compatibleArticlesForMlfbRegex)
                {
                    // Results come from the formatted form and from the service, so dashes are
                    // removed again before matching and storing.
                    string dashLess = articleNumber.Replace(
                        "-",
                        "",
                        StringComparison.InvariantCulture
                    );

                    // if the optional regex exists it must match as well
                    if (regex3RV.IsMatch(dashLess))
                    {
                        searchSpace.Add(dashLess);
                    }
                }
            }
        }

        return searchSpace;
    }

    /// <summary>
    /// Keeps the 5SY entries of the compatible set unchanged. For each one whose fourth character
    /// is '4', it also adds three variants with '6', '7' and '8' in that place. For example, 5SY41…
    /// adds 5SY61…, 5SY71… and 5SY81….
    /// </summary>
    public IList<string> CreateMlfbSearchSpace5SY(string sitopMlfb, Poles phaseConnect)
    {
        IList<string> searchSpace = new List<string>();

        sitopMlfb = (sitopMlfb != null) ? sitopMlfb.Replace("-", "", StringComparison.InvariantCulture) : "";

        IList<string> allCompatibleDevices = CreateMlfbSearchSpaceAll(sitopMlfb, phaseConnect);

        foreach (string compatibleDevice in allCompatibleDevices)
        {
            if (compatibleDevice.StartsWith("5SY", StringComparison.OrdinalIgnoreCase))
            {
                searchSpace.Add(compatibleDevice);

                //NSSONLY-3198: for cb series 4 compatible mlfb with overload trigger version
                if (compatibleDevice[3] == '4')
                {
                    searchSpace.Add((compatibleDevice.Remove(3, 1).Insert(3, "6")));
                    searchSpace.Add((compatibleDevice.Remove(3, 1).Insert(3, "7")));
                    searchSpace.Add((compatibleDevice.Remove(3, 1).Insert(3, "8")));
                }
            }
        }

        return searchSpace;
    }

    /// <summary>
    /// Collects the protection-device article numbers listed for one connection type, in the order
    /// the fields are read. Empty fields are skipped, and connections without a case, such as
    /// Poles.Three, give an empty list.
    /// </summary>
    public IList<string> CreateMlfbSearchSpaceAll(string sitopMlfb, Poles phaseConnect)
    {
        IList<string> searchSpace = new List<string>();

        sitopMlfb = (sitopMlfb != null) ? sitopMlfb.Replace("-", "", StringComparison.InvariantCulture) : "";

        // THREE_X_ONE_PHASE gives an empty list unless the SITOP is two-phase capable; every other
        // connection skips this test.
        if (phaseConnect != Poles.THREE_X_ONE_PHASE || IsTwoPhaseCapable(sitopMlfb))
        {
            switch (phaseConnect)
            {
                case Poles.TWO_OF_THREE:
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec_1);
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec_2);
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec1Ph230V);
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec123Ph400V_1);
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec123Ph400V_2);
                    break;

                case Poles.THREE_X_ONE_PHASE:
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec123Ph400V_1);
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec123Ph400V_2);
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec23Ph400V);
                    break;

                case Poles.DELTA:
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec_1);
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec_2);
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec123Ph400V_1);
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec123Ph400V_2);
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec23Ph400V);
                    break;

                // STAR_DELTA and One share the single 1N/3N field.
                case Poles.STAR_DELTA:
                case Poles.One:
                    AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec1N3N);
                    break;
            }
        }

        return searchSpace;
    }

    /// <summary>
    /// Reads every protection-device field, including the UL fields that CreateMlfbSearchSpaceAll
    /// never reads. IsProtectionDeviceNeeded uses only whether this list is empty.
    /// </summary>
    public IList<string> GetAllProtectionDevices(string sitopMlfb)
    {
        IList<string> searchSpace = new List<string>();

        sitopMlfb = (sitopMlfb != null) ? sitopMlfb.Replace("-", "", StringComparison.InvariantCulture) : "";

        AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec_1);
        AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec_2);
        AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec1N3N);
        AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec1Ph230V);
        AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevUl1Ph);
        AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec123Ph400V_1);
        AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec123Ph400V_2);
        AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevIec23Ph400V);
        AddMlfbFromPmd(ref searchSpace, sitopMlfb, PmdName.SitopProtDevUl23Ph480Y277V);

        return searchSpace;
    }

    /// <summary>
    /// Adds a MLFB from this device to the list of MLFBs, if MLFB is defined.
    /// </summary>
    /// <param name="mlfbs">List of MLFBs.</param>
    /// <param name="sitopMlfb">MLFB of the SITOP.</param>
    /// <param name="pmdName">Name of the PMD field where this MLFB is defined.</param>
    /// <returns>True, if something was added.</returns>
    private bool AddMlfbFromPmd(ref IList<string> mlfbs, string sitopMlfb, PmdName pmdName)
    {
        sitopMlfb = (sitopMlfb != null) ? sitopMlfb.Replace("-", "", StringComparison.InvariantCulture) : "";
        bool res = false;

        if (mlfbs != null)
        {
            // The field is looked up in the SITOP protection-device product group, not in the
            // SITOP group this class was built with.
            string mlfb = GetNamedStringFromPmd(PmdProductGroup.PmdSitopProtDev, sitopMlfb, pmdName);
            if (!string.IsNullOrEmpty(mlfb))
            {
                // Stored without dashes, so the search-space filters compare like with like.
                mlfbs.Add(
                    mlfb.Replace("-", "", StringComparison.OrdinalIgnoreCase)
                );

                res = true;
            }
        }

        return res;
    }

    /// <summary>
    /// Builds a one-line debug text. It uses TWO_OF_THREE for one-pole devices and DELTA for all
    /// others when looking up the rated current.
    /// </summary>
    public string ToString(string mlfb, int voltage)
    {
        // good for debugging
        Poles shouldPolesToUse = GetNumberOfPoles(mlfb) == 1 ? Poles.TWO_OF_THREE : Poles.DELTA;
        return "Debug SITOP: "
            + mlfb
            + ", In="
            + GetRatedCurrent(mlfb, voltage, shouldPolesToUse)
            + ", Poles="
            + shouldPolesToUse
            + ", 2P capable="
            + IsTwoPhaseCapable(mlfb);
    }
}
