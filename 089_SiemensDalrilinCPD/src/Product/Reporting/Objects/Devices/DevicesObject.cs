/*
 * Holds one devices table for a report. The constructor asks the creator to build it from the
 * service container and group, and the getter returns that same instance. When the creator is null
 * the table stays null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;
namespace Siemens.Dalrilin.CPD.Product.Reporting.Objects.Devices
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class DevicesObject : PropertiesObjectBase
    {
        private readonly TableReportingObject m_DevicesTable;

        public DevicesObject(IDevicesObjectCreator creator, ICpdServiceContainer service, IReadOnlyGroup group, CultureInfo culture)
            : base(culture)
        {
            m_DevicesTable = creator?.CreateDevicesTable(service, group);
            // The name is cleared to empty rather than taken from the group, so this section
            // carries no headline of its own.
            Name = string.Empty;
        }

        #region Properties

        public TableReportingObject DevicesTable
        {
            get { return m_DevicesTable; }
        }

        #endregion
    }
}
