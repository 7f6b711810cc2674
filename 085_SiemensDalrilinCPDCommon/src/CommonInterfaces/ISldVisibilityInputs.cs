/*
 * Supplies read-only visibility inputs: whether to show properties and inside/outside text,
 * whether the request comes from a circuit view, load group or report, and the electrical standard
 * and load feeder name.
 */
using Cyravex.Plugin.Product;
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Common.CommonInterfaces;

public interface ISldVisibilityInputs
{
    public bool ShowProperties { get; }

    public bool ShowInsideOutsideText { get; }

    public bool FromCircuitView { get; }

    public bool FromLoadGroup { get; }

    public bool FromReport { get; }

    public Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard ElectricalStandard { get; }

    public string LoadFeederName { get; }
}
