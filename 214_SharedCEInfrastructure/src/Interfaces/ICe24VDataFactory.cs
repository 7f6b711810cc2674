/*
 * Declares a factory that builds extended consumer group data for one 24 V device id.
 */
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.Infrastructure.Interfaces;

public interface ICe24VDataFactory
{
    IEnumerable<ConsumerGroupForCe24V> CreateExtendedConsumerGroupData(string ce24VDeviceId);
}
