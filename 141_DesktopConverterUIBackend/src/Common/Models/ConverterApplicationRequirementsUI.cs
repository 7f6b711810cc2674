/*
 * Copy of converter application requirements with the lowest supply voltage added for display.
 */
using Shared.Converter.DomainModel;
using Siemens.Sizer.Significance;

namespace Desktop.Converter.UI.Backend.Common.Models;

/// <summary>
/// For UI representation.
/// </summary>
public class ConverterApplicationRequirementsUI : ConverterApplicationRequirements
{
    public SZDouble LowestSupplyVoltage { get; }
    /// <summary>
    /// Each current is copied from the source through the base constructor. A null source gives
    /// null currents and IsServo false rather than throwing.
    /// </summary>
    public ConverterApplicationRequirementsUI(ConverterApplicationRequirements converterApplicationRequirements, SZDouble lowestSupplyVoltage) :
        base(converterApplicationRequirements?.EffectiveCurrent, converterApplicationRequirements?.MaxCurrent, converterApplicationRequirements?.MaxRegenerativeCurrent, converterApplicationRequirements?.MotorStallCurrent,
            converterApplicationRequirements?.MotorRatedCurrent,
            converterApplicationRequirements?.IsServo ?? false)
    {
        LowestSupplyVoltage = lowestSupplyVoltage;
    }
}
