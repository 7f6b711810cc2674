/*
 * Holds the services passed in by derived classes, shares two string constants, and offers a
 * static helper that appends cable-characteristic rows to a report table.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Reporting;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator;
internal class SettingsTableCreatorBase
{
    internal readonly ICpdServiceContainer CpdServiceContainer;
    internal readonly ICpdService CpdService;
    internal const string StrSettings = "Settings";
    internal const string StrValue = "Value";

    /// <summary>
    /// Protected, so only derived classes can construct it. Both arguments are stored as given,
    /// with no null check.
    /// </summary>
    protected SettingsTableCreatorBase(ICpdServiceContainer cpdServiceContainer, ICpdService cpdService)
    {
        CpdServiceContainer = cpdServiceContainer;
        CpdService = cpdService;
    }

    /// <summary>
    /// Appends three label/value rows in a fixed order (loaded circuits, installation method, cable
    /// type) after any rows already in the collection. It uses no instance state.
    /// </summary>
    public static void GetCableCharacteristicsInsideProperties(FeederSettingsResources feederRes, ICollection<TableRowReportingObject> rows)
    {
        rows.Add(new TableRowReportingObject(feederRes.Text_NumberOfLoadedCircuits, feederRes.Value_NumberOfLoadedCircuits));
        rows.Add(new TableRowReportingObject(feederRes.Text_MethodOfInstallation, feederRes.Value_MethodOfInstallation));
        rows.Add(new TableRowReportingObject(feederRes.Text_CableType, feederRes.Value_CableType));
    }
}
