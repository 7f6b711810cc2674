/*
 * Builds the report section for a load group's protector from a single IReadOnlyExtensibleGroup.
 * It provides a symbol control, a headline, and tables for the header, settings, infeed settings,
 * control device options, cable characteristics inside, protector configuration and protector
 * device.
 */
using System.Windows.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces
{
    public interface ILoadgroupProtectorCreator
    {
        Control CreateLoadgroupSymbol(IReadOnlyExtensibleGroup loadgroupGroup);
        TableReportingObject CreateLoadgroupSettingsTable(IReadOnlyExtensibleGroup loadgroupGroup);
        TableReportingObject CreateInfeedSettingsTable(IReadOnlyExtensibleGroup loadgroupGroup);
        TableReportingObject CreateControlDeviceOptionsTable(IReadOnlyExtensibleGroup loadgroupGroup);
        TableReportingObject CreateCableCharacteristicsInsideTable(IReadOnlyExtensibleGroup loadgroupGroup);
        TableReportingObject CreateProtectorConfigurationTable(IReadOnlyExtensibleGroup loadgroupGroup);
        TableReportingObject CreateProtectorDeviceTable(IReadOnlyExtensibleGroup loadgroupGroup);
        /// <summary>
        /// Returns plain text, not a table or a control.
        /// </summary>
        string GetHeadline(IReadOnlyExtensibleGroup loadgroupGroup);
        TableReportingObject CreateLoadgroupHeaderTable(IReadOnlyExtensibleGroup loadgroupGroup);
    }
}
