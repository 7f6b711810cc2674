/*
 * Builds a report table of devices from a group and a service container.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces
{
    public interface IDevicesObjectCreator
    {
        TableReportingObject CreateDevicesTable(ICpdServiceContainer service, IReadOnlyGroup controlDevicesGroup);
    }
}
