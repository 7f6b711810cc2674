using System.Collections.Generic;

using Common = Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.ViewModels;

/// <summary>
/// Record equality compares only the wrapped trip unit, so view models for the same value are
/// equal.
/// </summary>
public record TripUnit3VAViewModel
{
    #region constructors

    public TripUnit3VAViewModel(CPD.Common.TripUnit3VA tripUnit3VA)
    {
        m_TripUnit3VA = tripUnit3VA;
    }

    #endregion

    #region properties

    public CPD.Common.TripUnit3VA TripUnit3VA => m_TripUnit3VA;

    /// <summary>
    /// A trip unit missing from the map yields null, and ToString then shows empty parentheses.
    /// </summary>
    public string ProtectiveFunction => m_ProtectiveFunctions.GetValueOrDefault(TripUnit3VA);

    #endregion

    #region members

    readonly CPD.Common.TripUnit3VA m_TripUnit3VA;

    /// <summary>
    /// Several trip units share one short name, such as LSI and LSI2, so the name alone cannot
    /// identify a unit.
    /// </summary>
    static readonly Dictionary<CPD.Common.TripUnit3VA, string> m_ProtectiveFunctions = new()
    {
        { CPD.Common.TripUnit3VA.EM, "FTFM" },
        { CPD.Common.TripUnit3VA.IM, "ATFM" },
        { CPD.Common.TripUnit3VA.EMAM, "FTAM" },
        { CPD.Common.TripUnit3VA.IMAM, "ATAM" },
        { CPD.Common.TripUnit3VA.LI, "LI" },
        { CPD.Common.TripUnit3VA.LIG, "LIG" },
        { CPD.Common.TripUnit3VA.ELISA, "ELISA®" },
        { CPD.Common.TripUnit3VA.LSI, "LSI" },
        { CPD.Common.TripUnit3VA.LSI2, "LSI" },
        { CPD.Common.TripUnit3VA.LSIG, "LSIG" },
        { CPD.Common.TripUnit3VA.LIUW, "LI" },
        { CPD.Common.TripUnit3VA.LIGUW, "LIG" },
        { CPD.Common.TripUnit3VA.LSIUW, "LSI" },
        { CPD.Common.TripUnit3VA.LSIGUW, "LSIG" },
    };

    #endregion

    #region methods

    public override string ToString()
    {
        return $"{TripUnit3VA} ({ProtectiveFunction})";
    }

    #endregion
}
