using System.Collections.Immutable;
using Shared.Common.DomainModel.Commons.DcLink24V;

namespace Desktop.Common.Infrastructure.Factories.Interfaces;

/// <summary>
/// DRIVE-CLiQ data for the 24 V planning of DC links.
/// </summary>
public interface IDriveCliqForDcLink24VFactory
{
    /// <summary>
    /// The sensor modules external wired to the given axes, each with the device it is connected to.
    /// </summary>
    ImmutableArray<SmeForDcLink24V> GetConnectedSensorModuleExternals(string[] axisIds);
}
