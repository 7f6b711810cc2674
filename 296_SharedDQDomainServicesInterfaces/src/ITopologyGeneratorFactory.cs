using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Creates the topology generator that suits a control unit.
/// </summary>
public interface ITopologyGeneratorFactory
{
    ITopologyGenerator Create(DriveCliqEndpoint controlUnit);
}
