using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Creates the hub creator that suits a control unit.
/// </summary>
public interface IHubCreatorFactory
{
    IHubCreator Create(DriveCliqEndpoint controlUnit);
}
