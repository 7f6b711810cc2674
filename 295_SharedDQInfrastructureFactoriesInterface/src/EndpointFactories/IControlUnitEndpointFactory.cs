using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

/// <summary>
/// Builds the DRIVE-CLiQ endpoints of a control unit and everything wired to it.
/// </summary>
public interface IControlUnitEndpointFactory : IDriveCliqEndpointFactory
{
}
