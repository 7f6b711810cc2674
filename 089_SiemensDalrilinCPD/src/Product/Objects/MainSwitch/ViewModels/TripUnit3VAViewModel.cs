/*
 * Wraps one 3VA trip unit value for display and pairs it with a protective-function code from a
 * shared static table. ToString combines the two into one label. Record equality compares only the
 * trip unit, because it is the only instance field.
 */
using System.Collections.Generic;

using Common = Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.ViewModels;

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
    /// The code is looked up on each read; a trip unit missing from the table yields null rather
    /// than throwing.
    /// </summary>
    public string ProtectiveFunction => m_ProtectiveFunctions.GetValueOrDefault(TripUnit3VA);

    #endregion

    #region members

    readonly CPD.Common.TripUnit3VA m_TripUnit3VA;

    /// <summary>
    /// Shared by all instances and only read after it is built; several units share a code, such as
    /// ETU350, ETU550 and ETU850, which all map to LSI.
    /// </summary>
    static readonly Dictionary<CPD.Common.TripUnit3VA, string> m_ProtectiveFunctions = new()
    {
        { CPD.Common.TripUnit3VA.TM210, "FTFM" },
        { CPD.Common.TripUnit3VA.TM220, "ATFM" },
        { CPD.Common.TripUnit3VA.TM230, "FTAM" },
        { CPD.Common.TripUnit3VA.TM240, "ATAM" },
        { CPD.Common.TripUnit3VA.ETU320, "LI" },
        { CPD.Common.TripUnit3VA.ETU330, "LIG" },
        { CPD.Common.TripUnit3VA.ETU340, "ELISA®" },
        { CPD.Common.TripUnit3VA.ETU350, "LSI" },
        { CPD.Common.TripUnit3VA.ETU550, "LSI" },
        { CPD.Common.TripUnit3VA.ETU360, "LSIG" },
        { CPD.Common.TripUnit3VA.ETU820, "LI" },
        { CPD.Common.TripUnit3VA.ETU830, "LIG" },
        { CPD.Common.TripUnit3VA.ETU850, "LSI" },
        { CPD.Common.TripUnit3VA.ETU860, "LSIG" },
    };

    #endregion

    #region methods

    public override string ToString()
    {
        // A null code interpolates as empty text, so an unmapped unit ends with empty parentheses.
        return $"{TripUnit3VA} ({ProtectiveFunction})";
    }

    #endregion
}
