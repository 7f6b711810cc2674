using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;
using Shared.DQ.DomainModel;

namespace Shared.DQ.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to the DRIVE-CLiQ data of one device (control unit or converter): its connections, hubs, additional
/// articles and the stored topology check.
/// </summary>
public interface IReadOnlyDriveCliqAdapter : IReadOnlyIdentifiable
{
    /// <summary>Id of the group the device sits in (empty if none).</summary>
    string ParentId { get; }

    TopologyType TopologyType { get; }

    IReadOnlyBrokerStateManager<ValidateDriveCliqTopologyResult> TopologyValidator { get; }

    IReadOnlyAdditionalArticleAdapter AdditionalArticle { get; }

    IReadOnlyHubAdapter Hub { get; }

    bool HasTopology();

    IList<DriveCliqConnection> GetDriveCliqConnections();
}
