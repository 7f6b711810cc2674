using Shared.DCLink.DomainServices.DcLink24V;

namespace Desktop.DCLink.Infrastructure.Factories;

/// <summary>
/// Collects the 24 V consumers supplied by a control supply module.
/// </summary>
public interface ICsm24VConsumerGroupDataCollector
{
    ConsumersData Create(string csmId);
}
