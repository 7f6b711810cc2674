/*
 * Settable implementation of ISldVisibilityInputs; SldStrategyModel reads ShowProperties,
 * ShowInsideOutsideText, FromCircuitView and FromReport from it.
 */
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class SldVisibilityInputs : ISldVisibilityInputs
{
    public bool ShowProperties { get; set; }
    public bool ShowInsideOutsideText { get; set; }
    public bool FromCircuitView { get; set; }
    public bool FromLoadGroup { get; set; }
    public bool FromReport { get; set; }
    public Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard ElectricalStandard { get; set; }
    public string? LoadFeederName { get; set; }
}
