/*
 * Collects the 24 V consumers of one control supply module. It looks up the CSM and its DC link in
 * the project and hands the CSM's single consumer group to the shared base Create.
 */
using System;
using Shared.DCLink.DomainServices.DcLink24V;

namespace Desktop.DCLink.Infrastructure.Factories;

public sealed class Csm24VConsumerGroupDataCollector : ConsumerDataCollectorBase, ICsm24VConsumerGroupDataCollector
{
    public Csm24VConsumerGroupDataCollector(
        Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject project,
        Shared.DCLink.Infrastructure.Factories.Interfaces.IMotorDataFor24vFactory motorDataFactory,
        IArrangementInputCollector arrangementInputCollector,
        Desktop.Common.Infrastructure.Factories.Interfaces.IDriveCliqForDcLink24VFactory dqFactory) : 
        base(project, motorDataFactory, dqFactory, arrangementInputCollector)
    {
    }

    public ConsumersData Create(string csmId)
    {
        // Both lookups throw InvalidOperationException naming the CSM id when the project has no
        // match.
        var csm = _project.GetCsmById(csmId) ?? throw new InvalidOperationException($"Control Supply Module is missing: {csmId}");
        var dcLink = _project.GetDCLinkByCsmId(csmId) ?? throw new InvalidOperationException($"DC link is missing for CSM: {csmId}");
        var consumersGroup = csm.Get24VConsumerGroup();

        return Create(dcLink, new[] { consumersGroup });
    }
}
