/*
 * Picks the cable provider that suits a device's DRIVE-CLiQ topology. Both providers share a
 * QueryDQCablesByConfig built over the DRIVE-CLiQ database adapter. The single-axis provider also
 * gets that adapter directly, while the multi-axis one gets the arrangement info instead. The
 * one-argument Create builds the arrangement info itself through the arrangement factory; the
 * two-argument form lets a caller pass in one it already holds.
 */
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainServices.Providers;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.DQ.DomainServices.Queries;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Desktop.DQ.Infrastructure.Factories;

public sealed class DQCableProviderFactory : IDQCableProviderFactory
{
    private readonly IReadOnlyProject _project;

    private readonly IDBAdapterForDriveCliq _dqDbAdapter;

    private readonly IDQArrangementInfoProviderFactory _arrangementInfoProviderFactory;

    public DQCableProviderFactory(IReadOnlyProject project, IDBAdapterForDriveCliq dqDbAdapter, IDQArrangementInfoProviderFactory arrangementInfoProviderFactory)
    {
        _project = project;
        _dqDbAdapter = dqDbAdapter;
        _arrangementInfoProviderFactory = arrangementInfoProviderFactory;
    }

    public ICableProvider? Create(string deviceId)
    {
        IDQArrangementInfoProvider? arrangementInfoProvider = _arrangementInfoProviderFactory.Create(deviceId);
        return Create(deviceId, arrangementInfoProvider);
    }

    public ICableProvider? Create(string deviceId, IDQArrangementInfoProvider? arrangementInfoProvider)
    {
        IReadOnlyDriveCliqAdapter? driveCliqAdapter = _project.GetDriveCliqAdapter(deviceId);
        if (driveCliqAdapter == null)
        {
            return null;
        }

        QueryDQCablesByConfig queryDQCablesByConfig = new QueryDQCablesByConfig(_dqDbAdapter);
        // Only SingleAxis is tested, so every other topology falls through to the multi-axis
        // provider. When that topology is not MultiAxis, the multi-axis provider may receive a
        // null arrangement provider.
        if (driveCliqAdapter.TopologyType == TopologyType.SingleAxis)
        {
            return new SingleAxisCableProvider(queryDQCablesByConfig, _dqDbAdapter);
        }

        return new MultiAxisCableProvider(queryDQCablesByConfig, arrangementInfoProvider);
    }
}
