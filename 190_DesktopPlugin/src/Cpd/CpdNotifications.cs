/*
 * Defines three integer notification codes, one each for connections to drive systems, frequency
 * converters and line modules being created or removed.
 */
using System.Transactions;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.CPD.LineSideDevices;

namespace Desktop.Plugin.Cpd;

internal static class CpdNotifications
{
    public const int DriveSystemConnectionCreatedOrRemoved = 5001;

    public const int FrequencyConverterConnectionCreatedOrRemoved = 5002;

    public const int LineModuleConnectionCreatedOrRemoved = 5003;
}
