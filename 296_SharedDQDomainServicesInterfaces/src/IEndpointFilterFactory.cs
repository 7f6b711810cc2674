using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Creates the endpoint filter that suits a control unit.
/// </summary>
public interface IEndpointFilterFactory
{
    IEndpointFilter? Create(DriveCliqEndpoint controlUnit);
}
