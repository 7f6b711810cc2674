/*
 * Mutable description of a 24 V consumer linked to a control unit by its id.
 */
namespace Shared.CE.DomainModel.ControlElectronics24V;

public sealed class Ce24VConsumer
{
    public string Id { get; set; }

    public string ControlUnitId { get; set; }

    public ConsumerType ConsumerType { get; set; }
}
