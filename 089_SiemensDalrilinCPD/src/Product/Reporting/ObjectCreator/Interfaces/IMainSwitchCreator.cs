/*
 * Builds the main switch section of an infeed report from the infeed group: a symbol control, a
 * headline and six tables. GetMainSwitchGroup returns a read-only group taken from the infeed.
 * IsIecInfeed reports whether the infeed is IEC, so callers can branch on it.
 */
using System;
using System.Windows.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces
{
    public interface IMainSwitchCreator
    {
        Control CreateMainSwitchSymbol(IReadOnlyExtensibleGroup infeedGroup);
        TableReportingObject CreateMainSwitchSettingsTable(IReadOnlyExtensibleGroup infeed);
        TableReportingObject CreateMainSwitchInfeedSettingsTable(IReadOnlyExtensibleGroup infeed);
        TableReportingObject CreateMainSwitchCurrentsTable(IReadOnlyExtensibleGroup infeed);
        TableReportingObject CreateMainSwitchTypeTable(IReadOnlyExtensibleGroup infeed);
        TableReportingObject CreateMainSwitchConfigurationTable(IReadOnlyExtensibleGroup infeed);
        IReadOnlyGroup GetMainSwitchGroup(IReadOnlyExtensibleGroup infeed);
        String GetHeadline(IReadOnlyExtensibleGroup infeed);
        TableReportingObject CreateMainSwitchDeviceTable(IReadOnlyExtensibleGroup infeed);
        bool IsIecInfeed(IReadOnlyExtensibleGroup infeedGroup);
    }
}
