/*
 * Chooses where a device's topology availability comes from. Multi-axis DRIVE-CLiQ topologies are
 * answered by the control unit factory and all others by the frequency converter factory, each
 * called with the adapter's id. A device with no adapter gives null.
 */
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Queries;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Desktop.DQ.Infrastructure.Factories;

public sealed class DQTopologyAvailabilityProviderFactory : IDQTopologyAvailabilityProviderFactory
{
    private readonly IReadOnlyProject _project;

    private readonly ICuTopologyAvailabilityProviderFactory _cuTopologyAvailabilityProviderFactory;

    private readonly IFreqConvTopologyAvailabilityProviderFactory _freqConvTopologyAvailabilityProviderFactory;

    public DQTopologyAvailabilityProviderFactory(IReadOnlyProject project, ICuTopologyAvailabilityProviderFactory cuTopologyAvailabilityProviderFactory, IFreqConvTopologyAvailabilityProviderFactory freqConvTopologyAvailabilityProviderFactory)
    {
        _project = project;
        _cuTopologyAvailabilityProviderFactory = cuTopologyAvailabilityProviderFactory;
        _freqConvTopologyAvailabilityProviderFactory = freqConvTopologyAvailabilityProviderFactory;
    }

    public ITopologyAvailabilityProviderForDQ? Create(string deviceId)
    {
        IReadOnlyDriveCliqAdapter? driveCliqAdapter = _project.GetDriveCliqAdapter(deviceId);
        if (driveCliqAdapter == null)
        {
            return null;
        }

        // Any topology that is not MultiAxis, including SingleAxis, is routed to the frequency
        // converter factory.
        return (driveCliqAdapter.TopologyType == TopologyType.MultiAxis) ? _cuTopologyAvailabilityProviderFactory.Create(driveCliqAdapter.Id) : _freqConvTopologyAvailabilityProviderFactory.Create(driveCliqAdapter.Id);
    }
}
